/*
 * Picks the list icon for a CloudShareFileType. Each known type maps to a fixed image among the
 * application's pack resources, and anything else, including UNSUPPORTED, falls back to the
 * generic file icon. Conversion runs one way, and ConvertBack returns null.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Globalization;
using RealPresenceContent.ServiceEngine;


namespace RealPresenceContent.ViewModel.SignInMode.Converters
{
    public class CloudFileTypeToImageConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value throws on this cast; the converter does not return a blank image for
            // it.
            CloudShareFileType type = (CloudShareFileType)value;
            // Each call builds a new BitmapImage, so every bound item gets its own instance loaded
            // from the pack URI.
            BitmapImage source = null;
            switch (type)
            {
                case CloudShareFileType.TXT:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_txt.png"));
                    break;
                case CloudShareFileType.IMAGE:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_image.png"));
                    break;
                // FOLDER has its own icon here, whereas the sharing-icon converter has no FOLDER
                // case and shows the fallback icon for it.
                case CloudShareFileType.FOLDER:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_folder.png"));
                    break;
                case CloudShareFileType.EXCEL:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_share_file_excel.png"));
                    break;
                case CloudShareFileType.WORD:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_share_file_word.png"));
                    break;
                case CloudShareFileType.PPT:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_share_file_ppt.png"));
                    break;
                case CloudShareFileType.PDF:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_share_file_pdf.png"));
                    break;
                // OTHERSUPPORTED gets a shared generic image that is distinct from the default
                // fallback below.
                case CloudShareFileType.OTHERSUPPORTED:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_file_types_normal.png"));
                    break;
                // Reached by UNSUPPORTED and by any value without a case. The sharing converter
                // uses the same icon_file.png fallback.
                default:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_file.png"));
                    break;
            }
            return source;
        }

        /// <summary>
        /// Returns null, so a binding has no way to turn an image back into a file type.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
