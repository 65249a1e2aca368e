/*
 * Code-behind for the web sign-in screen, which hosts the browser used for the Orion sign-in. Each
 * time the view becomes visible, it gives its browser to the Orion engine and calls Login. When
 * the view is hidden, or the back button is used, the browser navigates to about:blank. The view
 * model is set as the DataContext when the view is built.
 */
using System.Windows;
using System.Windows.Controls;
using RealPresenceContent.ViewModel.Orion;
using RealPresenceContent.Utilities;
using RealPresenceContent.Model.DataCollection;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.ServiceEngine;

namespace RealPresenceContent.View.Orion
{
    /// <summary>
    /// Interaction logic for SignInWebView.xaml
    /// </summary>
    public partial class SignInWebView : UserControl
    {
        #region "Member" 
        private RealPresenceContent.ViewModel.Orion.SignInWebViewModel vm = new ViewModel.Orion.SignInWebViewModel();
        private WebBrowserHostUIHandler _wbHandler;

        #endregion

        #region "Initialize"
        public SignInWebView()
        {
            InitializeComponent();
            DoBinding();

            RegisterEvents();

            this.Browser.AllowDrop = false;
            // disable the right menu
            this._wbHandler = new WebBrowserHostUIHandler(this.Browser);
            this._wbHandler.IsWebBrowserContextMenuEnabled = false;
        }

        private void DoBinding()
        {
            this.DataContext = vm;
        }

        private void RegisterEvents()
        {
            this.IsVisibleChanged += WebView_IsVisibleChanged;
        }

        private void WebView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisibleChanged fires only when visibility changes, so the else branch is the
            // change from visible to hidden.
            if ((bool)(e.OldValue) == false && ((bool)e.NewValue) == true)
            {
                ServiceEngineFactory.Instance().GetOrionEngine().Browser = this.Browser;
                ServiceEngineFactory.Instance().GetOrionEngine().Login();
            }
            else
            {
                Browser.Navigate("about:blank");
            }
        }
        #endregion

        #region UI event handler

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            Browser.Navigate("about:blank");
            ViewUtils.MoveBackView();
        }

        #endregion

    }
}
