/*
 * Startup progress states; Unstart is zero and therefore the default.
 */
namespace RealPresenceContent.Model.Startup
{
    public enum StartupStatus
    {
        Unstart = 0,
        Startuping = 1,
        Success = 2,
        Fail = 3,
    }
}
