using System;
using System.Collections.Generic;
using Xunit;

namespace WelreTro.Tests
{
    /// <summary>
    /// The start: the login state that LoginForm sets and reads is the one the later checks read.
    /// </summary>
    [Collection("Server")]
    public class StartTests : IDisposable
    {
        public void Dispose()
        {
            SettingsStore.SetCurrentMode(AppMode.NotExistedYet);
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
