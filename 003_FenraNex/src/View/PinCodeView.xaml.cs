/*
 * Collects a four-digit PIN in four one-character text boxes and passes the joined code to a
 * PinCodeViewModel that the control creates for itself as its DataContext. Text input and paste
 * are limited to digits. The TextChanged and PreviewKeyDown handlers move focus forward when a box
 * fills and back when one empties, and Pin4 filling sets ViewModel.PinCode. When the control's
 * visibility changes, the view model's events are registered or unregistered. When the input
 * grid's visibility changes, the boxes are cleared. Callers run Reinitialize or one of the
 * ReinitializeForEndSession overloads, which trigger a PIN on the target address and reset view
 * model state.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using RealPresenceContent.ViewModel;
using RealPresenceContent.Utilities;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Model;

namespace RealPresenceContent.View
{
    /// <summary>
    /// PinCodeView.xaml 的交互逻辑
    /// </summary>
    public partial class PinCodeView : UserControl
    {
        private bool _firstShow = false;

        /// <summary>
        /// Reads the view model back from DataContext, so it returns null if DataContext is ever
        /// replaced with another type, and every handler below dereferences it.
        /// </summary>
        public RealPresenceContent.ViewModel.PinCodeViewModel ViewModel
        {
            get
            {
                return DataContext as RealPresenceContent.ViewModel.PinCodeViewModel;
            }
        }

        public PinCodeView()
        {
            InitializeComponent();
            // DataContext is set before any handler is attached, so the first visibility or load
            // event already finds a view model.
            DoBinding();
            DoInit();
            RegisterEvents();
        }

        #region Do Binding
        private void DoBinding()
        {
            PinCodeViewModel vm = new PinCodeViewModel();
            DataContext = vm;
        }
        #endregion

        #region Do init
        private void DoInit()
        {
        }
        #endregion

        #region Register Events

        private void RegisterEvents()
        {
            IsVisibleChanged += PinCodeView_IsVisibleChanged;
            PincodeInputGrid.IsVisibleChanged += PincodeInputGrid_IsVisibleChanged;
            PincodeInputGrid.Loaded += PincodeInputGrid_Loaded;
            GotFocus += PinCodeView_GotFocus;
        }

        /// <summary>
        /// GotFocus is a bubbling routed event, so this also runs when a child box takes focus:
        /// clicking Pin3 while Pin1 is empty sends focus back to Pin1, and once all four boxes hold
        /// text, focus stays where it landed.
        /// </summary>
        void PinCodeView_GotFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(Pin1.Text))
            {
                Pin1.Focus();
            }
            else if (string.IsNullOrEmpty(Pin2.Text))
            {
                Pin2.Focus();
            }
            else if (string.IsNullOrEmpty(Pin3.Text))
            {
                Pin3.Focus();
            }
            else if (string.IsNullOrEmpty(Pin4.Text))
            {
                Pin4.Focus();
            }
        }

        void ClearPinCodeBoxs()
        {
            // Setting Text to an empty string on a box that holds text raises that box's
            // TextChanged.
            Pin4.Text = "";
            Pin3.Text = "";
            Pin2.Text = "";
            Pin1.Text = "";
        }

        void ShowDigitOnPinButton(Key key)
        {
        }
        #endregion

        void PinCodeView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // View model events are live only while the control is shown, and hiding the control
            // also clears its status, so each showing starts without the previous attempt's state.
            if ((bool)e.OldValue == false && (bool)e.NewValue == true)
            {
                ViewModel.RegisterEvents();
            }
            else if ((bool)e.OldValue == true && (bool)e.NewValue == false)
            {
                ViewModel.UnregisterEvents();
                ViewModel.ClearStatus();
            }
        }

        void PincodeInputGrid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // On showing, the grid starts empty with focus in Pin1; on hiding, it is cleared so
            // that typed digits do not survive to the next showing.
            if ((bool)e.OldValue == false && (bool)e.NewValue == true)
            {
                ClearPinCodeBoxs();
                MoveFocus(Pin1);
            }
            else if ((bool)e.OldValue == true && (bool)e.NewValue == false)
            {
                ClearPinCodeBoxs();
            }
        }

        // Hide TextBox input method
        void PincodeInputGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // With the input method disabled, keystrokes reach the boxes as plain characters that
            // the digit filter can check.
            System.Windows.Input.InputMethod.SetIsInputMethodEnabled(Pin1, false);
            System.Windows.Input.InputMethod.SetIsInputMethodEnabled(Pin2, false);
            System.Windows.Input.InputMethod.SetIsInputMethodEnabled(Pin3, false);
            System.Windows.Input.InputMethod.SetIsInputMethodEnabled(Pin4, false);

            // The tip appears when the setting is missing or empty, or parses as true. Other text
            // makes bool.Parse throw FormatException, which this handler does not catch.
            string show_firstusing_tip_security_code = ConfigManager.Instance.GetConfig(ConfigType.PPA_SHOW_FIRSTUSING_TIP_SECURITYCODE);
            if (string.IsNullOrEmpty(show_firstusing_tip_security_code))
            {
                firstUsingTip.Visibility = Visibility.Visible;
            }
            else
            {
                if (bool.Parse(show_firstusing_tip_security_code))
                {
                    firstUsingTip.Visibility = Visibility.Visible;
                }
            }

        }

        // A small trick for setting focus continually.
        // We need to wait when view finish loading to setting logic focus element.
        private void MoveFocus(TextBox pinCodeBox)
        {
            // Posting at Input priority defers the focus change until work already queued at
            // higher priority has run. Both logical focus and keyboard focus are set.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(delegate()
                {
                    pinCodeBox.Focus();
                    Keyboard.Focus(pinCodeBox);
                    return;
                }
            ));
        }

        // Public method to invoke from other view model
        public void Reinitialize(DeviceInfo selectedInfo, bool isPairFromManualInput)
        {
            // Triggers the PIN on the selected device's address before the view model records the
            // device and how pairing began.
            ModuleContext.Instance.HendrixManager.TriggerPin(selectedInfo.IpAddress);
            ViewModel.SelectedDeviceInfo = selectedInfo;
            ViewModel.IsPairFromManualInput = isPairFromManualInput;

            // EndCall false marks a pairing attempt, and the old error message is cleared so that
            // it does not show in the new attempt.
            ViewModel.EndCall = false;
            ViewModel.ErrorMessage = string.Empty;

            tip_pin.Text = StringUtils.GetString("PPA_FIRSTUSING_TIP_PINCODE_MSG");
        }

        public void ReinitializeForEndSession(DeviceInfo endSessionDevice)
        {
            // Marks this PIN entry as ending a session and records the IP that the session runs
            // on. The tip names the device's room.
            ViewModel.EndCall = true;
            ViewModel.EndSessionIP = endSessionDevice.IpAddress;
            ViewModel.ErrorMessage = string.Empty;

            ModuleContext.Instance.HendrixManager.TriggerPin(endSessionDevice.IpAddress);
            tip_pin.Text = string.Format(StringUtils.GetString("PPA_ENDSESSION_PINCODE_TIP"), endSessionDevice.RoomName);
        }

        public void ReinitializeForEndSession(RealPresenceContent.Model.Hendrix.HendrixInfo endSessionDevice)
        {
            // Same steps as the DeviceInfo overload, except that the tip is filled with the
            // HendrixInfo Name.
            ViewModel.EndCall = true;
            ViewModel.EndSessionIP = endSessionDevice.IpAddress;
            ViewModel.ErrorMessage = string.Empty;

            ModuleContext.Instance.HendrixManager.TriggerPin(endSessionDevice.IpAddress);
            tip_pin.Text = string.Format(StringUtils.GetString("PPA_ENDSESSION_PINCODE_TIP"), endSessionDevice.Name);
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            // A pairing still in progress is cancelled before navigating away. The view then
            // returns to manual input if pairing started there, and otherwise resets to the device
            // list.
            if (ViewModel.IsPairing)
            {
                ViewModel.CancelPair();
            }

            if (ViewModel.IsPairFromManualInput)
            {
                ViewUtils.MoveBackView();
                ViewUtils.InitializePpcipView(true, null);
            }
            else
            {
                ViewUtils.ResetView(CentralViewType.DeviceListView);
            }
        }

        // Code to validate that input String is a valid number.
        private static bool IsTextAllowed(string text)
        {
            // The pattern needs one or more ASCII digits and nothing else, so "7" passes, while
            // "", "7a" and "٣" fail.
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("^[0-9]+$");
            return re.IsMatch(text);
        }

        private void Pin_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled drops the input before it reaches the box, so a typed "a"
            // never appears.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private void Pin1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Pin1 has no else branch because no earlier box exists to fall back to.
            if (Pin1.Text.Length == 1)
            {
                Pin2.Focus();
            }
        }

        private void Pin2_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A length other than 1 (the box emptied) sends focus back to Pin1.
            if (Pin2.Text.Length == 1)
            {
                Pin3.Focus();
            }
            else
            {
                Pin1.Focus();
            }
        }

        private void Pin3_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Pin3.Text.Length == 1)
            {
                Pin4.Focus();
            }
            else
            {
                Pin2.Focus();
            }
        }

        private void Pin4_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Pin4.Text.Length == 1)
            {
                // The code is built only when the last box gets a character. For example, typing
                // 1, 2, 3, 4 gives PinCode "1234". Emptying Pin4 moves focus back to Pin3 without
                // changing PinCode.
                ViewModel.PinCode = Pin1.Text + Pin2.Text + Pin3.Text + Pin4.Text;
            }
            else
            {
                Pin3.Focus();
            }
        }

        private void Pin2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Backspace or Delete in an empty box is consumed here: it clears the previous box and
            // moves focus there. For example, with Pin3 empty, Backspace clears Pin2 and focuses
            // it.
            if (Pin2.Text.Length == 0)
            {
                if (e.Key == Key.Back || e.Key == Key.Delete)
                {
                    e.Handled = true;
                    Pin1.Text = "";
                    Pin1.Focus();
                }
            }
        }

        private void Pin3_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Pin3.Text.Length == 0)
            {
                if (e.Key == Key.Back || e.Key == Key.Delete)
                {
                    e.Handled = true;
                    Pin2.Text = "";
                    Pin2.Focus();
                }
            }
        }

        private void Pin4_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Pin4.Text.Length == 0)
            {
                if (e.Key == Key.Back || e.Key == Key.Delete)
                {
                    e.Handled = true;
                    Pin3.Text = "";
                    Pin3.Focus();
                }
            }
        }

        private void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // A paste goes through only if it carries string data made entirely of digits. "12a"
            // is cancelled, and so is any non-text data.
            if (e.DataObject.GetDataPresent(typeof(string)))
            {
                string text = (string)e.DataObject.GetData(typeof(string));
                if (!IsTextAllowed(text))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        // First Using Tip

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            firstUsingTip.Visibility = Visibility.Hidden;
            // The setting stores the opposite of the checkbox. Checked stores "False", so the tip
            // stays hidden next time. Unchecked stores "True". A null IsChecked stores an empty
            // string, which also shows the tip again.
            ConfigManager.Instance.SetConfig(ConfigType.PPA_SHOW_FIRSTUSING_TIP_SECURITYCODE, (!(cbDontShowAgain.IsChecked)).ToString());

            // focus on pin code box
            Pin1.Focus();
        }

        private void tipBubblePopup_Opened(object sender, EventArgs e)
        {
            // The popup is placed 20 units to the right in right-handed mode and 195 units to the
            // left otherwise.
            if (ViewUtils.IsRightHanded)
            {
                tipBubblePopup.HorizontalOffset = 20;
            }
            else
            {
                tipBubblePopup.HorizontalOffset = -195;
            }
        }


    }
}
