/*
 * Callback for USB state changes: an arrival flag plus a device index.
 */
namespace RealPresenceContent.USBDevice
{
    public delegate void UsbStateChangedEventHandler(bool arrival, int deviceIndex);
}
