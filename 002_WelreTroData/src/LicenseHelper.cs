using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("WelreTro.Tests")]

namespace WelreTro.Utils
{
    /// <summary>
    /// 格式库的授权检查。没有随程序发放的授权，因此始终无效；只有测试能设置它。
    /// </summary>
    public static class LicenseHelper
    {
        public static bool Valid { get; internal set; }
    }
}
