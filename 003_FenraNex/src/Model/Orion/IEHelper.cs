/*
 * Adjusts per-user Internet Explorer settings for this process: it clears browsing data through
 * the Internet Options control panel entry, reports the WebBrowser control's major version, pins
 * the document mode of a named executable through FEATURE_BROWSER_EMULATION, and adds servers to
 * the Trusted Sites or Local Intranet zone. All registry work goes to HKEY_CURRENT_USER. Zone
 * additions branch on whether the address parses as an IP: IP addresses go to a numbered slot
 * under ZoneMap\Ranges found by GetRangeKey, and host names go under ZoneMap\Domains. Both paths
 * end by writing the zone code under the "*" value, and GetOrCreateSubKey opens or creates every
 * key on the way.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.Model.Orion
{
    public class IEHelper
    {
        [DllImport("shell32.dll", EntryPoint = "ShellExecute", CharSet = CharSet.Auto)]
        private static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowCommands nShowCmd);

        /// <summary>
        /// Clear the cookies of IE.
        /// </summary>
        public static void ClearCookie()
        {
            // rundll32 runs the control panel entry in a separate, hidden process. ShellExecute
            // returns once it is launched, so clearing may still be running when this method
            // returns, and the returned handle is not checked.
            ShellExecute(IntPtr.Zero, "open", "rundll32.exe", " InetCpl.cpl,ClearMyTracksByProcess 2", "", ShowCommands.SW_HIDE);
        }

        /// <summary>
        /// Created on the first call and kept for the life of the process, so later version queries
        /// reuse the same control.
        /// </summary>
        private static System.Windows.Forms.WebBrowser ieBrowser = null;
        /// <summary>
        /// Reads the version from the WebBrowser control, which hosts the installed browser engine.
        /// The control is an ActiveX host, so the first call has to come from an STA thread.
        /// </summary>
        public static int GetIEMajorVersion()
        {
            if (ieBrowser == null)
            {
                ieBrowser = new System.Windows.Forms.WebBrowser();
            }
			
            return ieBrowser.Version.Major;
        }

        /// <summary>
        /// Under this key each value name is an executable file name, and its DWORD data selects
        /// the document mode the hosted browser uses for that program.
        /// </summary>
        private const string BROWSER_EMULATION_KEY = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        /// <summary>
        /// Returns true when the stored value already equals the request, and also after a
        /// successful write or delete. It returns false only when the key can't be opened or a step
        /// throws, and both cases are logged.
        /// </summary>
        public static bool SetBrowserEmulationVersion(string applicationName, BrowserEmulationVersion browserEmulationVersion)
        {
            LogManager.DebugMethodEnter();
            bool result = true;
			
            try
            {
                // Skips the write when the value already matches, so calling this on every start
                // leaves the registry untouched after the first time.
                if (GetBrowserEmulationVersion(applicationName) != browserEmulationVersion)
                {
                    RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(BROWSER_EMULATION_KEY, true);

                    if (registryKey == null)
                    {
                        // The handle from CreateSubKey is closed straight away and the key is
                        // reopened with write access, so the existing-key and new-key cases share
                        // one path below.
                        Registry.CurrentUser.CreateSubKey(BROWSER_EMULATION_KEY).Close();
                        registryKey = Registry.CurrentUser.OpenSubKey(BROWSER_EMULATION_KEY, true);
                    }

                    if (registryKey != null)
                    {
                        using (registryKey)
                        {
                            // Default is not stored: asking for it removes the program's value,
                            // and the false argument keeps DeleteValue from throwing when no value
                            // exists.
                            if (browserEmulationVersion != BrowserEmulationVersion.Default)
                            {
                                registryKey.SetValue(applicationName, (int)browserEmulationVersion, RegistryValueKind.DWord);
                            }
                            else
                            {
                                registryKey.DeleteValue(applicationName, false);
                            }
                        }
                    }
                    else
                    {
                        result = false;
                        LogManager.Error(string.Format("[RPWS] The registry key {0} is null.", BROWSER_EMULATION_KEY));
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                LogManager.Exception(ex);
            }
			
            LogManager.DebugMethodExit();
            return result;
        }
		
        /// <summary>
        /// Returns Default when the key or the value is absent or when reading it throws. The
        /// stored number is cast to the enum without checking that it names a member.
        /// </summary>
        private static BrowserEmulationVersion GetBrowserEmulationVersion(string applicationName)
        {
            LogManager.DebugMethodEnter();
            BrowserEmulationVersion result = BrowserEmulationVersion.Default;
			
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(BROWSER_EMULATION_KEY, false))
                {
                    if (key != null)
                    {
                        object value = key.GetValue(applicationName, null);

                        if (value != null)
                        {
                            result = (BrowserEmulationVersion)Convert.ToInt32(value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
			
            LogManager.DebugMethodExit();
			
            return result;
        }
		
        private const string ZONE_MAP_DOMAINS_KEY = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains";
        private const string RANGES_KEY = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Ranges";
        /// <summary>
        /// Zone codes written as the DWORD under "*": TRUSTED_LOCAL_INTRANET_CODE selects Local
        /// Intranet and TRUSTED_SITE_CODE selects Trusted Sites.
        /// </summary>
        private const int TRUSTED_LOCAL_INTRANET_CODE = 1;
        private const int TRUSTED_SITE_CODE = 2;
        private const string ALL_PROTOCOL = "*";
        /// <summary>
        /// Value name under a Range slot that holds the IP address the slot covers; GetRangeKey
        /// matches on it to reuse a slot.
        /// </summary>
        private const string RANGE_ADDRESS = ":Range";

        public static void AddTrustedSite(String address)
        {
            if (!String.IsNullOrEmpty(address))
            {
                IPAddress ipAddress;

                if (IPAddress.TryParse(address, out ipAddress))
                {
                    AddTrustedIpAddress(ipAddress.ToString(), TRUSTED_SITE_CODE);
                }
                else
                {
                    AddTrustedDomainName(address, TRUSTED_SITE_CODE);
                }
            }
        }

        /// <summary>
        /// Same split as AddTrustedSite, but host names go through AddTrustedLocalIntranet, which
        /// writes at the domain level rather than per subdomain.
        /// </summary>
        public static void AddLocalIntranet(String address)
        {
            if (!String.IsNullOrEmpty(address))
            {
                IPAddress ipAddress;

                if (IPAddress.TryParse(address, out ipAddress))
                {
                    AddTrustedIpAddress(ipAddress.ToString(), TRUSTED_LOCAL_INTRANET_CODE);
                }
                else
                {
                    AddTrustedLocalIntranet(address, TRUSTED_LOCAL_INTRANET_CODE);
                }
            }
        }

        /// <summary>
        /// A two-label host such as "example.com" gets Domains\example.com. A three-label host such
        /// as "meet.example.com" also gets Domains\example.com, with no subkey for "meet", so the
        /// whole parent domain enters the zone. Any other label count is logged as unsupported. URI
        /// and registry errors are caught and logged, so the caller never sees a failure.
        /// </summary>
        private static void AddTrustedLocalIntranet(String address, int value)
        {
            try
            {
                Uri uri = new Uri(address);
                string hostname = uri.Host;

                string[] hostnameSplits = hostname.Split(new string[] { "." }, StringSplitOptions.None);

                if (hostnameSplits.Length == 2)
                {
                    string key = ZONE_MAP_DOMAINS_KEY + "\\" + hostname;
                    using (RegistryKey domainNameRegistryKey = GetOrCreateSubKey(Registry.CurrentUser, key))
                    {
                        SetDomainNameValue(domainNameRegistryKey, value);
                    }
                }
                else if (hostnameSplits.Length == 3)
                {
                    string key = ZONE_MAP_DOMAINS_KEY + "\\" + hostnameSplits[1] + "." + hostnameSplits[2];
                    using (RegistryKey domainNameRegistryKey = GetOrCreateSubKey(Registry.CurrentUser, key))
                    {
                        SetDomainNameValue(domainNameRegistryKey, value);
                    }
                }
                else
                {
                    LogManager.Error("Un-supported server address.");
                }

            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        /// <summary>
        /// Writes the zone code under "*" and the address under ":Range" every time, even when the
        /// slot already held both. Exceptions from here and from GetRangeKey are not caught, so
        /// they reach the public caller.
        /// </summary>
        private static void AddTrustedIpAddress(string ipAddress, int value)
        {
            using (RegistryKey rangeKey = GetRangeKey(ipAddress))
            {
                rangeKey.SetValue(ALL_PROTOCOL, value, RegistryValueKind.DWord);
                rangeKey.SetValue(RANGE_ADDRESS, ipAddress, RegistryValueKind.String);
            }
        }

        private static RegistryKey GetRangeKey(string ipAddress)
        {
            for (int rangeCount = 1; rangeCount < Int32.MaxValue; rangeCount++)
            {
                string key = RANGES_KEY + "\\" + "Range" + rangeCount;
                RegistryKey rangeKey = GetOrCreateSubKey(Registry.CurrentUser, key);

                object rangeValueObj = rangeKey.GetValue(RANGE_ADDRESS);

                if (rangeValueObj == null)
                {
                    return rangeKey;
                }
                else
                {
                    string rangeValue = Convert.ToString(rangeValueObj);

                    if (rangeValue == ipAddress)
                    {
                        return rangeKey;
                    }
                }
                rangeKey.Close();
            }

            throw new Exception("No range slot can be used.");
        }

        static void AddTrustedDomainName(String address, int value)
        {
            try
            {
                Uri uri = new Uri(address);
                string hostname = uri.Host;

                string[] hostnameSplits = hostname.Split(new string[] { "." }, StringSplitOptions.None);

                if (hostnameSplits.Length == 2)
                {
                    string key = ZONE_MAP_DOMAINS_KEY + "\\" + hostname;
                    using (RegistryKey domainNameRegistryKey = GetOrCreateSubKey(Registry.CurrentUser, key))
                    {
                        SetDomainNameValue(domainNameRegistryKey, value);
                    }
                }
                else if (hostnameSplits.Length == 3)
                {
                    string key = ZONE_MAP_DOMAINS_KEY + "\\" + hostnameSplits[1] + "." + hostnameSplits[2];
                    using (RegistryKey domainNameRegistryKey = GetOrCreateSubKey(Registry.CurrentUser, key))
                    {
                        string subDomainName = hostnameSplits[0];

                        using (RegistryKey subDomainRegistryKey = GetOrCreateSubKey(domainNameRegistryKey, subDomainName))
                        {
                            SetDomainNameValue(subDomainRegistryKey, value);
                        }
                    }
                }
                else
                {
                    LogManager.Error("Un-supported server address.");
                }

            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }
        }

        /// <summary>
        /// Writes only when "*" is absent or holds another number, so an existing matching entry is
        /// left as is. A "*" holding non-numeric text makes Convert.ToInt32 throw, and the domain
        /// callers catch and log that.
        /// </summary>
        private static void SetDomainNameValue(RegistryKey subDomainRegistryKey, int value)
        {
            object subDomainValueObj = subDomainRegistryKey.GetValue(ALL_PROTOCOL);

            if (subDomainValueObj == null || Convert.ToInt32(subDomainValueObj) != value)
            {
                subDomainRegistryKey.SetValue(ALL_PROTOCOL, value, RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Opens for writing first and creates only when that returns null. CreateSubKey builds any
        /// missing parents along a multi-level path such as Domains\example.com. The caller owns
        /// the returned key and must dispose it.
        /// </summary>
        private static RegistryKey GetOrCreateSubKey(RegistryKey parentKey, string subKeyPath)
        {
            RegistryKey subKey = parentKey.OpenSubKey(subKeyPath, true);

            if (subKey == null)
            {
                subKey = parentKey.CreateSubKey(subKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            return subKey;
        }

        /// <summary>
        /// Every member is static, so an instance carries no state.
        /// </summary>
        public IEHelper()
        {
        }
    }
}
