/// <summary>
/// Trạng thái trả về của máy chủ (LoginResponse.Status). Các tên thành công cùng mang giá trị 0.
/// </summary>
public enum ResultCode
{
    NoException = 0,
    Success = NoException,
    OK = NoException,
    Alter = NoException,
    Permitted = NoException,
    Exception = 1,
    Discarded = 2,
    NotLoggedIn = 3,
    KickedOut = 4
}
