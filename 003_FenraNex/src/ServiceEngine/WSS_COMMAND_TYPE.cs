/*
 * Command kinds with fixed values; UNKNOWN is zero and therefore the default.
 */
namespace RealPresenceContent.ServiceEngine
{
    public enum WSS_COMMAND_TYPE
    {
        UNKNOWN = 0,
        CONNECT = 1,
        JOIN_SESSION = 2,
        CREATE_SESSION_FOR_SHARE = 3,
        CLOSE_SESSION_FOR_SHARE = 4
    }
}
