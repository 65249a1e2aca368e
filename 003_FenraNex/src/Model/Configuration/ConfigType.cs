namespace RealPresenceContent.Model.Configuration
{
    /// <summary>
    /// The settings kept in the ConfigTable; each name is a row of its own.
    /// </summary>
    public enum ConfigType
    {
        PPA_SETTING_DOWNLOAD_LOCATION,
        PPA_SETTING_TURNON_LAYOUTCONTROL,
        PPA_SHOW_FIRSTUSING_TIP_SECURITYCODE,
        PPA_SHOW_FIRSTUSING_TIP_PPCIP,
        PPA_SHOW_FIRSTUSING_TIP_MANUALINPUT,
        PPA_SHOW_FIRSTUSING_TIP_DEVICELIST,
        CLOUD_SIGNIN_REMEMBER_EMAIL,
        CLOUD_SIGNIN_REMEMBERED_EMAILADDRESS,
        CLOUD_AUTO_DISCONNECT_WHEN_STOPCONTENT,
        LAUNCH_MODE,
    }
}
