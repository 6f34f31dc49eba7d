using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Xunit;

namespace WelreTro.Tests
{
    /// <summary>
    /// The start: the settings one run saves are what the next run loads, and the login state that
    /// LoginForm sets and reads is the one the later checks read.
    /// </summary>
    [Collection("Server")]
    public class StartTests
    {
        [Fact]
        public void SettingsSavedAreLoadedByTheNextStart()
        {
            SettingsStore.SetLicenseKey("account61");
            SettingsStore.SetEncryptedPassword("secret61");
            SettingsStore.SetAutoSave(false);
            SettingsStore.SetRunAtStartup(true);
            SettingsStore.SetProxyPort(8061);
            // Mono writes its registry files a few seconds after a change or when the run ends:
            // the end of this run is made now.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Program.GetVersion().Substring(Registry.CurrentUser.Name.Length + 1)))
            {
                key.Flush();
            }

            // A new application domain with the same config stands for the next start: its
            // SettingsStore knows only what LoadSettings reads from the config's registry key.
            AppDomain next = AppDomain.CreateDomain("next start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                next.DoCallBack(LoadSettings);
                Assert.Equal("account61|secret61|False|True|8061", next.GetData("settings"));
            }
            finally
            {
                AppDomain.Unload(next);
            }
        }

        private static void LoadSettings()
        {
            SettingsStore.LoadSettings();
            AppDomain.CurrentDomain.SetData("settings", string.Join("|", SettingsStore.GetLicenseKey(), SettingsStore.GetEncryptedPassword(),
                SettingsStore.GetAutoSave(), SettingsStore.GetRunAtStartup(), SettingsStore.GetProxyPort()));
        }

        [Fact]
        public void AfterTheLoginSetsItsModeTheSessionIsLoggedInAndNoDialogOpens()
        {
            SettingsStore.SetCurrentMode(AppMode.PermittedThenLogined);
            bool loggedIn = false;
            List<string> seen = ModalGuard.Run(() => loggedIn = LoginForm.ShowLogin(null));

            Assert.Equal(AppMode.LoggedIn, SettingsStore.GetCurrentMode());
            Assert.True(loggedIn);
            Assert.Empty(seen);
        }

        [Fact]
        public void InTheFirstModeTheDialogSignsInWithTheStoredAccountAndShowsTheRefusal()
        {
            Assert.Equal(AppMode.NotExistedYet, default(AppMode));
            SettingsStore.SetCurrentMode(default(AppMode));
            SettingsStore.SetLicenseKey("account61");
            SettingsStore.SetEncryptedPassword("secret61");
            bool loggedIn = true;
            bool refused = false;
            // The dialog stays until the refusal's box has been seen, then is closed like it.
            List<string> seen = ModalGuard.Run(() => loggedIn = LoginForm.ShowLogin(null),
                form => form is LoginForm ? !refused : !(refused = true));

            Assert.False(loggedIn);
            Assert.Contains(seen, text => text.Contains("Licence refused"));
            Assert.Equal(AppMode.NotExistedYet, SettingsStore.GetCurrentMode());
        }
    }
}
