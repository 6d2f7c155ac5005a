using System;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;
using System.Resources;
using System.Globalization;
using System.Web;
using PrivacyHide;
using PrivacyHide.Properties;

namespace AppBootstrap
{
    internal static class Startup
	{
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs before InitializeLanguage, which may show the frmLanguage dialog.
            frmLanguage.SetLanguages();
            InitializeLanguage();
            ErrorHandlerSetup.RegisterErrorHandlers();
            // An argument with the custom scheme prefix takes the update path. No form is shown,
            // and Main simply returns instead of calling Environment.Exit.
            if ((args.Length > 0) && (args[0].StartsWith("privacyhidesetup://")))
            {
                AppState.DeleteRUpdate();
                // The file name is URL-encoded so that spaces or '&' cannot break the query
                // string.
                Process.Start(Settings.Default.website + "rupdate/Setup.exe?file=" + HttpUtility.UrlEncode(AppState.RunUpdateFileName));
            }
            else
            {
                // The registry name with its spaces removed is used as the process name, so "My
                // App" becomes "MyApp".
                StopPreviousInstance(AppState.AppRegName.Replace(" ", ""));
                // If Instance exists but is already disposed, no form runs and the process goes
                // straight to exit.
                if (frmMain.Instance == null)
                    Application.Run(new frmMain());  // main program
                else if (!frmMain.Instance.IsDisposed)
                    Application.Run(frmMain.Instance);
                Environment.Exit(0);
            }
        }
        // Process Management

        private static void StopPreviousInstance(string procStr)
        {
            // Any exception, such as one from reading another process's state, is swallowed, and
            // this copy then starts as usual.
            try
            {
                Process[] uaProcs = Process.GetProcessesByName(procStr);
                // i stays -1 when the only match is this process itself or every other match has
                // already exited.
                int i = -1;
                for (int j = 0; j <= uaProcs.GetUpperBound(0); j++)
                    if ((Process.GetCurrentProcess().Id != uaProcs[j].Id) && !uaProcs[j].HasExited)
                    {
                        i = j;
                        break;
                    }
                if (i != -1)
                {
                    MessageHelper2 msgClass = new MessageHelper2();
                    IntPtr hWnd = uaProcs[i].MainWindowHandle;
                    // Waits until another live copy has a main window, re-scanning each pass
                    // because the copy found earlier may have exited. HWND_BROADCAST (0xFFFF)
                    // sends WM_ACTIVATEAPP to every top-level window, and DoEvents keeps this
                    // copy's messages pumping. This copy starts when no other live copy is left,
                    // or when none shows a main window within ten seconds (a hidden one has none).
                    Stopwatch waited = Stopwatch.StartNew();
                    while (hWnd == IntPtr.Zero)
                    {
                        Application.DoEvents();
                        MessageHelper2.PostMessage((IntPtr)0xFFFF, MessageHelper2.WM_ACTIVATEAPP, IntPtr.Zero, IntPtr.Zero);
                        uaProcs = Process.GetProcessesByName(procStr);
                        i = -1;
                        for (int j = 0; j <= uaProcs.GetUpperBound(0); j++)
                            if ((Process.GetCurrentProcess().Id != uaProcs[j].Id) && !uaProcs[j].HasExited)
                            {
                                i = j;
                                break;
                            }
                        if ((i == -1) || (waited.ElapsedMilliseconds > 10000))
                            return;
                        hWnd = uaProcs[i].MainWindowHandle;
                    }
                    // A window was found: the other copy is raised and sent the activation string,
                    // and this copy exits with code 0.
                    msgClass.bringAppToFront(hWnd);
                    msgClass.sendWindowsStringMessage(hWnd, IntPtr.Zero, new AppCommunicationMsgs().activateMessage);
                    Environment.Exit(0);
                    return;
                }
            }
            catch
            {
            }
        }
        // Registry Operations
        public static void InitializeLanguage()
        {
            // Both variables start at HKEY_CURRENT_USER, so the Close calls in finally have a key
            // to close even if an early step throws.
            RegistryKey regPrograms = Registry.CurrentUser, regApp = Registry.CurrentUser;
            string language = "";
            try
            {
                regPrograms = regPrograms.OpenSubKey(@"Software", true);
                if (regPrograms == null)
                    regPrograms = Registry.CurrentUser.CreateSubKey(@"Software");
                regApp = regPrograms.OpenSubKey(AppState.AppRegName, true);
                if (regApp == null)
                    regApp = regPrograms.CreateSubKey(AppState.AppRegName);
                regPrograms.Close();
                // From here both variables refer to the application's key, and the parent key is
                // already closed.
                regPrograms = regApp;
                // A missing Language value means this user has not chosen yet. The picker is shown
                // modally and its choice is saved, so it appears only once per user.
                if (regPrograms.GetValue("Language") == null)
                {
                    frmLanguage f = new frmLanguage();
                    f.ShowDialog();
                    regPrograms.SetValue("Language", frmLanguage.SelectedLanguageCode);
                }

                if ((regPrograms != null) && (regPrograms.GetValue("Language") != null))
                {
                    language = regPrograms.GetValue("Language").ToString();
                    AppState.CurrentLanguage = language;
                    // "English" maps to the invariant culture. Any other stored value is parsed as
                    // a culture name, such as "de-DE". An invalid name goes to ExceptionHandler,
                    // and the thread culture stays as it was.
                    if (language == "English")
                    {
                        Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                        Application.CurrentCulture = CultureInfo.InvariantCulture;
                    }
                    else
                    {
                        try
                        {
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
                            Application.CurrentCulture = new CultureInfo(language);
                        }
                        catch (Exception ex)
                        {
                            AppState.ExceptionHandler(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppState.ExceptionHandler(ex);
            }
            finally
            {
                regApp.Close();
                regPrograms.Close();
            }
        }
    }
}
