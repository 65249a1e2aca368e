namespace RealPresenceContent.Model.Orion
{
    /// <summary>
    /// The values of IE's FEATURE_BROWSER_EMULATION for the app's WebBrowser (the Orion sign-in page).
    /// </summary>
    public enum BrowserEmulationVersion
    {
        /// <summary>
        /// Default means the app has no value of its own; SetBrowserEmulationVersion deletes the
        /// value instead of storing 0.
        /// </summary>
        Default = 0,
        Version11Edge = 11001
    }

    /// <summary>
    /// The nShowCmd values of ShellExecute.
    /// </summary>
    public enum ShowCommands
    {
        SW_HIDE = 0
    }
}
