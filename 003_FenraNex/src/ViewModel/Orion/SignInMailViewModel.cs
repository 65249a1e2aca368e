/*
 * Drives the email step of cloud sign-in. login passes the address to the shared engine's
 * StoreTidByMail on a background task and, if that returns no error and a login address can be
 * built, moves to the web sign-in view. The final outcome arrives later through the engine's
 * LoginSuccess and LoginFail events, which the constructor subscribes to. On success the handler
 * records timing and usage data and may start an update check; on failure it shows the engine's
 * error and returns to this view. The start time that login stores is the one the success handler
 * reads to compute the sign-in duration.
 */
using RealPresenceContent.ServiceEngine;
using System;
using RealPresenceContent.Utilities;
using System.Configuration;
using RealPresenceContent.Model.DataCollection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using RealPresenceContent.Model.Configuration;

namespace RealPresenceContent.ViewModel.Orion
{
    internal class SignInMailViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the last error text; null means the previous step succeeded, which login relies on
        /// when it tests the value it has just assigned.
        /// </summary>
        private string m_errorMessage;
        public string ErrorMessage
        {
            get { return m_errorMessage; }
            set
            {
                if (m_errorMessage != value)
                {
                    m_errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }

        /// <summary>
        /// True while the background lookup in login runs, so the view can show progress.
        /// </summary>
        private bool m_isquerying;
        public bool IsQuerying
        {
            get { return m_isquerying; }
            set
            {
                if (m_isquerying != value)
                {
                    m_isquerying = value;
                    OnPropertyChanged("IsQuerying");
                }
            }
        }

        /// <summary>
        /// Recreated on every login call; its token is only handed to the task scheduler, so
        /// cancelling it prevents the task from running only if the task has not started yet.
        /// </summary>
        CancellationTokenSource m_cancelTokenSource;

        public SignInMailViewModel()
        {
            ServiceEngineFactory.Instance().GetOrionEngine().LoginSuccess += OnLoginSuccess;
            ServiceEngineFactory.Instance().GetOrionEngine().LoginFail += OnLoginFail;
        }

        private void OnLoginSuccess(object sender, EventArgs e)
        {
            ViewUtils.ResetView(CentralViewType.DeviceListView);
            // The duration is measured from signInStartTime, which login sets before the request
            // starts.
            ModuleContext.Instance.DataCollectionInfoManager.InsertDataCollectionDurationInfo(DataCollectionType.PERFORMANCE, DataCollectionAction.signInDuration, ModuleContext.Instance.DataCollectionInfoManager.signInStartTime);
            ModuleContext.Instance.DataCollectionInfoManager.UpdateDataCollectionCountInfo(DataCollectionType.COUNT, DataCollectionAction.loginUser);
            ModuleContext.Instance.DataCollectionInfoManager.UploadDataCollection();
            
            // The update check runs only when this app setting is present and equals "true",
            // ignoring case; it runs on its own task so this handler returns at once.
            string appUpdate = ConfigurationManager.AppSettings["SOFTWARE_UPDATE_ENABLE"];
            if (!string.IsNullOrEmpty(appUpdate) && appUpdate.Equals("true", StringComparison.InvariantCultureIgnoreCase))
            {
                Task.Factory.StartNew(() =>
                {
                    ModuleContext.Instance.UpdateManager.CheckUpdate();
                });
            }
        }

        private void OnLoginFail(object sender, LoginFailEventArgs e)
        {
            // Shows the engine's error text and sends the user back to the email view to try
            // again.
            ErrorMessage = e.Error;
            ViewUtils.NavigateToTargetView(CentralViewType.SignInMailView);
        }

        public void login(string mail, bool rememberEmail)
        {
            ModuleContext.Instance.DataCollectionInfoManager.signInStartTime = DateTime.Now;
            m_cancelTokenSource = new CancellationTokenSource();
            CancellationToken token = m_cancelTokenSource.Token;
            Task.Factory.StartNew(() =>
            {
                IsQuerying = true;

                // StoreTidByMail returns null on success, or an error text that is shown as is.
                ErrorMessage = ServiceEngineFactory.Instance().GetOrionEngine().StoreTidByMail(mail);
                if (ErrorMessage == null)
                {
                    string url = ServiceEngineFactory.Instance().GetOrionEngine().CreateLoginURI();
                    // A null or empty address from CreateLoginURI is reported as a connection
                    // failure.
                    if (string.IsNullOrEmpty(url))
                    {
                        ErrorMessage = StringUtils.GetString("PPA_ORION_CONNECTION_FAIL");
                    }
                    else
                    {
                        if (rememberEmail)
                        {
                            // The address is saved only after both steps have succeeded and the
                            // user asked to remember it.
                            ConfigManager.Instance.SetConfig(ConfigType.CLOUD_SIGNIN_REMEMBERED_EMAILADDRESS, mail);
                        }
                        ViewUtils.NavigateToTargetView(CentralViewType.SignInWebView);
                    }
                }

                // Reached on every path that does not throw, including both error paths.
                IsQuerying = false;
            },token);
        }
    }
}
