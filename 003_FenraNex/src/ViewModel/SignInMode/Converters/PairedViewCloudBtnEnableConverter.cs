/*
 * Decides a button's enabled state from two or three bound booleans: it is enabled when not
 * connected and otherwise follows the first value.
 */
using System;
using System.Windows.Data;

namespace RealPresenceContent.ViewModel.SignInMode.Converters
{
    public class PairedViewCloudBtnEnableConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isConnected = true;
            if (value.Length > 2)
            {
                isConnected = (bool)value[2];
            }
            // For example, [false, x, true] gives false and [false, x, false] gives true. With
            // only two values the connection is taken as true, so the result is value[0]; value[1]
            // is never read.
            return !isConnected || (bool)value[0];
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
