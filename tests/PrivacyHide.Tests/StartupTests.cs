/*
 * Exercises program startup through Startup and ErrorHandlerSetup, using the current user's
 * registry key under the program name to hold a stored language and the log file to see what was
 * reported. The tests cover the first-run language dialog, a stored and an unknown language, the
 * setup link passed to Main, and logging of an exception raised on the UI thread. Each test
 * restores the UI culture or PATH it changes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using AppBootstrap;
using Microsoft.Win32;
using PrivacyHide;
using PrivacyHide.Properties;
using Xunit;

// The forms and the registry are shared by the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrivacyHide.Tests {
    public class StartupTests {
        private static void StoreLanguage(string language) {
            // Passing false lets the delete succeed when the key is missing; with null nothing is
            // written back, as on a first run.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + AppState.AppRegName, false);
            if (language != null)
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\" + AppState.AppRegName))
                    key.SetValue("Language", language);
        }

        private static string StoredLanguage() {
            // Expects the key to exist, as it does after a language has been stored.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\" + AppState.AppRegName))
                return (string)key.GetValue("Language");
        }

        private static string ReadLog() {
            return File.ReadAllText(Logger.LogFileName);
        }

        [Fact]
        public void FirstRunOpensTheLanguageDialogAndStoresAndAppliesTheChoice() {
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
            StoreLanguage(null);
            frmLanguage.SetLanguages();
            // Ticks every 200 ms on this thread, polling the open forms until the language dialog
            // appears, then picks the el-GR item and clicks the dialog's only button so
            // InitializeLanguage can return.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 200;
            timer.Tick += (sender, e) => {
                frmLanguage dialog = Application.OpenForms.OfType<frmLanguage>().FirstOrDefault();
                if (dialog == null) return;
                timer.Stop();
                ListViewItem greek = dialog.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Single(i => (string)i.Tag == "el-GR");
                greek.Selected = true;
                dialog.Controls.OfType<Button>().Single().PerformClick();
            };
            timer.Start();
            try {
                Startup.InitializeLanguage();
                Assert.Equal("el-GR", StoredLanguage());
                Assert.Equal("el-GR", AppState.CurrentLanguage);
                Assert.Equal("el-GR", Thread.CurrentThread.CurrentUICulture.Name);
            } finally {
                timer.Dispose();
                Thread.CurrentThread.CurrentUICulture = ui;
            }
        }

        [Fact]
        public void StoredLanguageIsAppliedAndAnUnknownOneIsLoggedWithTheCulturesUnchanged() {
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
            try {
                StoreLanguage("English");
                Startup.InitializeLanguage();
                // A stored English maps to the invariant culture.
                Assert.Equal(CultureInfo.InvariantCulture, Thread.CurrentThread.CurrentUICulture);

                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                StoreLanguage("no-such-language");
                // Removing the log leaves only this run's entries for ReadLog.
                File.Delete(Logger.LogFileName);
                Startup.InitializeLanguage();
                // The unknown name is still kept as the current language, while the UI culture
                // keeps the de-DE set just before.
                Assert.Equal("no-such-language", AppState.CurrentLanguage);
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Contains("CultureNotFoundException", ReadLog());
            } finally {
                Thread.CurrentThread.CurrentUICulture = ui;
            }
        }

        [Fact]
        public void SetupLinkDeletesTheUpdateFileAndOpensTheEncodedUrl() {
            StoreLanguage("English");
            File.WriteAllText(AppState.RunUpdateFileName, "old update");
            string url = Settings.Default.website + "rupdate/Setup.exe?file=" + HttpUtility.UrlEncode(AppState.RunUpdateFileName);
            // Mono's shell execute runs a program found on PATH under the name it is given; it gives
            // up before handing a URL to xdg-open. A program named by the URL stands in for the browser.
            string bin = Path.Combine(Path.GetTempPath(), "privacyhide-browser");
            // The program's file name is the whole URL, so its slashes make subfolders under bin,
            // which is why the parent of this path is created next.
            string browser = Path.Combine(bin, url);
            string seen = Path.Combine(bin, "seen");
            Directory.CreateDirectory(Path.GetDirectoryName(browser));
            File.Delete(seen);
            // The script only records that it ran by writing the seen file.
            File.WriteAllText(browser, "#!/bin/sh\necho started > '" + seen + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + browser + "'").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try {
                // Main is non-public, so it is invoked by reflection with the setup link as its
                // sole argument.
                typeof(Startup).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] { "privacyhidesetup://install" } });
                Assert.False(File.Exists(AppState.RunUpdateFileName));
                // The program may start after Main returns, so this waits up to about 10 seconds
                // for the seen file.
                for (int i = 0; i < 100 && !File.Exists(seen); i++) Thread.Sleep(100);
                Assert.True(File.Exists(seen));
            } finally {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void UnhandledUiThreadExceptionIsLogged() {
            File.Delete(Logger.LogFileName);
            ErrorHandlerSetup.RegisterErrorHandlers();
            Application.OnThreadException(new InvalidOperationException("ui thread failure"));
            string log = ReadLog();
            // Logger writes the message, a line break and then the exception text, so this matches
            // a message ending in the string for id 929 followed by the exception's first line.
            Assert.Contains(StringDecoder.Get(929) + Environment.NewLine + "System.InvalidOperationException: ui thread failure", log);
        }
    }
}
