using System.Data;
using System.Data.Common;

namespace WelreTro.Data
{
    public partial class DataReaderHelper
    {
        private sealed partial class CustomProperty
        {
            /// <summary>
            /// 读取该属性对应列的值；未映射的属性返回 null
            /// </summary>
            public object GetPropertyValue(DataRow row)
            {
                return _index < 0 ? null : _field(row, _index);
            }
        }

        private sealed partial class DbReaderProperty
        {
            public object GetPropertyValue(DbDataReader dr)
            {
                return _index < 0 || dr.IsDBNull(_index) ? null : _field(dr, _index);
            }
        }
    }
}
