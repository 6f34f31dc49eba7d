/// <summary>
/// Local database kind. The names are data: they become the database file name and are sent to
/// the server, so D, M and T keep exactly these names.
/// </summary>
public enum ConnectionKind
{
    D,
    M,
    T
}
