// Stand-in for DevExpress.XtraBars.Alerter (AlertControl, AlertInfo, AlertClick): Show opens a small
// window with the caption and text at the bottom right of the screen; it closes itself after a few
// seconds, and a click on it closes it and raises AlertClick with its AlertInfo. HTML text is shown
// as plain text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Alerter
{
    public enum AlertFormDisplaySpeed { Moderate, Slow }

    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);

    public class AlertClickEventArgs : EventArgs
    {
        public AlertClickEventArgs(AlertInfo info) { Info = info; }
        public AlertInfo Info { get; private set; }
    }

    public class AlertInfo
    {
        public AlertInfo(string caption, string text)
        {
            Caption = caption;
            Text = text;
        }

        public string Caption { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
    }

    public class AlertControl : Component
    {
        private const int ShowMilliseconds = 7000;
        private static readonly Size WindowSize = new Size(300, 90);
        private readonly List<Form> windows = new List<Form>();

        public AlertControl() { }

        public AlertControl(IContainer container) : this() { container.Add(this); }

        public bool AllowHtmlText { get; set; }
        public AlertFormDisplaySpeed FormDisplaySpeed { get; set; }
        public object Images { get; set; }

        public event AlertClickEventHandler AlertClick;

        public void Show(Form owner, AlertInfo info)
        {
            AlertWindow window = new AlertWindow();
            window.FormBorderStyle = FormBorderStyle.None;
            window.ShowInTaskbar = false;
            window.TopMost = true;
            window.StartPosition = FormStartPosition.Manual;
            window.Size = WindowSize;
            window.BackColor = SystemColors.ControlDark;
            window.Padding = new Padding(1);
            Panel body = new Panel { Dock = DockStyle.Fill, BackColor = SystemColors.Info, Padding = new Padding(6) };
            Label text = new Label { Dock = DockStyle.Fill, UseMnemonic = false, Text = Plain(info.Text) };
            Label caption = new Label { Dock = DockStyle.Top, Height = 20, UseMnemonic = false, Text = Plain(info.Caption) };
            caption.Font = new Font(caption.Font, FontStyle.Bold);
            body.Controls.Add(text);
            body.Controls.Add(caption);
            window.Controls.Add(body);
            foreach (Control c in new Control[] { window, body, text, caption })
                c.Click += (s, e) => { window.Close(); AlertClick?.Invoke(this, new AlertClickEventArgs(info)); };

            // Stacked above the alerts still open, at the bottom right of the owner's screen.
            Rectangle area = (owner != null ? Screen.FromControl(owner) : Screen.PrimaryScreen).WorkingArea;
            window.Location = new Point(area.Right - WindowSize.Width - 8, area.Bottom - (WindowSize.Height + 8) * (windows.Count + 1));
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = ShowMilliseconds };
            timer.Tick += (s, e) => window.Close();
            window.FormClosed += (s, e) => { timer.Dispose(); windows.Remove(window); };
            windows.Add(window);
            window.Show();
            timer.Start();
        }

        private string Plain(string s)
        {
            if (s == null || !AllowHtmlText) return s;
            return WebUtility.HtmlDecode(Regex.Replace(s.Replace("<br>", "\n"), "<[^>]*>", ""));
        }

        private sealed class AlertWindow : Form
        {
            protected override bool ShowWithoutActivation { get { return true; } }
        }
    }
}
