using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using WelreTro.Utils;

namespace WelreTro.Data
{
    /// <summary>
    /// 数据读取辅助类
    /// </summary>
    public partial class DataReaderHelper
    {
        private sealed partial class CustomProperty
        {
            /// <summary>
            /// -1 marks an entry that has no column mapped to it.
            /// </summary>
            private int _index = -1;

            private DataRowFiled _filed;

            public CustomProperty()
            {
            }

            public CustomProperty(int index, DataRowFiled filed)
            {
                _index = index;
                _filed = filed;
            }
        }

        private sealed partial class DbReaderProperty
        {
            /// <summary>
            /// -1 marks an entry that has no column mapped to it.
            /// </summary>
            private int _index = -1;

            private DbDataReaderFiled _filed;

            public DbReaderProperty()
            {
            }

            public DbReaderProperty(int index, DbDataReaderFiled filed)
            {
                _index = index;
                _filed = filed;
            }
        }

        private delegate object DataRowFiled(DataRow e, int column);

        private delegate object DbDataReaderFiled(DbDataReader e, int column);

        /// <summary>
        /// A single lock is shared by both mapping caches and guards only the building of a
        /// mapping, not reads from it.
        /// </summary>
        private static object _lock = new object();

        private static object GetDataRowString(DataRow e, int column)
        {
            // DBNull.ToString() returns an empty string, so a null column maps to "" rather than
            // null.
            string value = e[column].ToString();
            return value;
        }

        private static object GetDataRowInt(DataRow e, int column)
        {
            // Parsing uses the current culture. A DBNull value is skipped, leaving the property
            // unset.
            string value = e[column].ToString();
            return e.IsNull(column) ? null : (object)int.Parse(value);
        }

        private static object GetDataRowLong(DataRow e, int column)
        {
            string value = e[column].ToString();
            return e.IsNull(column) ? null : (object)long.Parse(value);
        }

        private static object GetDataRowDateTime(DataRow e, int column)
        {
            // This is a direct unboxing cast, so the column must already hold a DateTime. A DBNull
            // value is skipped, and a string value throws an InvalidCastException.
            return e.IsNull(column) ? null : (object)(DateTime)e[column];
        }

        private static object GetDataRowBool(DataRow e, int column)
        {
            // A boolean column gives its own value. Otherwise only a value whose text is exactly
            // "1" becomes true. "True", "0" and DBNull all give false.
            bool value = (e[column] is bool) ? (bool)e[column] : e[column].ToString() == "1";
            return value;
        }

        private static object GetDataRowDouble(DataRow e, int column)
        {
            string value = e[column].ToString();
            return e.IsNull(column) ? null : (object)double.Parse(value);
        }

        private static object GetDataRowFloat(DataRow e, int column)
        {
            string value = e[column].ToString();
            return e.IsNull(column) ? null : (object)float.Parse(value);
        }

        private static object GetDataRowDecimal(DataRow e, int column)
        {
            string value = e[column].ToString();
            return e.IsNull(column) ? null : (object)decimal.Parse(value);
        }

