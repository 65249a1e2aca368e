/*
 * Contract of the cloud sharing manager the UI talks to. It covers pair-status, sync and error
 * state, location search, pairing, and starting and stopping shares. It also covers per-document
 * session lookups and browsing cloud storage, with events for status, sync and device session
 * changes.
 */
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.ServiceEngine;
using System;
using System.Collections.Generic;

namespace RealPresenceContent.Model.Pholio
{
    public interface IPholioManager
    {
        event EventHandler<CloudPairStatusChangedEventArgs> PairStatusChanged;
        event EventHandler<EventArgs> IsSynchingCloudFilesChanged;
        event EventHandler<HendrixStopSharingContentEventArgs> HendrixStopSharingContentEvent;
        event EventHandler<EventArgs> HendrixEndSessionEvent;
        event EventHandler<EventArgs> GetCloudResourceErrored;

        CLOUD_PAIR_STATUS CurrentPairStatus { get; }
        CLOUD_PAIR_STATUS LastPairStatus { get; }

        PholioError LatestError { get; }

        bool IsSynchingCloudFiles { get; }

        List<CloudFileObject> RecentSharedCloudFiles { get; }

        List<CloudStorageType> AvailableCloudStorages { get; }

        List<Location> SearchByLocationName(string locationName);
        /// <summary>
        /// PholioManager sends the number as zero-padded hex and reports an OK reply with no
        /// locations as LOCATION_NOT_FOUND.
        /// </summary>
        List<Location> SearchByLocatorId(int locatorId);

        PholioError StartPair(string locationId, string pin, string masterDeviceId);

        void CalcelPairing();

        void Unpair();

        int StartShare(string provider, string documentID);

        void StopShare(string documentId);
        string GetContentRemoterUrl(string documentID);

        string GetContentViewerUrl(string documentID);

        string GetContentSessionID(string documentID);

        string GetDocumentID(string sessionID);

        string GetIpv4Address(string masterDeviceId);

        string GetTargetMasterId();

        List<CloudFileObject> GetRecentShareFiles();

        List<CloudStorageType> GetSupportedCloudStorage();

        List<CloudFileObject> GetFilesFromStorage(string storageProvider);

        List<CloudFileObject> GetFilesFromStorage(string storageProvider, string folderId);

        /// <summary>
        /// Returns at once; in PholioManager the results land later in AvailableCloudStorages and
        /// RecentSharedCloudFiles.
        /// </summary>
        void AsyncGetCloudDocs();

        /// <summary>
        /// Answers from the extension list built by the most recent GetSupportedCloudStorage call.
        /// </summary>
        bool IsFileSupportedToShare(string fileExtention);
    }
}
