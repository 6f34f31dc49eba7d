using System.Drawing;

/// <summary>
/// The window MainForm opens from Tools ▸ Tools as an MDI child (ShowChildForm sets its title).
/// What it held is not in the sources, so it is an empty window.
/// </summary>
public sealed class ToolsForm : BaseForm
{
    public ToolsForm()
    {
        base.ClientSize = new Size(640, 400);
        base.Name = "ToolsForm";
    }
}
