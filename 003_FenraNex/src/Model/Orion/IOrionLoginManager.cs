/*
 * Internal to the assembly; ModuleContext creates one and hands it to UpdateManager.
 */
namespace RealPresenceContent.Model.Orion
{
    internal interface IOrionLoginManager
    {
        void SetBrowserEmulationVersion();

        void PrepareTrustedSite();

        bool CheckUpdate(string currentVersion, out string newerVersion, out string newerPackageUrl);
    }
}
