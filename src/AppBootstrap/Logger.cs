using System;
using System.IO;
namespace AppBootstrap {
    /// <summary>
    /// Appends errors to the program's log file in the user's local application-data folder.
    /// </summary>
    internal static class Logger {
        public static readonly string LogFileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrivacyHide.log");
        public static void LogError(string message, Exception exception) {
            Directory.CreateDirectory(Path.GetDirectoryName(LogFileName));
            File.AppendAllText(LogFileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine + exception + Environment.NewLine);
        }
    }
}
