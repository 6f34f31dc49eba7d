using System.Configuration;

namespace RDPro.Properties
{
    /// <summary>
    /// Application settings saved by MainForm, SettingsForm and SettingsStore. It holds no
    /// properties; the settings themselves live in the registry (SettingsStore).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }
    }
}
