/*
 * Hosts the main window, which opens the licence dialog from a button and answers the activate
 * message of a second running copy by restoring and focusing itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace PrivacyHide {
    /// <summary>
    /// The main window.
    /// </summary>
    public class frmMain : Form {
        public static frmMain Instance;
        private Button btnLicense;
        public frmMain() {
            // Instance refers to the most recently constructed window.
            Instance = this;
            btnLicense = new Button();
            btnLicense.Text = "License...";
            btnLicense.AutoSize = true;
            btnLicense.Location = new Point(12, 12);
            btnLicense.Click += btnLicense_Click;
            Controls.Add(btnLicense);
            Text = AppState.AppRegName;
        }
        private void btnLicense_Click(object sender, EventArgs e) {
            // A form shown with ShowDialog is not disposed when it closes, so the using block
            // disposes it.
            using (frmAdeia f = new frmAdeia()) {
                f.ShowDialog(this);
            }
        }
        /// <summary>
        /// A second copy sends activateMessage through WM_COPYDATA: the window is restored and
        /// activated.
        /// </summary>
        protected override void WndProc(ref Message m) {
            if (m.Msg == MessageHelper2.WM_COPYDATA) {
                MessageHelper2.COPYDATASTRUCT cds = (MessageHelper2.COPYDATASTRUCT)m.GetLParam(typeof(MessageHelper2.COPYDATASTRUCT));
                if (cds.lpData == new AppCommunicationMsgs().activateMessage) {
                    if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
                    Activate();
                }
            }
            // Every message, WM_COPYDATA included, still goes to the base handler.
            base.WndProc(ref m);
        }
    }
}
