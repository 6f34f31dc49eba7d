using DevExpress.XtraEditors;

namespace WelreTro
{
    /// <summary>
    /// Text editor of the login and password forms.
    /// </summary>
    public class CustomTextEdit : TextEdit
    {
        public CustomTextEdit() { }
    }
}
