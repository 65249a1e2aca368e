/*
 * Round-trips request and response objects through XMLUtils. ObjToXml returns UTF-8 bytes with the
 * root bound to the given prefix, n3 for the request namespace and n4 for the response namespace;
 * CreateRequestObject picks the type from the root element's name, while XmlToObj is told the
 * type. CreateResponseObjectFromRequest builds the matching acknowledgement, and text that doesn't
 * parse or names no known type comes back as null, not an exception.
 */
using System.Text;
using RealPresenceDesktop.XMLAPI;
using RealPresenceDesktop.XMLAPI.request;
using RealPresenceDesktop.XMLAPI.response;
using RealPresenceDesktop.XMLAPI.schema;
using Xunit;

namespace XmlApi.Tests
{
    public class XMLUtilsTests
    {
        [Fact]
        public void RequestOutAndResponseBack_AsStubUsesThem()
        {
            var req = new PPCIPConnectReq { ip = "127.0.0.1", username = "RPD-WIN", password = "1234" };

            string xml = Encoding.UTF8.GetString(XMLUtils.ObjToXml(req, "n3"));

            Assert.StartsWith("<?xml", xml);
            Assert.Contains("<n3:PPCIPConnectReq ", xml);
            Assert.Contains("xmlns:n3=\"http://www.dratavia.com/cmad/xml/request\"", xml);
            // The request type is found from the root element's name in the text, not passed in;
            // the text's length goes with it.
            var read = (PPCIPConnectReq)XMLUtils.CreateRequestObject(1, xml.Length, xml);
            Assert.Equal(("127.0.0.1", "RPD-WIN", "1234"), (read.ip, read.username, read.password));

            object response = new PPCIPConnectResp();
            string respXml = Encoding.UTF8.GetString(XMLUtils.ObjToXml(new PPCIPConnectResp { res = 0 }, "n4"));
            // Here the type is given, taken from the object that is replaced by the parsed one.
            response = XMLUtils.XmlToObj(respXml, response.GetType());
            Assert.Equal(0, Assert.IsType<PPCIPConnectResp>(response).res);
        }

        [Fact]
        public void NotificationInAndItsAck_AsSkeletonUsesThem()
        {
            var engineSide = new PPCIPStatusChangedReq
            {
                oldStatus = PPCIPStatus.PPCIP_STAT_CONNECTING,
                newStatus = PPCIPStatus.PPCIP_STATUS_CONNECTED,
                errInfo = PPCIPError.CONNECTED
            };
            // The statuses are written under one set of names and asserted under another below.
            string xml = Encoding.UTF8.GetString(XMLUtils.ObjToXml(engineSide, "n3"));

            var notification = Assert.IsType<PPCIPStatusChangedReq>(XMLUtils.CreateRequestObject(7, xml.Length, xml));
            Assert.Equal(PPCIPStatus.PPCIP_STATUS_CONNECTING, notification.oldStatus);
            Assert.Equal(PPCIPStatus.PPCIP_STAT_CONNECTED, notification.newStatus);
            // every generation of names reads a success as a success
            Assert.Equal(PPCIPError.APP_ERR_OK, notification.errInfo);
            // CONNECTED, APP_ERR_OK and PPCIP_ERROR_NONE must therefore hold one value, as must
            // each pair of status spellings, since Assert.Equal compares the enum values.
            Assert.Equal(PPCIPError.PPCIP_ERROR_NONE, notification.errInfo);

            // The acknowledgement's type follows the request's, PPCIPStatusChangedReq giving
            // PPCIPStatusChangedResp.
            object ack = XMLUtils.CreateResponseObjectFromRequest(notification);
            Assert.IsType<PPCIPStatusChangedResp>(ack);
            string ackXml = Encoding.UTF8.GetString(XMLUtils.ObjToXml(ack, "n4"));
            Assert.Contains("<n4:PPCIPStatusChangedResp ", ackXml);
            Assert.Contains("xmlns:n4=\"http://www.dratavia.com/cmad/xml/response\"", ackXml);
        }

        [Fact]
        public void EveryNotificationThatTheAppHandles_HasAnAck()
        {
            // A notification the app handles that is missing here is never checked for a matching
            // acknowledgement.
            object[] notifications =
            {
                new ResolutionChangedReq(), new SetContentStatusReq(), new AppContentClosedReq(), new OnMonitorInputsChangedReq(),
                new VideoRenderInfoChangedReq(), new SetFeccFlag2UIReq(), new SVCRefreshActiveSpeakerReq(), new ChannelStatusChangedReq(),
                new AECStatusChangedReq(), new RoomDeviceArrayUpdateReq(), new RoomDeviceNotifyReq(), new MP2UIReq(), new PPCIPStatusChangedReq()
            };
            foreach (object notification in notifications)
            {
                object ack = XMLUtils.CreateResponseObjectFromRequest(notification);
                Assert.NotNull(ack);
                Assert.NotEmpty(XMLUtils.ObjToXml(ack, "n4"));
            }
        }

        [Fact]
        public void TextThatDoesNotParse_OrAnUnknownRoot_GivesNull()
        {
            // Truncated text gives null instead of throwing.
            Assert.Null(XMLUtils.XmlToObj("<n4:PPCIPConnectResp", typeof(PPCIPConnectResp)));
            Assert.Null(XMLUtils.XmlToObj("<Other xmlns=\"urn:x\"/>", typeof(PPCIPConnectResp)));
            Assert.Null(XMLUtils.CreateRequestObject(1, 5, "not xml"));
            // The namespace is right but no type has this root name, so nothing is created.
            Assert.Null(XMLUtils.CreateRequestObject(1, 20, "<NoSuchThingReq xmlns=\"http://www.dratavia.com/cmad/xml/request\"/>"));
        }

        [Fact]
        public void MonitorSettingsRequest_Serializes()
        {
            var req = new SetMonitorSettingsReq();
            // A default-constructed request must serialize and parse back into a non-null object.
            Assert.NotNull(XMLUtils.XmlToObj(Encoding.UTF8.GetString(XMLUtils.ObjToXml(req, "n3")), typeof(SetMonitorSettingsReq)));
        }
    }
}
