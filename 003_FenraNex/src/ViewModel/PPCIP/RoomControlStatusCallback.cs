/*
 * Callback signature carrying only a PPCIPStatus, with no error reason.
 */
namespace RealPresenceContent.ViewModel.PPCIP
{
    public delegate void RoomControlStatusCallback(RealPresenceDesktop.XMLAPI.schema.PPCIPStatus status);
}
