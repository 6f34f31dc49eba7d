using System.Windows.Forms;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Repository;

public sealed class TextEditAccessible : TextAccessible
{
    public TextEditAccessible(RepositoryItemTextEdit item)
        : base(item)
    {
    }

    /// <summary>
    /// Reports Focused whenever the editor or any of its child controls holds focus.
    /// </summary>
    protected override AccessibleStates GetState()
    {
        AccessibleStates state = base.GetState();
        state = UpdateReadonlyState(state);
        if (Edit.ContainsFocus)
        {
            state |= AccessibleStates.Focused;
        }
        return state;
    }
}
