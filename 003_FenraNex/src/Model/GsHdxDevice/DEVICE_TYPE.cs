namespace RealPresenceContent.Model.GsHdxDevice
{
    /// <summary>
    /// The kinds of room device the app pairs with: Hendrix (Pano, PIN), legacy Group Series/HDX (password),
    /// the USB content dongle, or not known yet.
    /// </summary>
    public enum DEVICE_TYPE
    {
        UNKONWN,
        HENDRIX,
        LEGACY,
        USB
    }
}
