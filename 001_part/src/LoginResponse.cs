/// <summary>
/// Kết quả trả về của thao tác đăng nhập.
/// </summary>
public sealed class LoginResponse
{
    /// <summary>
    /// Null until set; a reply with Status Permitted must carry the login record in element 0,
    /// because DoLogin reads Fields[0].
    /// </summary>
    private ResultCode status;
    private string[] fields;
    /// <summary>
    /// DoLogin calls ToUpper on Message for every non-permitted reply, so it must stay non-null.
    /// </summary>
    private string message = string.Empty;

    public LoginResponse()
    {
    }

    #region Properties

    /// <summary>
    /// Kết quả của thao tác đăng nhập.
    /// </summary>
    public ResultCode Status
    {
        get
        {
            return status;
        }

        set
        {
            status = value;
        }
    }

    /// <summary>
    /// Thông tin về lỗi của thao tác đăng nhập. Giá trị mặc định là string.Empty.
    /// </summary>
    public string Message
    {
        get
        {
            return message;
        }

        set
        {
            message = value;
        }
    }

    /// <summary>
    /// Thông tin xuất ra từ thao tác đăng nhập.
    /// </summary>
    public string[] Fields
    {
        get
        {
            return fields;
        }

        set
        {
            fields = value;
        }
    }
    #endregion Properties
}
