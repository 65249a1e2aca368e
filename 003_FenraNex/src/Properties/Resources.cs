namespace RealPresenceContent.Properties
{
    /// <summary>
    /// The application's fixed resources read by name: the user guide the help buttons open.
    /// </summary>
    internal static class Resources
    {
        internal static string HelpLink
        {
            get { return "http://downloads.vendor.example/docs/desktop_user_guide.pdf"; }
        }
    }
}
