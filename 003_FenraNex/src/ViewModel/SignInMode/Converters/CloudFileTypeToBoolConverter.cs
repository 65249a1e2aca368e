/*
 * Turns a CloudShareFileType into a boolean for a binding. UNSUPPORTED gives false and every other
 * value gives true, and conversion runs one way only.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using RealPresenceContent.ServiceEngine;

namespace RealPresenceContent.ViewModel.SignInMode.Converters
{
    public class CloudFileTypeToBoolConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value throws on this cast rather than yielding false.
            CloudShareFileType type = (CloudShareFileType)value;
            bool visible = false;
            if (type != CloudShareFileType.UNSUPPORTED)
            {
                visible = true;
            }

            return visible;
        }

        /// <summary>
        /// Returning null means a TwoWay binding cannot write a boolean back into a file type.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
