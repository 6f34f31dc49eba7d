using System.Collections.Generic;

namespace WelreTro.Utils
{
    /// <summary>
    /// Binary search over a list that is sorted with the same order the comparer uses.
    /// </summary>
    public static class QuickSearchHelper
    {
        /// <summary>
        /// The index of an item that matches the key, or -1 when there is none.
        /// </summary>
        public static int IndexOf<T, K>(List<T> list, K key, SearchByDelegated<T, K> compare)
        {
            int low = 0;
            int high = list.Count - 1;
            while (low <= high)
            {
                int mid = low + (high - low) / 2;
                int result = compare(list[mid], key);
                if (result == 0)
                {
                    return mid;
                }

                if (result < 0)
                {
                    low = mid + 1;
                }
                else
                {
                    high = mid - 1;
                }
            }

            return -1;
        }

        /// <summary>
        /// The item that matches the key, or default(T) (null for classes) when there is none.
        /// </summary>
        public static T ValueOf<T, K>(List<T> list, K key, SearchByDelegated<T, K> compare)
        {
            int i = IndexOf<T, K>(list, key, compare);
            return i < 0 ? default(T) : list[i];
        }
    }
}
