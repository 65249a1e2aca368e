/*
 * Message shapes for joining a session and reporting endpoint state. JoinSessionRequest builds the
 * join message for a session name with a fixed channel list. EndpointState, Connection and Device
 * carry roster data. EndpointState hands its IsHendrixJoinedSession check to its data object,
 * Connection checks that it is a device connection, and Device compares ids ignoring case. Each
 * method answers false, with an empty endpoint id where it has one, when the part it needs is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RealPresenceContent.Model.Pholio.JsonData
{
    [DataContract]
    public class JoinSessionRequest
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public JoinSessionRequestData data { get; set; }

        /// <summary>
        /// Subscribes to the ContentRoster and EndpointRoster channels. The context is set to an
        /// empty Context rather than being left null.
        /// </summary>
        public JoinSessionRequest(string sessionName)
        {
            name = "JoinSessionRequest";
            type = "server";
            data = new JoinSessionRequestData();
            data.sessionName = sessionName;
            data.context = new Context();
            data.channels = new List<string>() { "ContentRoster", "EndpointRoster" };
        }
    }

    /// <summary>
    /// Declares no members, so it serializes as an empty object and keeps none of the fields the
    /// server sends in it.
    /// </summary>
    [DataContract]
    public class Context
    {
    }

    [DataContract]
    public class JoinSessionRequestData
    {
        [DataMember(IsRequired = false)]
        public string sessionName { get; set; }

        [DataMember(IsRequired = false)]
        public List<string> channels { get; set; }

        [DataMember(IsRequired = false)]
        public Context context { get; set; }
    }

    [DataContract]
    public class EndpointState
    {
        [DataMember(IsRequired = false)]
        public string name { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public string destination { get; set; }

        [DataMember(IsRequired = false)]
        public string channel { get; set; }

        [DataMember(IsRequired = false)]
        public EndpointStateData data { get; set; }

        /// <summary>
        /// Raw long timestamp; no conversion is done here.
        /// </summary>
        [DataMember(IsRequired = false)]
        public long ts { get; set; }


        /// <summary>
        /// The return value and the out id start as false and empty. When data is null they stay
        /// that way; otherwise data decides both.
        /// </summary>
        public bool IsHendrixJoinedSession(string deviceId, out string hendrixEndpointId)
        {
            bool isHendrixJoinedSession = false;
            hendrixEndpointId = string.Empty;

            if (data != null)
            {
                isHendrixJoinedSession = data.IsHendrixJoinedSession(deviceId, out hendrixEndpointId);
            }

            return isHendrixJoinedSession;
        }
    }

    [DataContract]
    public class Device
    {
        [DataMember(IsRequired = false)]
        public string deviceId { get; set; }

        [DataMember(IsRequired = false)]
        public string deviceName { get; set; }

        [DataMember(IsRequired = false)]
        public string deviceType { get; set; }

        /// <summary>
        /// Returns false when deviceId is null. Otherwise the comparison ignores case under the
        /// invariant culture, so "ABC" and "abc" match, and a null id gives false.
        /// </summary>
        public bool IsSame(string id)
        {
            bool isSame = false;

            if (deviceId != null)
            {
                isSame = deviceId.Equals(id, StringComparison.InvariantCultureIgnoreCase);
            }

            return isSame;
        }
    }

    public class Connection
    {
        [DataMember(IsRequired = false)]
        public string id { get; set; }

        [DataMember(IsRequired = false)]
        public string type { get; set; }

        [DataMember(IsRequired = false)]
        public Device device { get; set; }

        [DataMember(IsRequired = false)]
        public Context context { get; set; }

        /// <summary>
        /// Matches only connections whose type is "device" in any letter case and that carry a
        /// device. For example, type "Device" with device id "ABC", called with "abc", returns true
        /// and hands back this.id as hendrixEndpointId. Any other type returns false with an empty
        /// id.
        /// </summary>
        public bool IsHendrixJoinedSession(string deviceId, out string hendrixEndpointId)
        {
            bool isHendrixJoinedSession = false;
            hendrixEndpointId = string.Empty;

            if (this.type != null
                && this.type.Equals("device", StringComparison.InvariantCultureIgnoreCase)
                && this.device != null)
            {
                isHendrixJoinedSession = this.device.IsSame(deviceId);

                if (isHendrixJoinedSession)
                {
                    hendrixEndpointId = this.id;
                }
            }

            return isHendrixJoinedSession;
        }
    }
}
