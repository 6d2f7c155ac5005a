using System;
using System.IO;
using AppBootstrap;
namespace PrivacyHide {
    /// <summary>
    /// Program-wide state and helpers.
    /// </summary>
    internal static class AppState {
        public const string AppRegName = "Privacy Hide";
        public static string CurrentLanguage;
        /// <summary>
        /// Full path of the downloaded update file in the user's temp folder.
        /// </summary>
        public static readonly string RunUpdateFileName = Path.Combine(Path.GetTempPath(), "PrivacyHideSetup.exe");
        public static void DeleteRUpdate() {
            File.Delete(RunUpdateFileName);
        }
        public static void ExceptionHandler(Exception ex) {
            Logger.LogError(ex.Message, ex);
        }
    }
}
