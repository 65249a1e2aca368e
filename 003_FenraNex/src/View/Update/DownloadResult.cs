/*
 * Download outcomes, with OK as zero and the default.
 */
namespace RealPresenceContent.View.Update
{
    public enum DownloadResult
    {
        OK = 0,
        CANCEL = 1,
        ERROR = 2
    }
}
