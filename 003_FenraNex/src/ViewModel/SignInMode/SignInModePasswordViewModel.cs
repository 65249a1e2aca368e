/*
 * Backs the password prompt for a legacy room device. Initialize stores the device and sets the
 * tooltip and any retry error. Connect writes the entered password onto that device and hands it
 * to the pairing view. The title shown always comes from the device name, and setting
 * SelectedDeviceInfo only serves to raise Title's change notification.
 */
using System.Text;
using System.Windows;
using System.Windows.Threading;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.View;
using RealPresenceContent.Utilities;
using System.Data;
using System.Xml.Serialization;
using System.Windows.Controls;
using RealPresenceContent.Model.SmartPairing;

namespace RealPresenceContent.ViewModel.SignInMode
{
    public class SignInModePasswordViewModel : ViewModelBase
    {
        private string _errorMessage = "";
        /// <summary>
        /// Raises a change on every set, even when the text is unchanged.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        private LegacyDeviceInfo m_selectedDeviceInfo;

        public LegacyDeviceInfo SelectedDeviceInfo
        {
            get
            {
                return this.m_selectedDeviceInfo;
            }
            set
            {
                if (m_selectedDeviceInfo != value)
                {
                    m_selectedDeviceInfo = value;
                    // Assigning Title stores the name and raises its change. The getter formats
                    // from SelectedDeviceInfo instead, so it is the raise that refreshes the
                    // heading. A null device throws here.
                    Title = m_selectedDeviceInfo.Name;
                    OnPropertyChanged("SelectedDeviceInfo");
                }
            }
        }

        private string m_title;
        public string Title
        {
            get
            {
                // Requires a device to be selected, because it reads SelectedDeviceInfo.Name.
                return  string.Format(StringUtils.GetString("PPA_INPUT_PIN"), SelectedDeviceInfo.Name);
            }
            set
            {
                if (m_title != value)
                {
                    m_title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        private string m_tooltip;
        public string Tooltip
        {
            get
            {
                return m_tooltip;
            }
            set
            {
                m_tooltip = value;
                OnPropertyChanged("Tooltip");
            }
        }

        public void Initialize(LegacyDeviceInfo targetDevice)
        {
            SelectedDeviceInfo = targetDevice;
            Tooltip = string.Format(StringUtils.GetString("PPA_INPUT_PASSWORD"),targetDevice.Name);
            // A password already stored on the device, as Connect leaves it, makes the prompt open
            // with the invalid-password message.
            if (!string.IsNullOrEmpty(targetDevice.Password))
            {
                ErrorMessage = StringUtils.GetString("PPA_PPCIP_INVALID_PASSWORD");
            }
        }

        public void ClearStatus()
        {
            ErrorMessage = "";
        }

        public void Connect(string password)
        {
            // The pairing view is shown first and then initialized with the device carrying the
            // new password, with PairFrom passed through unchanged.
            ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairingView);

            SelectedDeviceInfo.Password = password;

            ViewUtils.InitializePairingView(SelectedDeviceInfo, ViewUtils.PairFrom);

        }

    }

}
