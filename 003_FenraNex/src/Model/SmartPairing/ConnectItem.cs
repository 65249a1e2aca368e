/*
 * Holds the login, address and device details of one smart-pairing connection target as plain
 * mutable fields, with no validation except a debug log when the IP is set to empty.
 */
using RealPresenceContent.Utilities;

namespace RealPresenceContent.Model.SmartPairing
{
    internal class ConnectItem
    {
        private string m_username;
        private string m_ppcipPassword;
        private string m_ip;
        private GsHdxDevice.DEVICE_TYPE m_deviceType;

        private string m_deviceVersion;
        private string m_deviceName;

        /// <summary>
        /// Fills only the four connection fields; DeviceVersion and DeviceName keep the default
        /// null until assigned, whereas the parameterless constructor starts them as empty strings.
        /// </summary>
        public ConnectItem(string username, string password, string ip, GsHdxDevice.DEVICE_TYPE deviceType)
        {
            m_username = username;
            m_ppcipPassword = password;
            m_ip = ip;
            m_deviceType = deviceType;
        }

        public ConnectItem()
        {
            Clear();
        }

        /// <summary>
        /// Resets every string field to empty and the device type to DEVICE_TYPE.UNKONWN, the same
        /// state the parameterless constructor produces.
        /// </summary>
        public void Clear()
        {
            m_username = "";
            m_ppcipPassword = "";
            m_ip = "";
            m_deviceType = GsHdxDevice.DEVICE_TYPE.UNKONWN;

            m_deviceVersion = "";
            m_deviceName = "";
        }

        public string Username
        {
            get { return m_username; }
            // The inequality check only skips a redundant write; no change notification is raised,
            // so this setter and the others behave like plain assignment.
            set
            {
                if (m_username != value)
                {
                    m_username = value;
                }
            }
        }

        public string PPCIPPassword
        {
            get
            { return m_ppcipPassword; }
            set
            {
                if (m_ppcipPassword != value)
                {
                    m_ppcipPassword = value;
                }
            }
        }

        public string IP
        {
            get
            { return m_ip; }
            set
            {
                if (m_ip != value)
                {
                    m_ip = value;
                    // check IP
                    if (string.IsNullOrEmpty(m_ip))
                    {
                        LogManager.Debug("SmartPairingManager::Set current connected item IP to empty string.");
                    }
                }
            }
        }


        public GsHdxDevice.DEVICE_TYPE DeviceType
        {
            get
            { return m_deviceType; }
            set
            {
                if (m_deviceType != value)
                {
                    m_deviceType = value;
                }
            }
        }

        public string DeviceVersion
        {
            get
            { return m_deviceVersion; }
            set
            {
                if (m_deviceVersion != value)
                {
                    m_deviceVersion = value;
                }
            }
        }

        public string DeviceName
        {
            get
            { return m_deviceName; }
            set
            {
                if (m_deviceName != value)
                {
                    m_deviceName = value;
                }
            }
        }
    }
}