        /// <summary>
        /// 从 DataTable 创建 List集合
        /// </summary>
        public static List<T> FromDataTable<T>(DataTable tb) where T : new()
        {
            List<T> list = new List<T>();
            // When the licence check fails, the table is null, or the table has no rows, an empty
            // list is returned rather than null.
            if (LicenseHelper.Valid && tb != null && tb.Rows.Count != 0)
            {
                Type typeFromHandle = typeof(T);
                string text = ".DataRowMapper:" + typeFromHandle.ToString();
                // The cache key holds the table's column names in order, so a table of another
                // layout gets its own column indexes.
                foreach (DataColumn column in tb.Columns)
                {
                    text = text + "," + column.ColumnName;
                }
                // Properties are fetched on every call. The cached array is indexed against this
                // order.
                PropertyInfo[] properties = typeFromHandle.GetProperties();
                CustomProperty[] array = (CustomProperty[])Cache.Get(text);
                if (array == null)
                {
                    lock (_lock)
                    {
                        // Checked again inside the lock so that only one thread builds and stores
                        // the mapping. The others pick up the stored array.
                        array = (CustomProperty[])Cache.Get(text);
                        if (array == null)
                        {
                            SortedList<string, int> sortedList = new SortedList<string, int>();
                            for (int i = 0; i < tb.Columns.Count; i++)
                            {
                                // Column names lose underscores and are lower-cased, so "User_Id"
                                // is keyed as "userid". Two columns that normalise to the same key
                                // make SortedList.Add throw an ArgumentException.
                                sortedList.Add(tb.Columns[i].ColumnName.Replace("_", string.Empty).ToLower(), i);
                            }
                            List<CustomProperty> list2 = new List<CustomProperty>();
                            int value = -1;
                            PropertyInfo[] array2 = properties;
                            foreach (PropertyInfo propertyInfo in array2)
                            {
                                // Property names are only lower-cased, so a property named User_Id
                                // never matches any column. Every property gets exactly one entry,
                                // matched or not, so entry j always lines up with properties[j].
                                if (sortedList.TryGetValue(propertyInfo.Name.ToLower(), out value) && propertyInfo.CanWrite)
                                {
                                    DataRowFiled dataRowFiled = null;
                                    if (propertyInfo.PropertyType == typeof(string))
                                    {
                                        dataRowFiled = GetDataRowString;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(int))
                                    {
                                        dataRowFiled = GetDataRowInt;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(long))
                                    {
                                        dataRowFiled = GetDataRowLong;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(DateTime))
                                    {
                                        dataRowFiled = GetDataRowDateTime;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(bool))
                                    {
                                        dataRowFiled = GetDataRowBool;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(double))
                                    {
                                        dataRowFiled = GetDataRowDouble;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(float))
                                    {
                                        dataRowFiled = GetDataRowFloat;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(decimal))
                                    {
                                        dataRowFiled = GetDataRowDecimal;
                                    }
                                    if (dataRowFiled == null)
                                    {
                                        // Matched properties of a type with no converter get an
                                        // entry with index -1, the same as unmatched ones.
                                        list2.Add(new CustomProperty());
                                    }
                                    else
                                    {
                                        list2.Add(new CustomProperty(value, dataRowFiled));
                                    }
                                }
                                else
                                {
                                    list2.Add(new CustomProperty());
                                }
                            }
                            array = list2.ToArray();
                            Cache.Set(text, array);
                        }
                    }
                }
                // The loop runs over all properties and relies on the cached array having the same
                // length and order as GetProperties returns for T.
                int num = properties.Length;
                foreach (DataRow row in tb.Rows)
                {
                    // For reference types default(T) is null, so a new instance is created. For
                    // value types the default value is used as the starting object.
                    object val = (default(T) != null) ? default(T) : Activator.CreateInstance<T>();
                    for (int j = 0; j < num; j++)
                    {
                        object obj = array[j].GetProeprtyValue(row);
                        // A null result leaves the property at whatever value the new instance
                        // gave it.
                        if (obj != null)
                        {
                            properties[j].SetValue(val, obj, null);
                        }
                    }
                    list.Add((T)val);
                }
            }
            return list;
        }

        private static object GetString(DbDataReader e, int column)
        {
            // The typed getters do no conversion. A DBNull value is skipped before they are
            // called, but a column of another type throws when read.
            return e.GetString(column);
        }

        private static object GetInt(DbDataReader e, int column)
        {
            return e.GetInt32(column);
        }

        private static object GetLong(DbDataReader e, int column)
        {
            return e.GetInt64(column);
        }

        private static object GetDateTime(DbDataReader e, int column)
        {
            return e.GetDateTime(column);
        }

        private static object GetBool(DbDataReader e, int column)
        {
            // A boolean column gives its own value. Otherwise the column must be readable as
            // Int32. Only 1 becomes true, and any other number becomes false.
            return (e.GetFieldType(column) == typeof(bool)) ? e.GetBoolean(column) : e.GetInt32(column) == 1;
        }

        private static object GetDouble(DbDataReader e, int column)
        {
            return e.GetDouble(column);
        }

        private static object GetFloat(DbDataReader e, int column)
        {
            return e.GetFloat(column);
        }

        private static object GetDecimal(DbDataReader e, int column)
        {
            return e.GetDecimal(column);
        }

