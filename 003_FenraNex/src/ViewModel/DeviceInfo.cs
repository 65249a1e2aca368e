using RealPresenceContent.Model.GsHdxDevice;
using RealPresenceContent.Model.Hendrix;

namespace RealPresenceContent.ViewModel
{
    /// <summary>
    /// A room device as the device list, PPCIP, password and PIN views show it.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// A Pano (Hendrix) found by its beacon or asked at its address.
        /// </summary>
        public DeviceInfo(HendrixInfo info)
            : this(info.Name, info.IpAddress, DEVICE_TYPE.HENDRIX)
        {
            IsPinRequired = info.pinRequired;
            if (info.Data != null)
            {
                IsInSession = info.Data.inSession;
                IsServiceEnable = info.Data.serviceEnabled;
            }
        }

        /// <summary>
        /// A device by name and address; the views that take it already know its type.
        /// </summary>
        public DeviceInfo(string name, string ipAddress, DEVICE_TYPE deviceType)
        {
            RoomName = name;
            IpAddress = ipAddress;
        }

        public string IpAddress { get; set; }

        public string RoomName { get; set; }

        public bool IsInSession { get; set; }

        public bool IsPinRequired { get; set; }

        public bool IsServiceEnable { get; set; }
    }
}
