/*
 * Pairs with a local device by IP, credentials and device type. Pair returns the PPCIPError, while
 * StartPair returns nothing, and PairCompleted carries PPCIPErrorEventArgs.
 */
using RealPresenceDesktop.XMLAPI.schema;
using System;

using RealPresenceContent.Model.GsHdxDevice;

namespace RealPresenceContent.Model.SmartPairing
{
    public interface ILocalPairManager
    {
        event EventHandler<PPCIPErrorEventArgs> PairCompleted;

        void StartPair(string targetIp, string userName, string password, DEVICE_TYPE deviceType);

        PPCIPError Pair(string targetIp, string userName, string password, DEVICE_TYPE deviceType);

        void Unpair();

        void CancelPairing();

        string GetLastError();
    }
}
