using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace WelreTro.Tests
{
    /// <summary>
    /// The client's exchanges with the stand-in server: the sign-in, the queued batch and a request
    /// that fails.
    /// </summary>
    [Collection("Server")]
    public class ServerExchangeTests
    {
        [Fact]
        public void TheSignInIsEncryptedWithTheSessionKeyAndRefused()
        {
            LoginResponse session = TradingApi.CheckSession();
            LoginResponse response = TradingApi.Login("account61", "secret61");

            Assert.Equal(ResultCode.NoException, session.Status);
            Assert.NotEqual(ResultCode.Permitted, response.Status);
            // The stand-in names the account's refusal only when the key it handed out decrypts
            // the sign-in; DoLogin retries any message that mentions the server.
            Assert.Contains("no licence is held for this account", response.Message);
            Assert.DoesNotContain("SERVER", response.Message.ToUpper());
        }

        [Fact]
        public void TheSignInGoesOnWhenTheInstallKeyNamesNoPath()
        {
            // The install key is there without its path value; the path is read afresh.
            string key = CallerInspector.amt(-1675999340);
            FieldInfo path = typeof(SettingsStore).GetField("strEmpowerKey", BindingFlags.NonPublic | BindingFlags.Static);
            object cached = path.GetValue(null);
            Registry.LocalMachine.CreateSubKey(key).Close();
            path.SetValue(null, string.Empty);
            try
            {
                LoginResponse response = TradingApi.Login("account61", "secret61");

                Assert.Contains("no licence is held for this account", response.Message);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKey(key);
                path.SetValue(null, cached);
            }
        }

        [Fact]
        public void QueuedCallsGetTheirOwnRepliesAndAreDiscardedOnceStopped()
        {
            var replies = new Dictionary<string, LoginResponse>();
            var done = new CountdownEvent(3);
            TradingApi.ResultCallback callback = (function, parameter, state, response) =>
            {
                lock (replies)
                {
                    replies[parameter] = response;
                }
                done.Signal();
            };

            TradingApi.SetRunning(true);
            try
            {
                foreach (string value in new[] { "AAA", "BBB", "CCC" })
                {
                    Assert.Null(TradingApi.CallWithCallback(value, callback));
                }
                Assert.True(done.Wait(10000));
            }
            finally
            {
                TradingApi.SetRunning(false);
            }

            foreach (string value in new[] { "AAA", "BBB", "CCC" })
            {
                Assert.Equal(ResultCode.NoException, replies[value].Status);
                Assert.Equal(value + " Corporation#" + value, replies[value].Fields[0]);
            }
            LoginResponse late = null;
            TradingApi.CallWithCallback("DDD", (function, parameter, state, response) => late = response);
            Assert.Equal(ResultCode.Discarded, late.Status);
        }

        [Fact]
        public void ARequestThatFailsComesBackAsExceptionWithNoFields()
        {
            // The server's address is the config's and the runtime bypasses any proxy for this
            // machine, so the request is made to fail by the proxy the settings name.
            SettingsStore.SetUseProxy(true);
            SettingsStore.SetShowSplash(false);
            SettingsStore.SetProxyHost("no such host");
            try
            {
                LoginResponse response = TradingApi.CheckSession();

                Assert.Equal(ResultCode.Exception, response.Status);
                Assert.Empty(response.Fields);
                Assert.NotEmpty(response.Message);
            }
            finally
            {
                SettingsStore.SetUseProxy(false);
                SettingsStore.SetShowSplash(true);
                SettingsStore.SetProxyHost(string.Empty);
            }
        }
    }
}
