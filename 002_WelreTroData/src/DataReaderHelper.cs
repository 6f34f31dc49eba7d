/*
 * Maps rows of a DataTable or a DbDataReader onto new objects of T by matching each writable
 * property of a supported type to a column whose name, with underscores removed, equals the
 * property name regardless of case. Each source builds an array of per-property readers, one entry
 * per property in GetProperties order, and stores it in Cache under a key made of the type and the
 * ordered column names. Before building, the cache is checked again inside a shared static lock.
 * Row conversion then walks the properties and the mapping side by side and sets only values that
 * come back non-null. Every public entry point returns an empty list or default(T) when
 * LicenseHelper.Valid is false.
 */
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
            /// The value -1 marks an entry with no column. The parameterless constructor keeps it,
            /// giving a placeholder that holds the slot of an unmapped property so positions stay
            /// aligned.
            /// </summary>
            private int _index = -1;

            /// <summary>
            /// The reader chosen by property type. It is null in a placeholder.
            /// </summary>
            private DataRowField _field;

            public CustomProperty()
            {
            }

            /// <summary>
            /// Pairs a column index with the reader to call on it for every row.
            /// </summary>
            public CustomProperty(int index, DataRowField field)
            {
                _index = index;
                _field = field;
            }
        }

        private sealed partial class DbReaderProperty
        {
            /// <summary>
            /// Same role as in CustomProperty: -1 with no reader marks a placeholder slot.
            /// </summary>
            private int _index = -1;

            private DbDataReaderField _field;

            public DbReaderProperty()
            {
            }

            /// <summary>
            /// Pairs a reader column ordinal with the typed getter that reads it.
            /// </summary>
            public DbReaderProperty(int index, DbDataReaderField field)
            {
                _index = index;
                _field = field;
            }
        }

        /// <summary>
        /// Reads one column of a row and returns the value boxed for PropertyInfo.SetValue, or null
        /// so the caller leaves the property untouched.
        /// </summary>
        private delegate object DataRowField(DataRow e, int column);

        private delegate object DbDataReaderField(DbDataReader e, int column);

        /// <summary>
        /// One lock is shared by both mapper builders, so building a DataTable mapping and building
        /// a reader mapping also wait on each other.
        /// </summary>
        private static object _lock = new object();

        /// <summary>
        /// There is no null check here. DBNull.ToString() gives an empty string, so a null column
        /// sets a string property to "" rather than leaving it null.
        /// </summary>
        private static object GetDataRowString(DataRow e, int column)
        {
            return e[column].ToString();
        }

        private static object GetDataRowInt(DataRow e, int column)
        {
            // Parsing uses the current culture. A DBNull value is skipped, leaving the property
            // unset.
            return e.IsNull(column) ? null : (object)int.Parse(e[column].ToString());
        }

        /// <summary>
        /// This uses the same text round trip as the int case. An integer column holding 42 gives
        /// "42" and then 42L, while a value such as 3.5 throws a FormatException.
        /// </summary>
        private static object GetDataRowLong(DataRow e, int column)
        {
            return e.IsNull(column) ? null : (object)long.Parse(e[column].ToString());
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
            return (e[column] is bool) ? (bool)e[column] : e[column].ToString() == "1";
        }

        private static object GetDataRowDouble(DataRow e, int column)
        {
            return e.IsNull(column) ? null : (object)double.Parse(e[column].ToString());
        }

        private static object GetDataRowFloat(DataRow e, int column)
        {
            return e.IsNull(column) ? null : (object)float.Parse(e[column].ToString());
        }

        /// <summary>
        /// Parsing the text accepts a column of any numeric type whose text the current culture
        /// reads. For example, an int column holding 7 gives 7m.
        /// </summary>
        private static object GetDataRowDecimal(DataRow e, int column)
        {
            return e.IsNull(column) ? null : (object)decimal.Parse(e[column].ToString());
        }

        /// <summary>
        /// 从 DataTable 创建 List集合
        /// </summary>
        public static List<T> FromDataTable<T>(DataTable tb) where T : new()
        {
            List<T> list = new List<T>();
            // A null or empty table returns the empty list without touching the cache, and so does
            // an invalid license.
            if (LicenseHelper.Valid && tb != null && tb.Rows.Count != 0)
            {
                Type type = typeof(T);
                // For example, a type Demo.User with columns Id and User_Name ends up with the key
                // ".DataRowMapper:Demo.User,Id,User_Name".
                string cacheKey = ".DataRowMapper:" + type.ToString();
                // The cache key holds the table's column names in order, so a table of another
                // layout gets its own column indexes.
                foreach (DataColumn column in tb.Columns)
                {
                    cacheKey = cacheKey + "," + column.ColumnName;
                }
                // The mapping is positional: entry j belongs to properties[j]. This array and the
                // one enumerated while building must therefore come in the same order.
                PropertyInfo[] properties = type.GetProperties();
                CustomProperty[] mapping = (CustomProperty[])Cache.Get(cacheKey);
                if (mapping == null)
                {
                    // The cache is checked again inside the lock because another thread may have
                    // stored the mapping between the first lookup and taking the lock.
                    lock (_lock)
                    {
                        mapping = (CustomProperty[])Cache.Get(cacheKey);
                        if (mapping == null)
                        {
                            SortedList<string, int> sortedList = new SortedList<string, int>();
                            for (int i = 0; i < tb.Columns.Count; i++)
                            {
                                // Column names are keyed without underscores and in lower case, so
                                // column user_name maps to property UserName. Two columns that
                                // normalise to one key, such as user_name and username, make
                                // SortedList.Add throw an ArgumentException, and nothing is
                                // cached.
                                sortedList.Add(tb.Columns[i].ColumnName.Replace("_", string.Empty).ToLower(), i);
                            }
                            List<CustomProperty> entries = new List<CustomProperty>();
                            int index = -1;
                            foreach (PropertyInfo propertyInfo in properties)
                            {
                                // Only the property name is lowercased, not stripped of
                                // underscores, so a property named User_Id never matches any
                                // column. Read-only properties also get a placeholder.
                                if (sortedList.TryGetValue(propertyInfo.Name.ToLower(), out index) && propertyInfo.CanWrite)
                                {
                                    DataRowField dataRowField = null;
                                    if (propertyInfo.PropertyType == typeof(string))
                                    {
                                        dataRowField = GetDataRowString;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(int))
                                    {
                                        dataRowField = GetDataRowInt;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(long))
                                    {
                                        dataRowField = GetDataRowLong;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(DateTime))
                                    {
                                        dataRowField = GetDataRowDateTime;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(bool))
                                    {
                                        dataRowField = GetDataRowBool;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(double))
                                    {
                                        dataRowField = GetDataRowDouble;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(float))
                                    {
                                        dataRowField = GetDataRowFloat;
                                    }
                                    else if (propertyInfo.PropertyType == typeof(decimal))
                                    {
                                        dataRowField = GetDataRowDecimal;
                                    }
                                    // A matched property of any other type, including nullable
                                    // types such as int? or Guid, still takes a placeholder, so
                                    // the array keeps one entry per property.
                                    if (dataRowField == null)
                                    {
                                        entries.Add(new CustomProperty());
                                    }
                                    else
                                    {
                                        entries.Add(new CustomProperty(index, dataRowField));
                                    }
                                }
                                else
                                {
                                    entries.Add(new CustomProperty());
                                }
                            }
                            // The cached array is shared by every later call with the same key, so
                            // it must not be changed after it is stored.
                            mapping = entries.ToArray();
                            Cache.Set(cacheKey, mapping);
                        }
                    }
                }
                foreach (DataRow row in tb.Rows)
                {
                    // For a value type default(T) is not null, so item is that default boxed.
                    // SetValue then writes into the box, and the cast below unboxes the updated
                    // copy. For a reference type a new instance is created.
                    object item = (default(T) != null) ? default(T) : Activator.CreateInstance<T>();
                    for (int j = 0; j < properties.Length; j++)
                    {
                        // A null result leaves the property at its constructed value, so unmatched
                        // and null columns keep whatever the constructor set.
                        object obj = mapping[j].GetPropertyValue(row);
                        if (obj != null)
                        {
                            properties[j].SetValue(item, obj, null);
                        }
                    }
                    list.Add((T)item);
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

        /// <summary>
        /// Builds or fetches the reader mapping from the reader's column names. It reads only field
        /// names and no row data.
        /// </summary>
        private static DbReaderProperty[] CreateDbReaderMapper<T>(DbDataReader dr)
        {
            Type type = typeof(T);
            // This key differs from the DataTable key, so the same T keeps separate mappings for
            // tables and for readers. Like that key, it holds the column names in order, so a
            // result of another layout gets its own mapping.
            string cacheKey = ".DbReaderMapper:" + type.ToString();
            for (int i = 0; i < dr.FieldCount; i++)
            {
                cacheKey = cacheKey + "," + dr.GetName(i);
            }
            PropertyInfo[] properties = type.GetProperties();
            DbReaderProperty[] mapping = (DbReaderProperty[])Cache.Get(cacheKey);
            if (mapping == null)
            {
                lock (_lock)
                {
                    // This is the same check inside the lock as in FromDataTable, so the mapping
                    // is built once per T and layout.
                    mapping = (DbReaderProperty[])Cache.Get(cacheKey);
                    if (mapping == null)
                    {
                        SortedList<string, int> sortedList = new SortedList<string, int>();
                        for (int i = 0; i < dr.FieldCount; i++)
                        {
                            // As in FromDataTable, underscores are dropped and case is folded, and
                            // two names that normalise to one key make Add throw before anything
                            // is cached.
                            sortedList.Add(dr.GetName(i).Replace("_", string.Empty).ToLower(), i);
                        }
                        List<DbReaderProperty> entries = new List<DbReaderProperty>();
                        int index = -1;
                        foreach (PropertyInfo propertyInfo in properties)
                        {
                            // The same matching rule applies: the lowercased property name must
                            // equal a normalised column name, and the property must be writable.
                            if (sortedList.TryGetValue(propertyInfo.Name.ToLower(), out index) && propertyInfo.CanWrite)
                            {
                                DbDataReaderField dbDataReaderField = null;
                                if (propertyInfo.PropertyType == typeof(string))
                                {
                                    dbDataReaderField = GetString;
                                }
                                else if (propertyInfo.PropertyType == typeof(int))
                                {
                                    dbDataReaderField = GetInt;
                                }
                                else if (propertyInfo.PropertyType == typeof(long))
                                {
                                    dbDataReaderField = GetLong;
                                }
                                else if (propertyInfo.PropertyType == typeof(DateTime))
                                {
                                    dbDataReaderField = GetDateTime;
                                }
                                else if (propertyInfo.PropertyType == typeof(bool))
                                {
                                    dbDataReaderField = GetBool;
                                }
                                else if (propertyInfo.PropertyType == typeof(double))
                                {
                                    dbDataReaderField = GetDouble;
                                }
                                else if (propertyInfo.PropertyType == typeof(float))
                                {
                                    dbDataReaderField = GetFloat;
                                }
                                else if (propertyInfo.PropertyType == typeof(decimal))
                                {
                                    dbDataReaderField = GetDecimal;
                                }
                                // A matched property without a supported getter, such as a
                                // nullable or enum type, becomes a placeholder that keeps its
                                // slot.
                                if (dbDataReaderField == null)
                                {
                                    entries.Add(new DbReaderProperty());
                                }
                                else
                                {
                                    entries.Add(new DbReaderProperty(index, dbDataReaderField));
                                }
                            }
                            else
                            {
                                entries.Add(new DbReaderProperty());
                            }
                        }
                        mapping = entries.ToArray();
                        Cache.Set(cacheKey, mapping);
                    }
                }
            }
            return mapping;
        }

        /// <summary>
        /// 从 DataReader 创建 List集合
        /// </summary>
        public static List<T> FromReader<T>(DbDataReader dr) where T : new()
        {
            List<T> list = new List<T>();
            // The reader is used without a null check, so a null reader throws here, while a null
            // table in FromDataTable gives an empty list. A reader with no rows skips building the
            // mapping.
            if (LicenseHelper.Valid && dr.HasRows)
            {
                DbReaderProperty[] mapping = CreateDbReaderMapper<T>(dr);
                // Every remaining row is read into the list. The loop ends with Read returning
                // false, and the reader is not closed here.
                while (dr.Read())
                {
                    list.Add(ObjectFromReader<T>(dr, mapping));
                }
            }
            return list;
        }

        /// <summary>
        /// Maps only the row the reader is on now, so the caller must already have called Read and
        /// had it return true.
        /// </summary>
        private static T ObjectFromReader<T>(DbDataReader dr, DbReaderProperty[] mapping) where T : new()
        {
            Type type = typeof(T);
            // This uses the same boxing as FromDataTable, with the test written the other way
            // round: a value type is set through its boxed default, and a reference type is newly
            // created.
            object result = (default(T) == null) ? Activator.CreateInstance<T>() : default(T);
            PropertyInfo[] properties = type.GetProperties();
            // mapping.Length equals the property count when the mapping was built for this same T,
            // so properties[i] lines up with mapping[i].
            for (int i = 0; i < mapping.Length; i++)
            {
                // A null value, such as a DBNull column or a placeholder entry, leaves the
                // property unset.
                object obj = mapping[i].GetPropertyValue(dr);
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
            // An invalid license returns default(T), which is null for a reference type, without
            // touching the reader.
            if (!LicenseHelper.Valid)
            {
                return default(T);
            }
            // The reader is not advanced here. The mapping comes from the cache when this type and
            // column layout were seen before, so repeated calls rebuild only the key and look it
            // up.
            return ObjectFromReader<T>(dr, CreateDbReaderMapper<T>(dr));
        }
    }
}
