/*
 * Contract for the pholio cloud service behind PholioManager. It pairs with a location by id and
 * PIN, and lists storages and files as JSON through out strings alongside a PholioError. It also
 * starts and stops document shares and exposes the active content sessions that PholioManager
 * searches by document or session id.
 */
using RealPresenceContent.Model.Pholio;
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.Model.SmartPairing;
using System;
using System.Collections.Generic;
using System.Net;

namespace RealPresenceContent.ServiceEngine
{
    public interface IPholioEngine
    {
        PholioError StartPair(string locationId, string pin, string masterDeviceId);
        void CancelPairing();
        void Unpair();

        PholioError GetSupportedCloudStorage(out string jsonStr);

        PholioError GetRecentShareFiles(out string jsonStr);

        PholioError GetFilesFromStorage(string storageProvider, out string jsonStr);

        PholioError GetFilesFromStorage(string storageProvider, string folderId, out string jsonStr);

        int StartShare(string provider, string documentId);

        void StopShare(string documentId);

        string PendingShareSessionId { get; }
        string PendingShareDocumentId { get; }
        string TargetMasterId { get; }

        List<ContentSession> SharingDocumentSessionList { get; }

        HttpStatusCode Login();

        event EventHandler<ServiceEngineNotificationEventArgs> NotificationReceived;
    }
}
