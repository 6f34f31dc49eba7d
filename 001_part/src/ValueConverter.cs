/// <summary>
/// Turns one text field of a server record into the value stored in its column.
/// </summary>
public delegate object ValueConverter(string value);
