/// <summary>
/// Editing state of a BaseForm (BaseForm.SetState).
/// </summary>
public enum FormMode
{
    View = 0,
    Edit = 1
}
