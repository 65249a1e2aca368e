/*
 * Modal Yes/No or OK message dialog shown over the main application window. Show dims the owner's
 * background and creates a new instance, which it keeps in the static dialog field. It then picks
 * which button grid is visible and blocks in ShowDialog until a click handler sets Result and
 * closes the window. After that it restores the background and returns the result.
 * CloseCurrentMessageBox lets other code close whichever instance that static field currently
 * holds.
 */
using RealPresenceContent.Utilities;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace RealPresenceContent.View
{
    public partial class CustomMessageBox : Window
    {
        private MessageBoxButton _Buttons = MessageBoxButton.YesNo;
        /// <summary>
        /// The setter changes the grid visibility at once, so Buttons must be assigned after
        /// InitializeComponent has created the grids, as Show does.
        /// </summary>
        internal MessageBoxButton Buttons { get { return _Buttons; } set { _Buttons = value; SetButtonsVisibility(); } }

        private MessageBoxResult _Result;
        internal MessageBoxResult Result { get { return _Result; } set { _Result = value; } }

        /// <summary>
        /// Shared by Show and CloseCurrentMessageBox. It holds only the latest dialog created.
        /// </summary>
        public static CustomMessageBox dialog;

        public CustomMessageBox()
        {
            InitializeComponent();
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Only OK and YesNo are handled. Any other value, such as OKCancel, leaves both grids as
        /// the XAML declares them.
        /// </summary>
        internal void SetButtonsVisibility()
        {
            switch (_Buttons)
            {
                case MessageBoxButton.OK:
                    YesNoGrid.Visibility = Visibility.Hidden;
                    OKGrid.Visibility = Visibility.Visible;
                    break;
                case MessageBoxButton.YesNo:
                    OKGrid.Visibility = Visibility.Hidden;
                    YesNoGrid.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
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

        public static MessageBoxResult Show(string message, MessageBoxButton button)
        {
            // None is what the caller gets back if an exception is caught or if the dialog was
            // closed without a button setting Result.
            MessageBoxResult result = MessageBoxResult.None;

            try
            {
                ViewUtils.DarkOutBackgroud(0.5);
                dialog = new CustomMessageBox();
                dialog.Buttons = button;
                dialog.MessageText.Text = message;
                dialog.Owner = ViewUtils.WPFWindow();
                dialog.ShowDialog();
                ViewUtils.DarkOutBackgroud(1);
                // CloseCurrentMessageBox sets the field to null after closing, so a dialog
                // dismissed that way returns None here.
                if (null != dialog)
                {
                    result = dialog.Result;
                    LogManager.Debug("CustomMessageBox::Show dialog != null, message = {0}.", message);
                }
                else
                {
                    LogManager.Debug("CustomMessageBox::Show dialog == null, message = {0}.", message);
                    LogManager.Debug("CustomMessageBox::Show dialog == null, not read Message box result.");
                }
            }
            catch
            {
                if (null == dialog)
                {
                    LogManager.Error("CustomMessageBox::Show enter catch.dialog == null");
                }
                else
                {
                    LogManager.Error("CustomMessageBox::Show enter catch.");
                }
            }

            return result;
        }

        public static void CloseCurrentMessageBox()
        {
            try
            {
                if (CustomMessageBox.dialog != null)
                {
                    // Closing from here sets no Result, and the blocked ShowDialog in Show then
                    // returns.
                    dialog.Close();
                    dialog = null;
                }
            }
            catch
            {
                //dialog already close
            }
        }

        private void OKButton_Clicked(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.OK;
            Close();
        }
    }
}
