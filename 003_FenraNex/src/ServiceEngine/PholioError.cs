using RealPresenceContent.Model.Pholio;

namespace RealPresenceContent.ServiceEngine
{
    /// <summary>
    /// OK, CANCEL and INVALID_PARAMETER take the values 1, 2 and 3 implicitly. The rest carry
    /// explicit codes, so reordering the first four changes their values.
    /// </summary>
    public enum PholioError
    {
        UNKNOWN = 0,    // Unkown id
        OK,
        CANCEL,
        INVALID_PARAMETER,
        INTERNAL_SERVER_ERROR = 500,    // Internal Server Error
        LOGIN_AUTHERTICATON_FAIL = 1401,   // Please log in again.
        LOGIN_INVALID_TOKEN = 1403,
        DOCS_PERMISSION_ERROR = 2401,  // Insufficient permission for current file.
        DOCS_RESOURCE_ERROR = 2403,   // Unsupport File type.
        DOCS_TOKEN_ERROR = 2409,    // Please log in again.
        DOCS_OAUTH_TIME_OUT = 2504,  // Oauth time out.
        LOCATION_REQUIRE_PIN = 3401,    // Valid pin required.
        LOCATION_INVALID_PIN = 3403,    // Please input valid PIN
        LOCATION_NOT_FOUND = 3404,    // Don't find matched location.
        DEVICE_NOT_FOUND = 4404

    }

    public enum ServiceEngineStatus
    {
        Initializing,
        Ready,
        Stopping,
        Stoped,
        Error
    }

    public enum ServiceErrorCode
    {
        ConnectionFailed,
    }
}
