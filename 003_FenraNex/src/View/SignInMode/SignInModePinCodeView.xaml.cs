/*
 * A four-box numeric PIN entry page for a selected device. Each box accepts digits only. Typing a
 * digit advances focus, while emptying a box, or pressing Backspace or Delete in an empty box,
 * steps back. Filling the fourth box hands the combined digits to the view model as PinCode.
 * TextChanged handlers are attached only while the view is visible; on hide they are detached and
 * the view model's status is cleared.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using RealPresenceContent.Model;
using RealPresenceContent.Utilities;
using System.Windows;
using RealPresenceContent.ViewModel.SignInMode;
using System.Windows.Threading;
using System;
using System.Text.RegularExpressions;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Model.Hendrix;

namespace RealPresenceContent.View.SignInMode
{
    /// <summary>
    /// Interaction logic for SignInModePinCodeView.xaml
    /// </summary>
    public partial class SignInModePinCodeView : UserControl
    {
        public SignInModePinCodeView()
        {
            InitializeComponent();

            DoBinding();
            DoInit();
            RegisterEvents();
        }

        /// <summary>
        /// Null if DataContext holds anything other than the view model set in DoBinding.
        /// </summary>
        public SignInModePinCodeViewModel ViewModel
        {
            get { return DataContext as SignInModePinCodeViewModel; }
        }

        private void DoBinding()
        {
            SignInModePinCodeViewModel vm = new SignInModePinCodeViewModel();
            DataContext = vm;
        }

        private void DoInit()
        {
        }

        private void RegisterEvents()
        {
            IsVisibleChanged += SignInModePinCodeView_IsVisibleChanged;
            Loaded += SignInModePinCodeView_Loaded;
            GotFocus += SignInModePinCodeView_GotFocus;
        }

        /// <summary>
        /// GotFocus bubbles up from the pin boxes too, so focusing any box while an earlier one is
        /// empty sends focus to the first empty box; with all four boxes filled nothing changes.
        /// </summary>
        private void SignInModePinCodeView_GotFocus(object sender, RoutedEventArgs e)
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

        private void SignInModePinCodeView_Loaded(object sender, RoutedEventArgs e)
        {
            InputMethod.SetIsInputMethodEnabled(Pin1, false);
            InputMethod.SetIsInputMethodEnabled(Pin2, false);
            InputMethod.SetIsInputMethodEnabled(Pin3, false);
            InputMethod.SetIsInputMethodEnabled(Pin4, false);
            // An unset value counts as true, so the tip appears until the setting is stored as
            // false.
            var tips = ConfigManager.Instance.GetConfig(ConfigType.PPA_SHOW_FIRSTUSING_TIP_SECURITYCODE);
            if ( string.IsNullOrEmpty(tips) || bool.Parse(tips))
            {
                firstUsingTip.Visibility = Visibility.Visible;
            }
        }
        private void ClearPinCodeBoxs()
        {
            // While the TextChanged handlers are attached, clearing a non-empty Pin4, Pin3 and
            // Pin2 each steps focus back one box, so clearing in this order leaves focus on Pin1.
            Pin4.Text = "";
            Pin3.Text = "";
            Pin2.Text = "";
            Pin1.Text = "";
        }
        private void ShowDigitOnPinButton(Key key)
        {
        }
        private void SignInModePinCodeView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.OldValue && (bool)e.NewValue)
            {
                // These subscriptions are paired with the unsubscribes on hide, so each show adds
                // one handler per box.
                Pin1.TextChanged += Pin1_TextChanged;
                Pin2.TextChanged += Pin2_TextChanged;
                Pin3.TextChanged += Pin3_TextChanged;
                Pin4.TextChanged += Pin4_TextChanged;
                // An empty PinCode starts at the first box; a PIN the view model already holds
                // puts focus on the last box.
                if (string.IsNullOrEmpty(ViewModel.PinCode))
                {
                    MoveFocus(Pin1);
                }
                else
                {
                    MoveFocus(Pin4);
                }
            }
            else if ((bool)e.OldValue && !(bool)e.NewValue)
            {
                Pin1.TextChanged -= Pin1_TextChanged;
                Pin2.TextChanged -= Pin2_TextChanged;
                Pin3.TextChanged -= Pin3_TextChanged;
                Pin4.TextChanged -= Pin4_TextChanged;
                ViewModel.ClearStatus();
            }
        }

        private void MoveFocus(TextBox pinCodeBox)
        {
            // Deferred at Input priority so focus is applied after the visibility change
            // completes; both logical and keyboard focus are set.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(delegate () {
                pinCodeBox.Focus();
                Keyboard.Focus(pinCodeBox);
            }));     
            
        }
        /// <summary>
        /// The boxes are cleared before the view model takes the new device, so no digits carry
        /// over.
        /// </summary>
        public void Reinitialize(HendrixInfo selectedInfo)
        {
            ClearPinCodeBoxs();
            ViewModel.Initialize(selectedInfo);
        }
        #region cancel
        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            // Recent or automatic pairing goes back to the device list; any other pairing goes
            // back to manual input.
            if (ViewUtils.PairFrom == PairFrom.RECENT || ViewUtils.PairFrom == PairFrom.AUTO)
            {
                ViewUtils.ResetView(CentralViewType.DeviceListView);
            }
            else
            {
                ViewUtils.NavigateToTargetView(CentralViewType.SignInModeManualInputView);
            }
        }
        #endregion


        private static bool IsTextAllowed(string text)
        {
            // Requires at least one character, all of them ASCII digits: "7" passes, while "" and
            // "7a" fail.
            Regex regex = new Regex("^[0-9]+$");
            return regex.IsMatch(text);
        }

        private void Pin_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled drops a non-digit character before it reaches the box.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private void Pin1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // There is no else branch here because Pin1 is the first box and emptying it has
            // nowhere to step back to.
            if (Pin1.Text.Length == 1)
            {
                Pin2.Focus();
            }
        }

        private void Pin2_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Pin2.Text.Length == 1)
            {
                Pin3.Focus();
            }
            else
            {
                // Otherwise, such as when the box is emptied, focus goes back to Pin1.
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
                LogManager.Debug("SignInModePinCodeView::Set PinCode to viewmodel");
                // Digits "1", "2", "3" and "4" give PinCode "1234"; the view model is told only
                // once the last box holds one character.
                ViewModel.PinCode = Pin1.Text + Pin2.Text + Pin3.Text + Pin4.Text;
            }
            else
            {
                Pin3.Focus();
            }
        }

        private void Pin2_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Pin2.Text.Length == 0)//current box is empty, move to previous box then delete content on previous box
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

            // Same step-back as in Pin2: clearing Pin2 first fires its TextChanged, which focuses
            // Pin1, and then the following line brings focus back to Pin2.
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
            // A pasted string must be all digits or the paste is cancelled; non-text data is
            // always cancelled.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                var text = (String)e.DataObject.GetData(typeof(String));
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

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            firstUsingTip.Visibility = Visibility.Collapsed;
            // Stores the negation of the checkbox: checked saves "False", which hides the tip next
            // time, and unchecked saves "True"; an indeterminate box stores an empty string, which
            // also shows the tip.
            ConfigManager.Instance.SetConfig(ConfigType.PPA_SHOW_FIRSTUSING_TIP_SECURITYCODE, (!cbDontShowAgain.IsChecked).ToString());
            Pin1.Focus();
        }


        private void tipBubblePopup_Opened(object sender, EventArgs e)
        {
            // The tip bubble's horizontal offset depends on the handedness setting.
            if (ViewUtils.IsRightHanded)
            {
                tipBubblePopup.HorizontalOffset = 20;
            }
            else
            {
                tipBubblePopup.HorizontalOffset = -165;
            }
        }
    }
}
