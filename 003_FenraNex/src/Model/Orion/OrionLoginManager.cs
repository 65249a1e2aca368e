/*
 * Wraps the Orion service engine, which it takes from the ServiceEngineFactory singleton in its
 * constructor. It pins the browser emulation mode for FenraNex.exe in the current user's registry,
 * and it asks the engine whether a newer build exists, returning that build's version and download
 * link.
 */
using RealPresenceContent.Utilities;

namespace RealPresenceContent.Model.Orion
{
    internal class OrionLoginManager : IOrionLoginManager
    {
        private const string APPLICATION_NAME = @"FenraNex.exe";

        public OrionLoginManager()
        {
            m_orionEngine = ServiceEngine.ServiceEngineFactory.Instance().GetOrionEngine();
        }

        public void SetBrowserEmulationVersion()
        {
            // The result of the registry update is not used here; IEHelper only logs failures.
            IEHelper.SetBrowserEmulationVersion(APPLICATION_NAME, BrowserEmulationVersion.Version11Edge);
        }

        public void PrepareTrustedSite()
        {
        }
		
        /// <summary>
        /// Both out values start empty and stay empty when the engine reports no upgrade. The
        /// engine's boolean alone decides the return value, and no versions are compared here. On
        /// an upgrade, the response text is parsed into CheckUpdateResponse and its version and
        /// URL.https are copied out.
        /// </summary>
        public bool CheckUpdate(string currentVersion, out string newerVersion, out string newerPackageUrl)
        {
            bool hasUpgrade = false;
            newerVersion = string.Empty;
            newerPackageUrl = string.Empty;
			
            string checkUpdateResult = string.Empty;
            if (m_orionEngine.CheckUpgrade("FenraNex for Win", currentVersion, out checkUpdateResult))
            {
                hasUpgrade = true;
                JsonData.CheckUpdateResponse checkUpdateResponse = JsonHelper.ParseDetailResponse(checkUpdateResult, typeof(JsonData.CheckUpdateResponse)) as JsonData.CheckUpdateResponse;
                newerVersion = checkUpdateResponse.version;
                newerPackageUrl = checkUpdateResponse.URL.https;
            }
			
            return hasUpgrade;
        }

        private ServiceEngine.IOrionEngine m_orionEngine = null;
    }
}
