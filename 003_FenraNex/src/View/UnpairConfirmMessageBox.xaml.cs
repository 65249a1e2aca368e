/*
 * Modal unpair confirmation that answers Yes by itself after a 60-second countdown unless the user
 * decides first. Show starts a one-second DispatcherTimer, fills the prompt text around a
 * remaining-seconds field and blocks in ShowDialog. Each tick decrements the counter and updates
 * that field. When the counter reaches zero, the tick sets Yes and closes the dialog. The timer,
 * counter and dialog are static and shared across calls.
 */
using RealPresenceContent.Utilities;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace RealPresenceContent.View
{
    public partial class UnpairConfirmMessageBox : Window
    {
        private MessageBoxButton _Buttons = MessageBoxButton.YesNo;
        internal MessageBoxButton Buttons { get { return _Buttons; } set { _Buttons = value; } }

        private MessageBoxResult _Result;
        internal MessageBoxResult Result { get { return _Result; } set { _Result = value; } }

        public static UnpairConfirmMessageBox dialog;

        public UnpairConfirmMessageBox()
        {
            InitializeComponent();
        }

        private void YesButton_Clicked(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            Close();
        }

        private void NoButton_Clicked(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.No;
            Close();
        }

        public static MessageBoxResult Show(string message)
        {
            // Always overwritten by dialog.Result once ShowDialog returns.
            MessageBoxResult result = MessageBoxResult.No;

            InitializeTimer();

            dialog = new UnpairConfirmMessageBox();
            dialog.MessageText.Text = message;

            dialog.prefix.Text = StringUtils.GetString("PPA_STOP_CONTENT_UNPAIR_CONFIRM_PREFIX");
            // Matches the 60 that InitializeTimer sets. The first tick, one second after Show
            // starts, displays 59.
            dialog.remainTime.Text = "60";
            dialog.suffix.Text = StringUtils.GetString("PPA_STOP_CONTENT_UNPAIR_CONFIRM_SUFIX");

            dialog.Owner = ViewUtils.WPFWindow();
            ViewUtils.DarkOutBackgroud(0.5);
            dialog.ShowDialog();
            ViewUtils.DarkOutBackgroud(1);
            result = dialog.Result;

            // Stops the countdown once the dialog has closed, so later ticks no longer touch a
            // closed window.
            m_timer.Stop();
            
            return result;
        }

        private static void InitializeTimer()
        {
            m_remainingTime = 60;
            m_timer = new DispatcherTimer();
            m_timer.Interval = new TimeSpan(0, 0, 1);
            m_timer.Tick += new EventHandler(m_timer_Tick);
            m_timer.Start();
        }

        private static void m_timer_Tick(object sender, EventArgs e)
        {
            // The counter never goes below zero. For example, 1 becomes 0, which triggers the
            // automatic Yes below.
            if (m_remainingTime > 0) m_remainingTime--;
            dialog.remainTime.Text = m_remainingTime.ToString();

            if (m_remainingTime == 0)
            {
                m_timer.Stop();
                if (null != dialog)
                {
                    dialog.Result = MessageBoxResult.Yes;
                    dialog.Close();
                }
            }
        }

        public static void CloseDisplayingDialog()
        {
            if (dialog != null)
            {
                // Acts only when the dialog is the active window, so an open dialog that has lost
                // focus stays open. When it acts, the answer is No.
                if (dialog.IsActive)
                {
                    dialog.Result = MessageBoxResult.No;
                    dialog.Close();
                }
            }
        }

        private void OKButton_Clicked(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.OK;
            Close();
        }

        private static int m_remainingTime = 60;
        private static DispatcherTimer m_timer;
    }
}
