using System.Windows.Forms;
namespace PrivacyHide {
    /// <summary>
    /// Base form of the borderless dialogs.
    /// </summary>
    public class CustomForm : Form {
    }
}
