/*
 * Holds a column's name and database type, with an optional delegate that turns raw text into the
 * column's value.
 */
using System;
using System.Data;


public sealed class ColumnDefinition
{
    private string name;
    private DbType dbType;
    private ValueConverter converter;
    public ColumnDefinition(string Name, DbType Type, ValueConverter Parser)
    {
        this.name = Name;
        this.dbType = Type;
        this.converter = Parser;
    }
    public ColumnDefinition(string Name, DbType Type)
    {
        name = Name;
        dbType = Type;
    }
    public string GetColumnName()
    {
        return this.name;
    }
    public DbType GetDbType()
    {
        return this.dbType;
    }
    /// <summary>
    /// Without a converter, which the two-argument constructor leaves null, the raw string is
    /// returned unchanged.
    /// </summary>
    public object ConvertValue(string value)
    {
        if (this.converter == null)
        {
            return value;
        }
        return this.converter(value);
    }
}
