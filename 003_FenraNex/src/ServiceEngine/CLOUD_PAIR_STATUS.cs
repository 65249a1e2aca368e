/*
 * Cloud pairing and sharing states with fixed values. UNKNOWN is zero, the default, and is what
 * PholioManager sets after an orion logout.
 */
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.ServiceEngine;
using RealPresenceContent.Utilities;
using System.Web;
using System.Windows;
using System.Windows.Controls;

namespace RealPresenceContent.ServiceEngine
{
    public enum CLOUD_PAIR_STATUS
    {
        UNKNOWN = 0,    // Unkown id
        UNPAIRED = 1,
        PAIRING = 2,
        PAIRED = 3,
        UNPAIRING = 4,
        STARTSHARE = 5,
        SHARING = 6,
        STOPSHARE = 7
    }
}
