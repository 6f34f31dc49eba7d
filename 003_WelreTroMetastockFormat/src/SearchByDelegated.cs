namespace WelreTro.Utils
{
    /// <summary>
    /// Compares a list item with a search key: below zero when the item sorts before the key,
    /// zero when it matches, above zero when it sorts after.
    /// </summary>
    public delegate int SearchByDelegated<T, K>(T item, K key);
}
