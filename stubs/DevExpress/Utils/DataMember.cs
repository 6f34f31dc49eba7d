// Stand-in helper (no DevExpress counterpart): reads the rows of a DataSource and a named member of a
// row, as the DevExpress lookup editor and grid do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace DevExpress.Utils
{
    internal static class DataMember
    {
        // The rows of a DataTable (as DataRowViews), a list or any sequence.
        internal static List<object> Rows(object dataSource)
        {
            List<object> rows = new List<object>();
            IListSource source = dataSource as IListSource;
            IEnumerable items = source != null ? source.GetList() : dataSource as IEnumerable;
            if (items != null && !(items is string))
            {
                foreach (object item in items) rows.Add(item);
            }
            return rows;
        }

        // The member's value on the row (the row itself when no member is named); null when the row
        // has no such member.
        internal static object Get(object row, string member)
        {
            if (string.IsNullOrEmpty(member) || row == null) return row;
            DataRowView view = row as DataRowView;
            if (view != null)
            {
                return view.Row.Table.Columns.Contains(member) ? view[member] : null;
            }
            PropertyDescriptor p = TypeDescriptor.GetProperties(row).Find(member, true);
            return p != null ? p.GetValue(row) : null;
        }

        // Values are the same when equal, or when their texts are (a cell of another table may hold
        // the same key as another type).
        internal static bool Same(object a, object b)
        {
            if (a == DBNull.Value) a = null;
            if (b == DBNull.Value) b = null;
            if (a == null || b == null) return a == null && b == null;
            return a.Equals(b) || a.ToString() == b.ToString();
        }
    }
}
