/*
 * Shows a fixed error notification when the installed Internet Explorer is older than version 11,
 * checked once when the view model is created.
 */
using RealPresenceContent.Utilities;
using RealPresenceContent.Model.Orion;

namespace RealPresenceContent.ViewModel.Orion
{
    internal partial class SignInWebViewModel : ViewModelBase
    {

        /// <summary>
        /// Starts as an empty string rather than null, so a bound control shows no text until a
        /// message is set.
        /// </summary>
        private string m_errorMessageInStaticNotification = "";
        public string ErrorMessageInStaticNotification
        {
            get { return m_errorMessageInStaticNotification; }
            set
            {
                if (m_errorMessageInStaticNotification != value)
                {
                    m_errorMessageInStaticNotification = value;
                    OnPropertyChanged("ErrorMessageInStaticNotification");
                }
            }
        }

        private bool m_showStaticErrorNotification;
        public bool ShowStaticErrorNotification
        {
            get { return m_showStaticErrorNotification; }
            set
            {
                // Unlike the message setter, this one raises the change notification even when the
                // value is unchanged.
                m_showStaticErrorNotification = value;
                OnPropertyChanged("ShowStaticErrorNotification");
            }
        }

        public SignInWebViewModel()
        {
            LogManager.Debug("[Orion] Current IE version: {0}", IEHelper.GetIEMajorVersion());
            // Set in the constructor, before any view binds, so the notification is already
            // visible when the view first appears.
            if (IEHelper.GetIEMajorVersion() < 11)
            {
                ShowStaticErrorNotification = true;
                ErrorMessageInStaticNotification = StringUtils.GetString("PPA_ORION_IE_VERSION_IS_TOO_LOW");
            }
        }
    }
}
