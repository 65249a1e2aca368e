/*
 * Picks the cloud status indicator image for a WPF multi-binding from the pairing status, two
 * flags and an error code. The binding must supply at least four values in a fixed order. The
 * result is one of two shared images, or null when no case selects one.
 */
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;


namespace RealPresenceContent.ViewModel.SignInMode.Converters
{
    public class CloudPairStatusIndicatorConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The values are read in this order: value[0] is the status, value[1] a bool used only
            // for PAIRED, value[2] the retry flag and value[3] the error. Fewer values, or values
            // of other types, throw here.
            CLOUD_PAIR_STATUS status = (CLOUD_PAIR_STATUS)value[0];
            bool retryStatus = (bool)value[2];
            PholioError error = (PholioError)value[3];

            BitmapImage indicatorImg = null;

            switch (status)
            {
                case CLOUD_PAIR_STATUS.PAIRING:
                    indicatorImg = cloudConnectingIndicatorImg;
                    break;
                case CLOUD_PAIR_STATUS.PAIRED:
                    if ((bool)value[1])
                    {
                        indicatorImg = cloudConnectingIndicatorImg;
                    }
                    // This check comes after the one on value[1], so an error wins: PAIRED with
                    // value[1] true and a non-OK error shows the disconnected image.
                    if (error != PholioError.OK)
                    {
                        indicatorImg = cloudDisconnectedIndicatorImg;
                    }
                    break;
                case CLOUD_PAIR_STATUS.UNKNOWN:
                case CLOUD_PAIR_STATUS.UNPAIRED:
                    {
                        // Without a retry, UNKNOWN and UNPAIRED leave the image null.
                        if (retryStatus)
                        {
                            indicatorImg = cloudDisconnectedIndicatorImg;
                        }
                        break;
                    }
            }

			LogManager.Debug("CloudPairStatusIndicatorConverter::Convert, indicator img changed, params:{0},{1},{2},{3}.", value);

            return indicatorImg;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }


        /// <summary>
        /// Loaded once from application pack resources and shared by every instance of this
        /// converter.
        /// </summary>
        static BitmapImage cloudConnectingIndicatorImg = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/cloud-connecting-indicator.png"));
        static BitmapImage cloudDisconnectedIndicatorImg = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/SignInMode/cloud-disconnected-indicator.png"));
    }
}
