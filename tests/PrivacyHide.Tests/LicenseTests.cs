/*
 * Runs the Python licence-server stub on a free local port, points the website setting at it and
 * clicks OK in the licence dialog with an address wrapped in marker strings. The test requires a
 * refusal to surface as a WebException carrying 403, the dialog to stay open, and the stub to have
 * received the bare address.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using AppBootstrap;
using PrivacyHide.Properties;
using Xunit;

namespace PrivacyHide.Tests {
    public class LicenseTests {
        private static string StubPath() {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "licence_server.py"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs", "licence_server.py");
        }

        private static int FreePort() {
            // Port 0 makes the system pick an unused port, which is read back and released for the
            // stub to bind.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void OkSendsTheAddressWithoutMarkersAndARefusalLeavesTheDialogOpen() {
            int port = FreePort();
            ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + StubPath() + "\" " + port);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            string website = Settings.Default.website;
            using (Process server = Process.Start(info))
            using (frmAdeia form = new frmAdeia()) {
                try {
                    // Polls until the stub accepts connections: 100 failed tries with 100 ms
                    // pauses, about 10 seconds, before the 101st failure is rethrown.
                    for (int i = 0; ; i++) {
                        try {
                            new TcpClient("127.0.0.1", port).Close();
                            break;
                        } catch (SocketException) {
                            if (i == 100) throw;
                            System.Threading.Thread.Sleep(100);
                        }
                    }
                    Settings.Default["website"] = "http://127.0.0.1:" + port + "/";
                    string marker = StringDecoder.Get(1255);
                    form.txtEmail.Text = marker + "buyer@example.com" + marker;
                    form.Show();
                    Button ok = (Button)typeof(frmAdeia).GetField("btnOk", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    WebException refusal = Assert.Throws<WebException>(() => ok.PerformClick());
                    Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)refusal.Response).StatusCode);
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    // The stub's first output line is taken as the address it received.
                    Assert.Equal("buyer@example.com", server.StandardOutput.ReadLine());
                } finally {
                    // Restores the setting so later tests use the configured website.
                    Settings.Default["website"] = website;
                    server.Kill();
                }
            }
        }
    }
}
