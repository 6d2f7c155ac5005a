namespace PrivacyHide {
    /// <summary>
    /// Strings that one running copy sends another through WM_COPYDATA.
    /// </summary>
    public class AppCommunicationMsgs {
        public string activateMessage = "PrivacyHide.Activate";
    }
}
