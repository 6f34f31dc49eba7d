using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace WelreTro.Tests
{
    /// <summary>
    /// Runs code that may open modal windows (message boxes, dialogs) and closes each window that
    /// opens meanwhile (unless handle takes it), recording its title and texts, so that no modal
    /// box hangs a test.
    /// </summary>
    public static class ModalGuard
    {
        public static List<string> Run(Action action, Func<Form, bool> handle = null)
        {
            var seen = new List<string>();
            var before = Application.OpenForms.Cast<Form>().ToList();
            using (var timer = new Timer { Interval = 150 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !before.Contains(f)).ToList())
                    {
                        // Mono's message box draws its text; it keeps it in a private field.
                        var field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        seen.Add(form.Text + "|" + (field == null ? "" : field.GetValue(form) + "|") + string.Join("|", Texts(form)));
                        if (handle == null || !handle(form))
                        {
                            form.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }

        private static IEnumerable<string> Texts(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (!string.IsNullOrEmpty(child.Text))
                {
                    yield return child.Text;
                }
                foreach (string text in Texts(child))
                {
                    yield return text;
                }
            }
        }
    }
}
