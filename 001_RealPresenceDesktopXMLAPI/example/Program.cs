/*
 * Builds a connect request and prints its XML, then parses a status-change notification into its
 * request type, prints the old and new status, and serializes the matching acknowledgement.
 */
using System;
using System.Text;
using RealPresenceDesktop.XMLAPI;
using RealPresenceDesktop.XMLAPI.request;

// The README's example: a request as the app sends it, then an engine notification read and acknowledged.
class Program
{
    static void Main()
    {
        var request = new PPCIPConnectReq { ip = "127.0.0.1", username = "RPD-WIN", password = "1234" };
        // The request goes out under prefix n3 and the acknowledgement below under n4; ObjToXml
        // also binds n2 to the schema namespace.
        Console.WriteLine(Encoding.UTF8.GetString(XMLUtils.ObjToXml(request, "n3")));

        string notification = "<n3:PPCIPStatusChangedReq xmlns:n3=\"http://www.dratavia.com/cmad/xml/request\">"
            + "<oldStatus>PPCIP_STAT_CONNECTING</oldStatus><newStatus>PPCIP_STAT_CONNECTED</newStatus>"
            + "<PPCIPError>PPCIP_ERROR_NONE</PPCIPError></n3:PPCIPStatusChangedReq>";
        var status = (PPCIPStatusChangedReq)XMLUtils.CreateRequestObject(1, notification.Length, notification);
        Console.WriteLine("{0} -> {1} ({2})", status.oldStatus, status.newStatus, status.errInfo);

        // CreateResponseObjectFromRequest strips the trailing Req from the type name and creates
        // an empty PPCIPStatusChangedResp, or returns null if no such response type exists.
        object ack = XMLUtils.CreateResponseObjectFromRequest(status);
        Console.WriteLine(Encoding.UTF8.GetString(XMLUtils.ObjToXml(ack, "n4")));
    }
}
