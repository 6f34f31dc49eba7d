using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Xunit;

namespace WelreTro.Tests
{
    /// <summary>
    /// The jobs the login dialog offers before any sign-in, each through the form it opens: the
    /// "reset account" label's SettingsForm, the change-password link's RegistrationForm, the
    /// check-new-version link's SingleValueForm, and the home-page link. (The language button
    /// ends in Application.Restart, which would start the test host again: it is tried on the
    /// program only.)
    /// </summary>
    [Collection("Server")]
    public class LoginDialogJobTests
    {
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Hidden).GetValue(owner);
        }

        /// <summary>
        /// Shows the form as a dialog and, once it is up, runs the steps on its message loop as a
        /// user would (answer may take the boxes they open; the others are closed), then closes
        /// it. Returns the texts of the boxes.
        /// </summary>
        private static List<string> Drive(Form form, Action steps, Func<Form, bool> answer = null)
        {
            ExceptionDispatchInfo failure = null;
            bool started = false;
            List<string> seen = ModalGuard.Run(() => form.ShowDialog(), shown =>
            {
                if (shown != form)
                {
                    return answer != null && answer(shown);
                }
                if (!started)
                {
                    started = true;
                    form.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            steps();
                        }
                        catch (Exception ex)
                        {
                            failure = ExceptionDispatchInfo.Capture(ex);
                        }
                        form.Close();
                    }));
                }
                return true;
            });
            failure?.Throw();
            return seen.Where(text => !text.StartsWith(form.Text + "|")).Distinct().ToList();
        }

        private static string reply;

        /// <summary>
        /// While a reply is set, sends the client's single calls to a listener of the test's own,
        /// which answers the next one with it (the stand-in server's replies are computed).
        /// </summary>
        private sealed class OwnReply : IWebRequestCreate
        {
            public WebRequest Create(Uri uri)
            {
                return WebRequest.CreateDefault(reply == null ? uri : new Uri("http://127.0.0.1:18098/"));
            }
        }

        private static void WithReply(string json, Action action)
        {
            WebRequest.RegisterPrefix(CallerInspector.amt(-1676000541) + CallerInspector.amt(-1676000630), new OwnReply());
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:18098/");
            listener.Start();
            listener.BeginGetContext(result =>
            {
                try
                {
                    HttpListenerContext context = listener.EndGetContext(result);
                    byte[] bytes = Encoding.UTF8.GetBytes(json);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // Closed before any call came.
                }
            }, null);
            reply = json;
            try
            {
                action();
            }
            finally
            {
                reply = null;
                listener.Close();
            }
        }

        private static IEnumerable<FieldInfo> Editors()
        {
            return typeof(SettingsForm).GetFields(Hidden).Where(f => typeof(BaseEdit).IsAssignableFrom(f.FieldType));
        }

        private static object Value(object editor)
        {
            CheckEdit check = editor as CheckEdit;
            ComboBoxEdit combo = editor as ComboBoxEdit;
            return check != null ? check.Checked : combo != null ? (object)combo.SelectedIndex : ((TextEdit)editor).Text;
        }

        [Fact]
        public void SettingsOkSavesEveryFieldAndTheNextStartShowsThem()
        {
            string run = Guid.NewGuid().ToString("N").Substring(0, 8);
            string separator = CallerInspector.amt(-1675999920);
            string installFolder = SettingsStore.GetInstallFolder();
            MainForm previousMain = MainForm.GetInstance();
            // OK also tells the main window, which the program has open behind the login dialog.
            MainForm main = new MainForm();
            foreach (FieldInfo timer in typeof(MainForm).GetFields(Hidden).Where(f => f.FieldType == typeof(Timer)))
            {
                ((Timer)timer.GetValue(main)).Enabled = false;
            }
            // Behind the gate, so that the two tier-bound boxes show what is stored.
            SettingsStore.SetLicenseType(CallerInspector.amt(-1675999934));
            SettingsStore.SetExpiryDate(DateTime.Today.AddDays(30));
            try
            {
                var expected = new Dictionary<string, object>();
                SettingsForm first = new SettingsForm();
                List<string> boxes = Drive(first, () =>
                {
                    foreach (FieldInfo field in Editors())
                    {
                        object editor = field.GetValue(first);
                        if (editor is CheckEdit)
                            ((CheckEdit)editor).Checked = !((CheckEdit)editor).Checked;
                        else if (editor is ComboBoxEdit)
                            ((ComboBoxEdit)editor).SelectedIndex = (((ComboBoxEdit)editor).SelectedIndex + 3) % 7;
                        else if (field.Name == "txtProxyPort")
                            ((TextEdit)editor).Text = new Random().Next(1000, 9999).ToString();
                        else
                            ((TextEdit)editor).Text = field.Name + run + (field.Name.EndsWith("Folder") ? separator : "");
                        expected[field.Name] = Value(editor);
                    }
                    Field<SimpleButton>(first, "btnOK").PerformClick();
                });

                // The next start loads the registry, and the form shows what was loaded.
                SettingsStore.LoadSettings();
                var shown = new Dictionary<string, object>();
                SettingsForm next = new SettingsForm();
                Drive(next, () =>
                {
                    foreach (FieldInfo field in Editors())
                    {
                        shown[field.Name] = Value(field.GetValue(next));
                    }
                });

                Assert.Equal(27, expected.Count);
                Assert.Equal(expected, shown);
                Assert.Single(boxes);

                // An emptied port (no proxy in use) keeps the stored one, and the rest is saved.
                SettingsForm third = new SettingsForm();
                Drive(third, () =>
                {
                    Field<TextEdit>(third, "txtProxyPort").Text = string.Empty;
                    Field<TextEdit>(third, "txtContactEmail").Text = "contact" + run;
                    Field<SimpleButton>(third, "btnOK").PerformClick();
                });
                Assert.Equal(expected["txtProxyPort"], SettingsStore.GetProxyPort().ToString());
                Assert.Equal("contact" + run, SettingsStore.GetContactEmail());
            }
            finally
            {
                SettingsStore.SetLicenseType(string.Empty);
                SettingsStore.SetExpiryDate(DateTime.MinValue);
                SettingsStore.SetMinimizeToTray(false);
                SettingsStore.SetInstallFolder(installFolder ?? Path.GetTempPath());
                main.Dispose();
                MainForm.SetInstance(previousMain);
            }
        }

        [Fact]
        public void ProxyFieldsAreReadOnlyAsUseProxyShowSplashAndAllowRemoteSay()
        {
            string[] names = { "chShowSplash", "txtProxyHost", "txtProxyPort", "chAllowRemote", "txtProxyUser", "txtProxyPassword", "txtContactEmail" };
            SettingsForm form = new SettingsForm();
            var states = new List<string>();
            Drive(form, () =>
            {
                Func<string> readOnly = () => string.Concat(names.Select(n => Field<BaseEdit>(form, n).Properties.ReadOnly ? "R" : "w"));
                CheckEdit useProxy = Field<CheckEdit>(form, "chUseProxy");
                useProxy.Checked = false;
                states.Add(readOnly());
                useProxy.Checked = true;
                Field<CheckEdit>(form, "chShowSplash").Checked = true;
                Field<CheckEdit>(form, "chAllowRemote").Checked = false;
                states.Add(readOnly());
                Field<CheckEdit>(form, "chShowSplash").Checked = false;
                Field<CheckEdit>(form, "chAllowRemote").Checked = true;
                states.Add(readOnly());
            });

            Assert.Equal(new[] { "RRRRRRR", "wRRwwww", "wwwwRRR" }, states);
        }

        [Fact]
        public void PlugInToolAndSetupButtonsEndWhereTheirProgramIsMissing()
        {
            SettingsForm form = new SettingsForm();
            var missing = new List<string>();
            Drive(form, () =>
            {
                Field<XtraTabControl>(form, "tabControl").SelectedTabPage = Field<XtraTabPage>(form, "tabLog");
                foreach (string name in new[] { "btnInstallPlugin", "btnTools", "btnExtractSetup" })
                {
                    try
                    {
                        Field<Button>(form, name).PerformClick();
                    }
                    catch (FileNotFoundException ex)
                    {
                        missing.Add(ex.FileName);
                    }
                }
            });

            Assert.Equal(new[] { "PluginSetup32.exe", "Tool1.exe", "PluginSetup32.exe" }, missing);
        }

        [Fact]
        public void RegistrationLoadsItsPhotoAndStopsAtTheFirstEmptyField()
        {
            string[] order = { "PWDt", "UIDt", "PWD1t", "PWD0t", "MOBILEt", "UserLevelT" };
            RegistrationForm form = new RegistrationForm();
            bool photo = false;
            var focused = new List<string>();
            List<string> boxes = Drive(form, () =>
            {
                photo = Field<PictureEdit>(form, "SIGNPHOTO").Image != null;
                foreach (string name in order)
                {
                    Field<SimpleButton>(form, "okBtn").PerformClick();
                    // The field gets the focus: its text box becomes the form's active control.
                    focused.Add(form.ActiveControl.Parent.Name);
                    Field<TextEdit>(form, name).EditValue = "1";
                }
            });

            Assert.True(photo);
            Assert.Equal(order, focused);
            Assert.Equal(order.Length, boxes.Count);
        }

        [Fact]
        public void RegistrationLoadsWithNoPhotoWhenTheStoredOneIsEmpty()
        {
            RegistrationForm form = new RegistrationForm();
            bool photo = true;
            List<string> boxes = null;
            WithReply("{\"Status\":0,\"Fields\":[\"\"]}", () =>
                boxes = Drive(form, () => photo = Field<PictureEdit>(form, "SIGNPHOTO").Image != null));

            Assert.False(photo);
            Assert.Empty(boxes);
        }

        [Fact]
        public void RegistrationRefusesAUserLevelThatIsNoNumberOrAbove27AndSavesAt27()
        {
            RegistrationForm form = new RegistrationForm();
            int closings = 0;
            form.FormClosing += (s, e) => closings++;
            var afterClicks = new List<string>();
            Drive(form, () =>
            {
                foreach (string name in new[] { "PWDt", "UIDt", "PWD1t", "PWD0t", "MOBILEt" })
                {
                    Field<TextEdit>(form, name).EditValue = "x";
                }
                TextEdit level = Field<TextEdit>(form, "UserLevelT");
                foreach (string value in new[] { "x", "28", "27" })
                {
                    level.EditValue = value;
                    Field<SimpleButton>(form, "okBtn").PerformClick();
                    afterClicks.Add(value + (closings > 0 ? " saved" : form.ActiveControl.Parent == level ? " focused" : ""));
                }
            });

            Assert.Equal(new[] { "x focused", "28 focused", "27 saved" }, afterClicks);
        }

        [Fact]
        public void CheckNewVersionAsksThenSendsTheValueThroughTradingApi()
        {
            string value = "account" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SingleValueForm form = new SingleValueForm();
            Form confirmation = null;
            List<string> boxes = Drive(form, () =>
            {
                Field<TextEdit>(form, "newPwd2Text").EditValue = value;
                Field<SimpleButton>(form, "okButton").PerformClick();
            }, box =>
            {
                // The confirmation is answered OK; the reply's box is closed.
                confirmation = confirmation ?? box;
                if (box != confirmation)
                {
                    return false;
                }
                box.DialogResult = DialogResult.OK;
                return true;
            });

            // The stand-in server knows no account: the reply is "not found", naming the value.
            Assert.Equal(2, boxes.Count);
            Assert.Contains("没有找到账户" + value, boxes[1]);
        }

        [Fact]
        public void CheckNewVersionRefusesAValueOfSpacesBeforeAsking()
        {
            SingleValueForm form = new SingleValueForm();
            List<string> boxes = Drive(form, () =>
            {
                Field<TextEdit>(form, "newPwd2Text").EditValue = "   ";
                Field<SimpleButton>(form, "okButton").PerformClick();
            }, box =>
            {
                box.DialogResult = DialogResult.OK;
                return true;
            });

            Assert.Single(boxes);
            Assert.Contains("密码不能为空。", boxes[0]);
        }

        [Fact]
        public void HomePageLinkHandsItsTextToProcessStart()
        {
            LoginForm form = new LoginForm();
            LinkLabel link = Field<LinkLabel>(form, "linkHomePage");

            // Its text is the resource's, no address: there is nothing for the shell to open.
            TargetInvocationException ex = Assert.Throws<TargetInvocationException>(() =>
                typeof(LinkLabel).GetMethod("OnLinkClicked", Hidden).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) }));
            Assert.IsType<Win32Exception>(ex.InnerException);
            form.Dispose();
        }
    }
}
