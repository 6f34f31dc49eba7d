// Stand-in for DevExpress.Accessibility.TextAccessible: the accessibility state of a text editor.
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Accessibility
{
    public class TextAccessible
    {
        private readonly RepositoryItem item;

        public TextAccessible(RepositoryItem item) { this.item = item; }

        protected BaseEdit Edit { get { return item.OwnerEdit; } }

        protected virtual AccessibleStates GetState()
        {
            AccessibleStates state = AccessibleStates.Focusable;
            if (Edit != null && !Edit.Enabled) state |= AccessibleStates.Unavailable;
            return state;
        }

        protected AccessibleStates UpdateReadonlyState(AccessibleStates state)
        {
            return item.ReadOnly ? state | AccessibleStates.ReadOnly : state;
        }
    }
}
