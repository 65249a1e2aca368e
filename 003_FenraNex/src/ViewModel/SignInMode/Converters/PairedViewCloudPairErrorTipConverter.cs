/*
 * Decides whether the pairing error tip is shown: true only when the retry flag is set, the status
 * is UNKNOWN or UNPAIRED, and the error is not OK.
 */
using RealPresenceContent.ServiceEngine;
using System;
using System.Windows.Data;

namespace RealPresenceContent.ViewModel.SignInMode.Converters
{
    public class PairedViewCloudPairErrorTipConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The order differs from the indicator converter: here value[1] is the retry flag and
            // value[2] is the error.
            CLOUD_PAIR_STATUS status = (CLOUD_PAIR_STATUS)value[0];
            bool retryStatus = (bool)value[1];
            PholioError error = (PholioError)value[2];

            bool isShowErrorTip = false;
            // For example, UNPAIRED with retry true and a non-OK error gives true, while the same
            // status and error with retry false gives false.
            if (retryStatus)
            {
                if (status == CLOUD_PAIR_STATUS.UNKNOWN || status == CLOUD_PAIR_STATUS.UNPAIRED)
                {
                    if (error != PholioError.OK)
                    {
                        isShowErrorTip = true;
                    }
                }
            }

            return isShowErrorTip;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
