/*
 * Plain data holder of four public string fields, each null until assigned.
 */
namespace RealPresenceContent.ServiceEngine
{
    public class ContentSession
    {
        public string ContentSessionID;
        public string SharingDocumentID;
        public string SharingRemoteURL;
        public string SharingViewerURL;
    }
}
