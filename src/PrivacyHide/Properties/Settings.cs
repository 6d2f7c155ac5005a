namespace PrivacyHide.Properties {
    /// <summary>
    /// Application settings read from App.config (PrivacyHide.exe.config).
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        /// <summary>
        /// Base URL of the website, ending in "/".
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8080/")]
        public string website {
            get {
                return ((string)(this["website"]));
            }
        }
    }
}
