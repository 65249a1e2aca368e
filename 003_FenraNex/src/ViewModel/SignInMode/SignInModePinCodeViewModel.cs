/*
 * Backs the PIN entry for a Hendrix room device. Initialize stores the device, may ask it to
 * display a PIN, and shows an error if an earlier PIN is still stored on it. Typing a valid
 * four-digit value schedules Connect 200 ms later through a DispatcherTimer. Connect copies the
 * PIN onto the device and opens the pairing view, and ClearStatus empties both the error and the
 * PIN.
 */
using System;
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
    public class SignInModePinCodeViewModel : ViewModelBase
    {
        private HendrixInfo m_selectedDeviceInfo;
        private string m_pinCode;
        private string _errorMessage = "";
        /// <summary>
        /// Holds the single pending auto-connect timer, so that a newer complete PIN can cancel it.
        /// </summary>
        private DispatcherTimer m_connectTimer;

        public HendrixInfo SelectedDeviceInfo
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
                    Title = m_selectedDeviceInfo.Name;
                    OnPropertyChanged("SelectedDeviceInfo");
                }
            }
        }

        public string PinCode
        {
            get
            {
                return this.m_pinCode;
            }
            set
            {
                if (m_pinCode != value)
                {
                    m_pinCode = value;
                    // Only a four-character value is validated, and a null value throws here on
                    // Length. Shorter or longer input just clears the error.
                    if (m_pinCode.Length == 4)
                    {
                        int number = 0;
                        // Example: "1234" schedules a connect, while "12a4" shows the invalid-PIN
                        // message.
                        if (int.TryParse(m_pinCode, out number))
                        {
                            LogManager.DebugEx("SignInModePinCodeViewModel::PinCode Inputed, do connect after 200ms");

                            // Any pending connect is stopped, so two quick complete PINs produce
                            // only one Connect, using the latest value.
                            if (m_connectTimer != null)
                            {
                                m_connectTimer.Stop();
                            }
                            m_connectTimer = new DispatcherTimer(TimeSpan.FromSeconds(0.2), DispatcherPriority.Normal, (s, e) =>
                            {
                                ((DispatcherTimer)s).Stop();
                                // Re-checked at tick time against the current field. If the PIN
                                // was edited or cleared within the 200 ms, for instance by
                                // ClearStatus, no connect happens.
                                if (m_pinCode.Length == 4)
                                {
                                    Connect();
                                }
                            }, Application.Current.Dispatcher);

                            m_connectTimer.Start();
                        }
                        else
                        {
                            ErrorMessage = StringUtils.GetString("PPA_PPCIP_ERROR_INVALIDPINCODE");
                        }
                    }
                    else
                    {
                        ErrorMessage = "";
                    }
                }
            }
        }


        private string m_title;
        public string Title
        {
            get
            {
                // Returns empty before a device is chosen, so a binding can read it early.
                if (SelectedDeviceInfo == null)
                {
                    return string.Empty;
                }
                else
                {
                    return string.Format(StringUtils.GetString("PPA_INPUT_PIN"), SelectedDeviceInfo.Name);
                }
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

        public void Initialize(HendrixInfo targetDevice)
        {
            SelectedDeviceInfo = targetDevice;

            // The device is asked to display a PIN when the cloud pair status is UNKNOWN, or when
            // its reported data says the service is disabled. If Data is null, only the status
            // decides.
            if (CLOUD_PAIR_STATUS.UNKNOWN == ModuleContext.Instance.PholioManager.CurrentPairStatus || (targetDevice.Data != null && !targetDevice.Data.serviceEnabled))
            {
                ModuleContext.Instance.HendrixManager.TriggerPin(targetDevice.IpAddress);
            }

            // A PIN left on the device by Connect makes the prompt open with an error that
            // includes that code.
            if (!string.IsNullOrEmpty(targetDevice.PinCode))
            {
                ErrorMessage = string.Format(StringUtils.GetString("PPA_PIN_CODE_ERROR"), targetDevice.PinCode);
            }
        }

        public void Connect()
        {
            LogManager.DebugMethodEnter();
            // Copies the typed PIN onto the device before the pairing view is initialized with it;
            // Initialize reads it back on a later visit.
            SelectedDeviceInfo.PinCode = m_pinCode;
            ViewUtils.NavigateToTargetView(CentralViewType.SignInModePairingView);

            ViewUtils.InitializePairingView(SelectedDeviceInfo, ViewUtils.PairFrom);
            LogManager.DebugMethodExit();
        }

        public void ClearStatus()
        {
            ErrorMessage = string.Empty;

            // Going through the setter keeps a pending auto-connect from firing: the timer still
            // ticks but finds a length of zero.
            PinCode = string.Empty;
        }
    }

}
