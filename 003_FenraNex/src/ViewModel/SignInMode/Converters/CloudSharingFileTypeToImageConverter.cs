/*
 * Chooses the larger @2x icon that is shown while a cloud file of a given CloudShareFileType is
 * being shared. Each supported type has its own image. FOLDER, UNSUPPORTED and any other value
 * share the plain icon_file.png fallback, which the list-icon converter also uses. Conversion runs
 * one way.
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
    public class CloudSharingFileTypeToImageConverter : IValueConverter
    {

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value throws on this cast rather than falling to the default icon.
            CloudShareFileType type = (CloudShareFileType)value;
            // A fresh BitmapImage is created on each call, one per bound item.
            BitmapImage source = null;
            switch (type)
            {
                case CloudShareFileType.TXT:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_txt_share@2x.png"));
                    break;
                case CloudShareFileType.IMAGE:

                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_image_share@2x.png"));
                    break;
                case CloudShareFileType.EXCEL:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_xls_share@2x.png"));
                    break;
                case CloudShareFileType.WORD:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_doc_share@2x.png"));
                    break;
                case CloudShareFileType.PPT:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_ppt_sharel@2x.png"));
                    break;
                case CloudShareFileType.PDF:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_pdf_share@2x.png"));
                    break;
                // OTHERSUPPORTED gets a generic share image that differs from the fallback below.
                case CloudShareFileType.OTHERSUPPORTED:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_file_share@2x.png"));
                    break;
                // FOLDER has no case here, so a folder shows this fallback icon, unlike in the
                // list-icon converter.
                default:
                    source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/icon_file.png"));
                    break;
            }
            return source;
        }

        /// <summary>
        /// Returns null, so the binding cannot write an image back as a file type.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion

    }
}
