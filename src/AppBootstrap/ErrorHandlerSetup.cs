/*
 * Sends both unhandled AppDomain exceptions and Windows Forms UI-thread exceptions to
 * Logger.LogError, each under the same message id.
 */
using System;
using System.Threading;
using System.Windows.Forms;
namespace AppBootstrap {
    internal class ErrorHandlerSetup {
        public static void RegisterErrorHandlers() {
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            Application.ThreadException += OnThreadException;
        }
        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e) {
            // ExceptionObject is typed as object, so it is cast to Exception before logging.
            Logger.LogError(StringDecoder.Get(929), (Exception)e.ExceptionObject);
        }
        private static void OnThreadException(object sender, ThreadExceptionEventArgs e) {
            Logger.LogError(StringDecoder.Get(929), e.Exception);
        }
    }
}
