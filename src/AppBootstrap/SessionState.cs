using System.Net;
using System.Web;
using PrivacyHide;
using PrivacyHide.Properties;
namespace AppBootstrap {
    /// <summary>
    /// Licence activation against the licence server at the setting website.
    /// </summary>
    internal static class SessionState {
        public static frmAdeia LicenseForm;
        /// <summary>
        /// Returns when the server accepts the e-mail of LicenseForm. A refusal or an unreachable
        /// server throws a WebException to the caller.
        /// </summary>
        public static void Activate() {
            using (WebClient client = new WebClient()) {
                client.DownloadString(Settings.Default.website + "activate?email=" + HttpUtility.UrlEncode(LicenseForm.txtEmail.Text));
            }
        }
    }
}
