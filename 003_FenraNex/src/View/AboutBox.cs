using System.Windows;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.View
{
    /// <summary>
    /// The About box of the system menu: the product name and version over the main window.
    /// </summary>
    public static class AboutBox
    {
        public static MessageBoxResult Show(string title, string text, MessageBoxButton button)
        {
            return MessageBox.Show(ViewUtils.WPFWindow(), text, title, button, MessageBoxImage.Information);
        }
    }
}
