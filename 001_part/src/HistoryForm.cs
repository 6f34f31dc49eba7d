using System.Drawing;

/// <summary>
/// The window MainForm opens modally from Account ▸ History. What it held is not in the sources,
/// so it is an empty window (Escape or the close box closes it).
/// </summary>
public sealed class HistoryForm : BaseForm
{
    public HistoryForm()
    {
        base.ClientSize = new Size(640, 400);
        base.Name = "HistoryForm";
        this.Text = base.Name;
    }
}
