// Stand-in for the namespace DevExpress.XtraEditors.DXErrorProvider, which a form imports but does
// not use: it holds only the error kinds.
namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { None, Default, Information, Warning, Critical }
}
