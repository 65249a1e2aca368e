using System;
using System.Linq;
using System.Runtime.InteropServices;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.USBDevice
{
    /// <summary>
    /// Registers a window for USB device interface notices. It turns volume arrival and removal
    /// messages into StateChanged calls with a drive index, 0 for A up to 25 for Z.
    /// </summary>
    public class UsbNotification
    {

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr recipient, IntPtr notificationFilter, int flags);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterDeviceNotification(IntPtr handle);

        public const int DbtDevicearrival = 0x8000; // system detected a new device
        public const int DbtDeviceremovecomplete = 0x8004; // device is gone
        public const int WmDevicechange = 0x0219; //win message: device change event

        private const int DbtDevtypVolume = 2;
        private const int DbtDevtypDeviceinterface = 5;
        private static readonly Guid GuidDevinterfaceUSBDevice = new Guid("A5DCBF10-6530-11D2-901F-00C04FB951ED");
        /// <summary>
        /// Static, so all instances share one handle, and the latest registration is the one
        /// Unregister releases.
        /// </summary>
        private static IntPtr notificationHandle;


        private struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            public int dbcv_unitmask;
            public int dbcv_flags;
        }

        /// <summary>
        /// Mirrors the Win32 DEV_BROADCAST_DEVICEINTERFACE layout. Name stands for the start of the
        /// name string, which the filter leaves empty.
        /// </summary>
        private struct DevBroadcastDeviceinterface
        {
            internal int Size;
            internal int DeviceType;
            internal int Reserved;
            internal Guid ClassGuid;
            internal short Name;
        }

        /**
         *Register window to windows;
         */
        public void RegisterUsbDeviceNotification(IntPtr windowHandle)
        {
            DevBroadcastDeviceinterface devBroadcastDeviceInterface = new DevBroadcastDeviceinterface
            {
                DeviceType = DbtDevtypDeviceinterface,
                Reserved = 0,
                ClassGuid = GuidDevinterfaceUSBDevice,
                Name = 0
            };
            // Size must hold the marshalled size of the struct, so it is set only after the struct
            // is built.
            devBroadcastDeviceInterface.Size = Marshal.SizeOf(devBroadcastDeviceInterface);

            IntPtr devBroadcastDeviceInterfaceBuffer = Marshal.AllocHGlobal(devBroadcastDeviceInterface.Size);
            Marshal.StructureToPtr(devBroadcastDeviceInterface, devBroadcastDeviceInterfaceBuffer, true);

            //It is very important to initialize a hDevNotify Handle to IntPtr.Zero before starting to ensure that the Handle is set to zero. 
            notificationHandle = IntPtr.Zero;
            try
            {
                //register 
                notificationHandle = RegisterDeviceNotification(windowHandle, devBroadcastDeviceInterfaceBuffer, 0);
                if (notificationHandle == IntPtr.Zero)//If the registration fails 
                {
                    int errorCode = Marshal.GetLastWin32Error();
                    notificationHandle = IntPtr.Zero;
                    LogManager.Error("UsbNotification::RegisterUsbDeviceNotification error, errorCode = {0}", errorCode);
                }
            }
            catch (Exception ex)
            {
                LogManager.Error("UsbNotification::RegisterUsbDeviceNotification failed, error message = {0}", ex.Message);
            }
            finally
            {
                // Freed on every path, whether registration worked or not.
                Marshal.FreeHGlobal(devBroadcastDeviceInterfaceBuffer);
            }
        }

        /**
         *Unregister window to windows;
         */
        public void UnregisterUsbDeviceNotification()
        {
            // if not registered, return directly;
            if (notificationHandle == IntPtr.Zero)
            {
                return;
            }
            try
            {
                //cancel registration
                if (!UnregisterDeviceNotification(notificationHandle))
                {
                    int errorCode = Marshal.GetLastWin32Error();
                    notificationHandle = IntPtr.Zero;
                    LogManager.Error("UsbNotification::UnregisterUsbDeviceNotification error, errorCode = {0}", errorCode);
                }
                // Cleared even when unregistering fails, so a later call returns at once.
                notificationHandle = IntPtr.Zero;
            }
            catch (Exception ex)
            {
                LogManager.Error("UsbNotification::UnregisterUsbDeviceNotification failed, error Message = {0}", ex.Message);
            }
        }

        /// <summary>
        /// Fits a WPF HwndSource hook. handled is never set, so other hooks still see the message.
        /// </summary>
        public IntPtr HwndHandler(IntPtr hwnd, int msg, IntPtr wParam, IntPtr LParam, ref bool handled)
        {
            ProcessWinMessage(msg, wParam, LParam);
            return IntPtr.Zero;
        }

        public event UsbStateChangedEventHandler StateChanged;

        //Get and modify drive;
        private int driveIndex = -1;
        public int DriveIndex
        {
            get { return driveIndex; }
            set { driveIndex = value; }
        }
        /// <summary>
        /// Process win Message
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="wParam"></param>
        /// <param name="LParam"></param>
        public void ProcessWinMessage(int msg, IntPtr wParam, IntPtr LParam)
        {
            if (msg == WmDevicechange)
            {
                // For WM_DEVICECHANGE, wParam holds the event code and LParam points at a
                // broadcast header.
                int devType = (int)wParam;

                //A device or piece of medium has been inserted and is now available.
                if (devType == DbtDevicearrival)
                {
                    if (StateChanged != null)
                    {
                        //DEV_BROADCAST_VOLUME struct
                        var devBCVolume = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(LParam,
                            typeof(DEV_BROADCAST_VOLUME));
                        if (devBCVolume.dbcv_devicetype != DbtDevtypVolume)
                        {
                            return; // another kind of device (interface, port): it names no drives
                        }

                        // Matches 26 bits( English alphabet from A to Z ).  
                        for (var i = 0; i < 26; i++)
                        {
                            //& bitwise operator if dbcv unitmask =1, will get into inner if
                            if ((devBCVolume.dbcv_unitmask & 0x1) != 0)
                            {
                                // Only the lowest set bit is taken. For example, mask 0x18 (D and
                                // E) reports 3 alone, and that drive becomes the one tracked.
                                DriveIndex = i;
                                //Raise the StateChanged event
                                StateChanged(true, i);
                                return;
                            }
                            devBCVolume.dbcv_unitmask = devBCVolume.dbcv_unitmask >> 1;
                        }
                    }
                }

                //A device or piece of media has been removed.
                else if (devType == DbtDeviceremovecomplete)
                {
                    if (StateChanged != null)
                    {
                        var devBCVolume = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(LParam,
                            typeof(DEV_BROADCAST_VOLUME));
                        if (devBCVolume.dbcv_devicetype != DbtDevtypVolume)
                        {
                            return; // another kind of device (interface, port): it names no drives
                        }

                        // Matches 26 bits( English alphabet from A to Z ).  
                        for (var i = 0; i < 26; i++)
                        {
                            //& bitwise operator if dbcv unitmask =1, will get into inner if
                            if ((devBCVolume.dbcv_unitmask & 1) != 0 && i == driveIndex)
                            {
                                // Reached only when the removed mask includes the tracked drive.
                                // Other drives are ignored, and nothing is reported while
                                // DriveIndex is -1.
                                DriveIndex = -1;
                                //Raise the StateChanged event
                                StateChanged(false, i);
                                return;
                            }
                            devBCVolume.dbcv_unitmask = devBCVolume.dbcv_unitmask >> 1;
                        }
                    }
                }
            }
        }

        public bool TestCydezoUSB(string pszUSBpath, out string usbFile)
        {
            usbFile = string.Empty;

            // The path needs a backslash after its first character; for example, "E:\" passes and
            // gives "E:\data0". The file name is appended directly, so the path should end in a
            // separator. A null path throws.
            if (pszUSBpath.IndexOf("\\") <= 0)
            {
                return false;
            }

            usbFile = pszUSBpath + "data0";

            System.IO.FileInfo filetest = new System.IO.FileInfo(usbFile);
            // Returns true only when that file exists. Once the backslash check passes, usbFile
            // holds the tested path either way.
            if (!filetest.Exists)
            {
                return false;
            }

            return true;
        }
    }
}