        private static DbReaderProperty[] CreateDbReaderMapper<T>(DbDataReader dr)
        {
            Type typeFromHandle = typeof(T);
            // This key differs from the DataTable key, so the same T keeps separate mappings for
            // tables and for readers. Like that key, it holds the column names in order, so a
            // result of another layout gets its own mapping.
            string text = ".DbReaderMapper:" + typeFromHandle.ToString();
            for (int i = 0; i < dr.FieldCount; i++)
            {
                text = text + "," + dr.GetName(i);
            }
            PropertyInfo[] properties = typeFromHandle.GetProperties();
            DbReaderProperty[] array = (DbReaderProperty[])Cache.Get(text);
            if (array == null)
            {
                lock (_lock)
                {
                    // This is the same check inside the lock as in FromDataTable, so the mapping
                    // is built once per T and layout.
                    array = (DbReaderProperty[])Cache.Get(text);
                    if (array == null)
                    {
                        SortedList<string, int> sortedList = new SortedList<string, int>();
                        for (int i = 0; i < dr.FieldCount; i++)
                        {
                            // Uses the same normalisation as the DataTable path, and has the same
                            // duplicate-key exception.
                            sortedList.Add(dr.GetName(i).Replace("_", string.Empty).ToLower(), i);
                        }
                        List<DbReaderProperty> list = new List<DbReaderProperty>();
                        int value = -1;
                        PropertyInfo[] array2 = properties;
                        foreach (PropertyInfo propertyInfo in array2)
                        {
                            if (sortedList.TryGetValue(propertyInfo.Name.ToLower(), out value) && propertyInfo.CanWrite)
                            {
                                DbDataReaderFiled dbDataReaderFiled = null;
                                if (propertyInfo.PropertyType == typeof(string))
                                {
                                    dbDataReaderFiled = GetString;
                                }
                                else if (propertyInfo.PropertyType == typeof(int))
                                {
                                    dbDataReaderFiled = GetInt;
                                }
                                else if (propertyInfo.PropertyType == typeof(long))
                                {
                                    dbDataReaderFiled = GetLong;
                                }
                                else if (propertyInfo.PropertyType == typeof(DateTime))
                                {
                                    dbDataReaderFiled = GetDateTime;
                                }
                                else if (propertyInfo.PropertyType == typeof(bool))
                                {
                                    dbDataReaderFiled = GetBool;
                                }
                                else if (propertyInfo.PropertyType == typeof(double))
                                {
                                    dbDataReaderFiled = GetDouble;
                                }
                                else if (propertyInfo.PropertyType == typeof(float))
                                {
                                    dbDataReaderFiled = GetFloat;
                                }
                                else if (propertyInfo.PropertyType == typeof(decimal))
                                {
                                    dbDataReaderFiled = GetDecimal;
                                }
                                if (dbDataReaderFiled == null)
                                {
                                    list.Add(new DbReaderProperty());
                                }
                                else
                                {
                                    list.Add(new DbReaderProperty(value, dbDataReaderFiled));
                                }
                            }
                            else
                            {
                                list.Add(new DbReaderProperty());
                            }
                        }
                        array = list.ToArray();
                        Cache.Set(text, array);
                    }
                }
            }
            return array;
        }

        /// <summary>
        /// 从 DataReader 创建 List集合
        /// </summary>
        public static List<T> FromReader<T>(DbDataReader dr) where T : new()
        {
            List<T> list = new List<T>();
            // When the licence check fails or there are no rows, the result is an empty list
            // rather than null. A null reader throws a NullReferenceException here.
            if (LicenseHelper.Valid && dr.HasRows)
            {
                DbReaderProperty[] filed = CreateDbReaderMapper<T>(dr);
                // Reading moves the reader forward, so the reader is spent after this call.
                while (dr.Read())
                {
                    list.Add(ObjectFromReader<T>(dr, filed));
                }
            }
            return list;
        }

        private static T ObjectFromReader<T>(DbDataReader dr, DbReaderProperty[] filed) where T : new()
        {
            Type typeFromHandle = typeof(T);
            // For reference types a new instance is created. For value types default(T) is used.
            object result = (default(T) == null) ? Activator.CreateInstance<T>() : default(T);
            // The indexes into properties assume the mapper array was built from this same
            // property order.
            PropertyInfo[] properties = typeFromHandle.GetProperties();
            for (int i = 0; i < filed.Length; i++)
            {
                object obj = filed[i].GetProeprtyValue(dr);
                if (obj != null)
                {
                    properties[i].SetValue(result, obj, null);
                }
            }
            return (T)result;
        }

        /// <summary>
        /// 从reader创建对象
        /// </summary>
        public static T ObjectFromReader<T>(DbDataReader dr) where T : new()
        {
            // Without a valid licence this returns null for reference types and the default value
            // for value types.
            if (!LicenseHelper.Valid)
            {
                return default(T);
            }
            // Does not call Read. The caller must have already positioned the reader on a row, or
            // the getters throw.
            return ObjectFromReader<T>(dr, CreateDbReaderMapper<T>(dr));
        }
    }
}
