namespace RealPresenceContent.Model.Configuration
{
    /// <summary>
    /// The settings kept in the ConfigTable; each name is a row of its own.
    /// </summary>
    public enum ConfigType
    {
        PPA_SETTING_DOWNLOAD_LOCATION,
    }
}
