using System.Collections.Generic;

namespace WelreTro.Utils
{
    /// <summary>
    /// 全局键值缓存
    /// </summary>
    public static class Cache
    {
        private static readonly Dictionary<string, object> _items = new Dictionary<string, object>();

        public static object Get(string key)
        {
            lock (_items)
            {
                object value;
                return _items.TryGetValue(key, out value) ? value : null;
            }
        }

        public static void Set(string key, object value)
        {
            lock (_items)
            {
                _items[key] = value;
            }
        }

        public static void Clear()
        {
            lock (_items)
            {
                _items.Clear();
            }
        }
    }
}
