/*
 * Builds the language picker from a static table that SetLanguages fills: each entry pairs a
 * language code with a flag bitmap, and the constructor turns each entry into a list item whose
 * image index, text and Tag come from it. SetLanguages must run before a dialog is built, or the
 * list is empty. Clicking OK copies the selected item's code into the static SelectedLanguageCode,
 * which also preselects that code the next time a dialog opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AppBootstrap;
namespace PrivacyHide {
    /// <summary>
    /// The language picker: one entry per flag of FlagImages, shown with its flag and native name.
    /// </summary>
    public class frmLanguage : Form {
        /// <summary>
        /// Shared by every dialog; the order of entries sets both the list order and each flag's
        /// position in the image list.
        /// </summary>
        private static readonly List<KeyValuePair<string, Bitmap>> languages = new List<KeyValuePair<string, Bitmap>>();
        /// <summary>
        /// The code chosen in the dialog: "English" or a culture name.
        /// </summary>
        public static string SelectedLanguageCode = "English";
        private ListView lvLanguages;
        private ImageList imlFlags;
        private Button btnOk;
        public static void SetLanguages() {
            // Clearing first lets SetLanguages run more than once without duplicate entries.
            languages.Clear();
            AddLanguage("be-BY", FlagImages.flag_belarus);
            AddLanguage("zh-CN", FlagImages.flag_china);
            AddLanguage("hr-HR", FlagImages.flag_croatia);
            AddLanguage("cs-CZ", FlagImages.flag_czech_republic);
            AddLanguage("da-DK", FlagImages.flag_denmark);
            AddLanguage("et-EE", FlagImages.flag_estonia);
            AddLanguage("fi-FI", FlagImages.flag_finland);
            AddLanguage("fr-FR", FlagImages.flag_france);
            AddLanguage("ka-GE", FlagImages.flag_georgia);
            AddLanguage("de-DE", FlagImages.flag_germany);
            // The one code that is not a culture name; the constructor shows it as is instead of
            // looking up a native name.
            AddLanguage("English", FlagImages.flag_great_britain);
            AddLanguage("el-GR", FlagImages.flag_greece);
            AddLanguage("hu-HU", FlagImages.flag_hungary);
            AddLanguage("is-IS", FlagImages.flag_iceland);
            AddLanguage("hi-IN", FlagImages.flag_india);
            AddLanguage("id-ID", FlagImages.flag_indonesia);
            AddLanguage("fa-IR", FlagImages.flag_iran);
            AddLanguage("he-IL", FlagImages.flag_israel);
            AddLanguage("it-IT", FlagImages.flag_italy);
            AddLanguage("ja-JP", FlagImages.flag_japan);
            AddLanguage("lv-LV", FlagImages.flag_latvia);
            AddLanguage("lt-LT", FlagImages.flag_lithuania);
            AddLanguage("nl-NL", FlagImages.flag_netherlands);
            AddLanguage("nb-NO", FlagImages.flag_norway);
            AddLanguage("pl-PL", FlagImages.flag_poland);
            AddLanguage("pt-PT", FlagImages.flag_portugal);
            AddLanguage("ro-RO", FlagImages.flag_romania);
            AddLanguage("ru-RU", FlagImages.flag_russia);
            AddLanguage("ar-SA", FlagImages.flag_saudi_arabia);
            AddLanguage("sk-SK", FlagImages.flag_slovakia);
            AddLanguage("sl-SI", FlagImages.flag_slovenia);
            AddLanguage("ko-KR", FlagImages.flag_south_korea);
            AddLanguage("es-ES", FlagImages.flag_spain);
            AddLanguage("sv-SE", FlagImages.flag_sweden);
            AddLanguage("th-TH", FlagImages.flag_thailand);
            AddLanguage("tr-TR", FlagImages.flag_turkey);
            AddLanguage("uk-UA", FlagImages.flag_ukraine);
            AddLanguage("vi-VN", FlagImages.flag_vietnam);
        }
        private static void AddLanguage(string code, Bitmap flag) {
            languages.Add(new KeyValuePair<string, Bitmap>(code, flag));
        }
        public frmLanguage() {
            imlFlags = new ImageList();
            lvLanguages = new ListView();
            lvLanguages.View = View.List;
            lvLanguages.SmallImageList = imlFlags;
            lvLanguages.MultiSelect = false;
            // Keeps the preselected item highlighted while the list does not have focus.
            lvLanguages.HideSelection = false;
            lvLanguages.Dock = DockStyle.Fill;
            foreach (KeyValuePair<string, Bitmap> language in languages) {
                imlFlags.Images.Add(language.Value);
                string name = language.Key == "English" ? language.Key : new CultureInfo(language.Key).NativeName;
                // The flag was just added, so Count - 1 is its index: the third entry gets image
                // 2.
                ListViewItem item = new ListViewItem(name, imlFlags.Images.Count - 1);
                item.Tag = language.Key;
                // Preselects the item whose code matches the last choice, which is English until
                // OK is clicked on another item.
                item.Selected = language.Key == SelectedLanguageCode;
                lvLanguages.Items.Add(item);
            }
            btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.Dock = DockStyle.Bottom;
            btnOk.Click += btnOk_Click;
            // Docking runs in reverse order of the Controls collection, so the button added last
            // takes the bottom strip first and the list fills the rest.
            Controls.Add(lvLanguages);
            Controls.Add(btnOk);
            // Pressing Enter clicks OK.
            AcceptButton = btnOk;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(480, 320);
            Text = AppState.AppRegName;
        }
        private void btnOk_Click(object sender, EventArgs e) {
            // With nothing selected the previous code stays; setting DialogResult closes a dialog
            // shown modally.
            if (lvLanguages.SelectedItems.Count > 0) SelectedLanguageCode = (string)lvLanguages.SelectedItems[0].Tag;
            DialogResult = DialogResult.OK;
        }
    }
}
