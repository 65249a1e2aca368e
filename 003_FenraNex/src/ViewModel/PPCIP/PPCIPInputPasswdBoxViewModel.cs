using RealPresenceContent.Utilities;
using System;
using System.Windows;
using System.Windows.Threading;
using RealPresenceContent.Model.SmartPairing;

namespace RealPresenceContent.ViewModel.PPCIP
{
    /// <summary>
    /// PPCIPPasswdInputEventArgs is the eventArgs to transit PP-CIP password input value
    /// </summary>
    public class PPCIPPasswdInputEventArgs : EventArgs
    {
        /// <summary>
        /// Value indicates that whether the user submits or cancels the password input.
        /// </summary>
        public bool IsSubmit { get; set; }

        /// <summary>
        /// Value indicates the user's password input.
        /// </summary>
        public String Password { get; set; }
    }

    /// <summary>
    /// PPCIPInputPasswdBoxViewModel is view model used to handle password input panel
    /// </summary>
    public class PPCIPInputPasswdBoxViewModel : ViewModelBase
    {
        #region Properties
        /// <summary>
        /// UI element which will be shown irrespective of whether the PasswordView window is shown or not
        /// </summary>
        private UIElement _element;

        /// <summary>
        /// Event notify the password input status changed.
        /// </summary>
        public event EventHandler<PPCIPPasswdInputEventArgs> PPCIPPasswdInputChanged;

        #endregion

        #region Commands/Methods

        /// <summary>
        /// PairInputBoxViewModel Constructor
        /// </summary>
        /// <param name="element">UI element which we need the frame for IP or password input box</param>
        public PPCIPInputPasswdBoxViewModel(UIElement element)
        {
            _element = element;
        }
        
        /// <summary>
        /// Cancel input.
        /// </summary>
        public void CancelInput()
        {
            // With no subscribers, raising the event would throw a NullReferenceException, so the
            // cancel is dropped without notice.
            if (PPCIPPasswdInputChanged != null)
            {
                PPCIPPasswdInputEventArgs eventArgs = new PPCIPPasswdInputEventArgs();
                eventArgs.IsSubmit = false;
                // Cancel sends an empty string rather than null, so handlers can read Password
                // without a null check when IsSubmit is false.
                eventArgs.Password = "";
                PPCIPPasswdInputChanged(this, eventArgs);
            }
        }

        /// <summary>
        /// Submit input with user's password intput
        /// </summary>
        /// <param name="password">User's password input</param>
        public void SubmitInputWithPassword(String password)
        {
            // As with cancel, nothing happens when nobody is subscribed. The password is passed
            // through unchanged, so it may be null or empty here.
            if (PPCIPPasswdInputChanged != null)
            {
                PPCIPPasswdInputEventArgs eventArgs = new PPCIPPasswdInputEventArgs();
                eventArgs.IsSubmit = true;
                eventArgs.Password = password;
                // Handlers run synchronously on the calling thread, before this method returns.
                PPCIPPasswdInputChanged(this, eventArgs);
            }
        }

        #endregion
    }
}
