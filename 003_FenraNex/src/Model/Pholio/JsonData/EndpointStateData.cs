using System.Collections.Generic;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    /// <summary>
    /// The data of an EndpointState message: the connections of the session, a JSON array like ContentState's data.
    /// </summary>
    public class EndpointStateData : List<Connection>
    {
        /// <summary>
        /// Whether the device has joined the session, asking each connection in turn; gives the endpoint id of its connection.
        /// </summary>
        public bool IsHendrixJoinedSession(string deviceId, out string hendrixEndpointId)
        {
            // Set before the loop so the out value is defined when nothing matches. Null entries
            // are skipped, and the first matching connection wins.
            hendrixEndpointId = string.Empty;

            foreach (Connection connection in this)
            {
                if (connection != null && connection.IsHendrixJoinedSession(deviceId, out hendrixEndpointId))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
