using System.Drawing;

/// <summary>
/// The window MainForm opens from Tools ▸ Alerts as an MDI child (ShowChildForm sets its title).
/// What it held is not in the sources, so it is an empty window.
/// </summary>
public sealed class AlertsForm : BaseForm
{
    public AlertsForm()
    {
        base.ClientSize = new Size(640, 400);
        base.Name = "AlertsForm";
    }
}
