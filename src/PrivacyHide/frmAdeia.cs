/*
 * A borderless license dialog that asks for an email in a group box. OK hands the form to
 * SessionState, activates it and closes the dialog with OK. Cancel only closes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AppBootstrap;
namespace PrivacyHide {
    public class frmAdeia : CustomForm {
        private Label lblEmail;
        private Button btnOk;
        private Label lblInfo;
        public TextBox txtEmail;
        private Button btnCancel;
        private GroupBox grpLicense;
        private IContainer components = null;
        public frmAdeia() {
            InitializeComponent();
        }
        private void btnOk_Click(object sender, EventArgs e) {
            // Removes exactly one character from each end. For example, a 7-character entry
            // becomes its middle 5 characters, starting at index 1.
            if (txtEmail.Text.Length >= 2 && txtEmail.Text.StartsWith(AppBootstrap.StringDecoder.Get(1255)) && txtEmail.Text.EndsWith(AppBootstrap.StringDecoder.Get(1255))) {
                txtEmail.Text = txtEmail.Text.Substring(1, txtEmail.Text.Length - 2);
            }
            // The form is stored before Activate runs, so the session state already refers to it,
            // including the public txtEmail.
            AppBootstrap.SessionState.LicenseForm = this;
            AppBootstrap.SessionState.Activate();
            // Setting DialogResult closes a form that was shown modally.
            DialogResult = DialogResult.OK;
        }
        private void btnCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
        }
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Layout stays suspended while the child controls are added, and it resumes only once the
        /// group box and the form are complete.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAdeia));
            lblEmail = new Label();
            txtEmail = new TextBox();
            btnOk = new Button();
            lblInfo = new Label();
            btnCancel = new Button();
            grpLicense = new GroupBox();
            grpLicense.SuspendLayout();
            SuspendLayout();

            resources.ApplyResources(lblEmail, AppBootstrap.StringDecoder.Get(1258));
            lblEmail.BackColor = System.Drawing.Color.Transparent;
            lblEmail.Name = AppBootstrap.StringDecoder.Get(1258);

            resources.ApplyResources(txtEmail, AppBootstrap.StringDecoder.Get(1271));
            txtEmail.Name = AppBootstrap.StringDecoder.Get(1271);

            resources.ApplyResources(btnOk, AppBootstrap.StringDecoder.Get(1288));
            btnOk.Name = AppBootstrap.StringDecoder.Get(1288);
            btnOk.Click += btnOk_Click;

            resources.ApplyResources(lblInfo, AppBootstrap.StringDecoder.Get(1299));
            lblInfo.BackColor = System.Drawing.Color.Transparent;
            lblInfo.Name = AppBootstrap.StringDecoder.Get(1299);

            resources.ApplyResources(btnCancel, AppBootstrap.StringDecoder.Get(1312));
            btnCancel.Name = AppBootstrap.StringDecoder.Get(1312);
            btnCancel.Click += btnCancel_Click;

            grpLicense.BackColor = System.Drawing.Color.Transparent;
            grpLicense.Controls.Add(btnCancel);
            grpLicense.Controls.Add(lblInfo);
            grpLicense.Controls.Add(btnOk);
            grpLicense.Controls.Add(txtEmail);
            grpLicense.Controls.Add(lblEmail);
            resources.ApplyResources(grpLicense, AppBootstrap.StringDecoder.Get(1327));
            grpLicense.Name = AppBootstrap.StringDecoder.Get(1327);
            grpLicense.TabStop = false;

            resources.ApplyResources(this, AppBootstrap.StringDecoder.Get(1227));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grpLicense);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = AppBootstrap.StringDecoder.Get(1346);
            grpLicense.ResumeLayout(false);
            grpLicense.PerformLayout();
            ResumeLayout(false);
        }
    }
}
