/*
 * Holds one notification as plain get/set properties: id, title, type code, creation time, and the
 * read and pin-to-top values.
 */
using System;

public sealed class NotificationItem
{
    private int _notification_id;
    private string _title;
    private string _type_code;
    private DateTime _created_time;
    private int _read;
    private int _pin_to_top;

    public int NotificationId
    {
        get { return this._notification_id; }
        set { this._notification_id = value; }
    }

    public string Title
    {
        get { return this._title; }
        set { this._title = value; }
    }

    public string TypeCode
    {
        get { return this._type_code; }
        set { this._type_code = value; }
    }

    public DateTime CreatedDate
    {
        get { return this._created_time; }
        set { this._created_time = value; }
    }

    /// <summary>
    /// Stored as int rather than bool, and no range is enforced here, so callers decide which
    /// values mean set.
    /// </summary>
    public int Read
    {
        get { return this._read; }
        set { this._read = value; }
    }

    public int IsPinToTop
    {
        get { return this._pin_to_top; }
        set { this._pin_to_top = value; }
    }
}
