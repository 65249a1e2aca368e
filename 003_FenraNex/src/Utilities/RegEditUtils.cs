using System;
using System.IO;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace RealPresenceContent.Utilities
{
    public class RegEditUtils
    {
        /// <summary>
        /// Registers a URL protocol under HKEY_CURRENT_USER so that links with that scheme start
        /// the given program. Write failures are only logged and the remaining values are still
        /// written.
        /// </summary>
        private static void EnableProtocolSupportInRegistry(string protocol, string command)
        {
            // first: Check if key exists
            // HKEY_CURRENT_USER\Software\Classes\pano-start-call\shell\open\command == command
            string SubKey = @"Software\Classes\" + protocol + @"\shell\open\command";
            // An empty value name addresses the key's default value.
            string ValueNameKey_1 = "";
            // Example: command app.exe gives "app.exe" "%1" with the quotes kept, so paths with
            // spaces survive and the URL arrives as one argument.
            string ValueDataKey_1 = "\"" + command + "\" \"%1\"";
            // Only the command value is checked, and it is written last. A run that stopped before
            // reaching it is therefore redone in full on the next call.
            if (CheckCurrentRegString(Registry.CurrentUser, SubKey, ValueNameKey_1, ValueDataKey_1) == true)
            {
                // The protocol is already registered
                return;
            }
            SubKey = @"Software\Classes\" + protocol;
            ValueNameKey_1 = "";
            ValueDataKey_1 = "URL:" + protocol + " Protocol";
            if (GenericRegWriteString(Registry.CurrentUser, SubKey, ValueNameKey_1, ValueDataKey_1) == false)
            {
                LogManager.Debug("EnableProtocolSupportInRegistry -- Protocol:{0} Registry key:{1} set fails", protocol, ValueNameKey_1);
            }

            ValueNameKey_1 = "EditFlags";
            // Written as a four-byte binary value, not as a string or DWORD.
            byte[] lpData = { 0x02, 0x00, 0x00, 0x00 };
            if (GenericRegWriteBinary(Registry.CurrentUser, SubKey, ValueNameKey_1, lpData) == false)
            {
                LogManager.Debug("EnableProtocolSupportInRegistry -- Protocol:{0} Registry key:{1} set fails", protocol, ValueNameKey_1);
            }

            // This value must exist, even empty, for the key to be treated as a URL protocol
            // rather than a plain file class.
            ValueNameKey_1 = "URL Protocol";
            ValueDataKey_1 = "";
            if (GenericRegWriteString(Registry.CurrentUser, SubKey, ValueNameKey_1, ValueDataKey_1) == false)
            {
                LogManager.Debug("EnableProtocolSupportInRegistry -- Protocol:{0} Registry key:{1} set fails", protocol, ValueNameKey_1);
            }

            SubKey = @"Software\Classes\" + protocol + @"\DefaultIcon";
            ValueNameKey_1 = "";
            // The trailing ,0 selects the first icon inside the program file.
            ValueDataKey_1 = "\"" + command + "\",0";
            if (GenericRegWriteString(Registry.CurrentUser, SubKey, ValueNameKey_1, ValueDataKey_1) == false)
            {
                LogManager.Debug("EnableProtocolSupportInRegistry -- Protocol:{0} Registry key:{1} set fails", protocol, ValueNameKey_1);
            }

            SubKey = @"Software\Classes\" + protocol + @"\shell\open\command";
            ValueNameKey_1 = "";
            ValueDataKey_1 = "\"" + command + "\" \"%1\"";
            if (GenericRegWriteString(Registry.CurrentUser, SubKey, ValueNameKey_1, ValueDataKey_1) == false)
            {
                LogManager.Debug("EnableProtocolSupportInRegistry -- Protocol:{0} Registry key:{1} set fails", protocol, ValueNameKey_1);
            }
        }

        /// <summary>
        /// Remove the protocol support from the registry
        /// Remove the protocol SubKey tree from CURRENT_USER registry hive
        /// </summary>
        /// <param name="protocol"></param>
        public static void DisableProtocolSupportInRegistry(string protocol)
        {
            // We clear the protocol key from HKEY_CURRENT_USER only
            string SubKey = @"Software\Classes\" + protocol;
            // DeleteSubKeyTree throws ArgumentException when the key does not exist, so calling
            // this twice fails on the second call.
            Registry.CurrentUser.DeleteSubKeyTree(SubKey);
        }

        /// <summary>
        /// Returns 0 when either the key or the TabletMode value is absent.
        /// </summary>
        public static int GetTabletModeFlagInRegistry()
        {
            int tabletMode = 0;
            // HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\ImmersiveShell
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\ImmersiveShell");
            if (key != null)
            {
                tabletMode = (int)key.GetValue("TabletMode", 0);
                key.Close();
            }
            return tabletMode;
        }

        /// <summary>
        /// Check the string value of key path, inside the given hKey
        /// </summary>
        /// <param name="hKey">The regsitry hive we are working with</param>
        /// <param name="subKey">The key path</param>
        /// <param name="valueName">The value name</param>
        /// <param name="value">The value we believe it to be</param>
        /// <returns>True if the function succeeds; otherwise, false</returns>
        private static bool CheckCurrentRegString(RegistryKey hKey, string subKey, string valueName, string value)
        {
            bool flgCompareResult = false;

            RegistryKey rkSubKey = hKey.OpenSubKey(subKey, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.QueryValues);
            if (rkSubKey == null)
            {
                return flgCompareResult;
            }

            // Read before the try block, so exceptions from this read are not caught here.
            string curValue = (string)rkSubKey.GetValue(valueName);
            try {
                if ((rkSubKey.GetValueKind(valueName) == RegistryValueKind.String) &&
                    value.Equals(curValue))
                {
                    flgCompareResult = true;
                }
            }
            catch (System.UnauthorizedAccessException ex)
            {
                LogManager.Error("UnauthorizedAccessException: {0}", ex);
            }
            catch (System.Security.SecurityException ex)
            {
                LogManager.Error("failed to get register item.");
                LogManager.Error("SecurityException: {0}", ex);
            }
            catch (ObjectDisposedException ex)
            {
                LogManager.Error("ObjectDisposedException: {0}", ex);
            }
            catch (System.IO.IOException ex)
            {
                LogManager.Error("ObjectDisposedException: {0}", ex);
            }
            catch (Exception ex)//The try block threw an exception. 
            {
                LogManager.Error("Unknown Exception : {0}", ex);
            }
            finally
            {
                // Runs on every path past the null check, so the opened key is always closed.
                rkSubKey.Close();
            }

            return flgCompareResult;
        }

        /// <summary>
        /// Write string value to a key inside a divided hive
        /// If the key does not exist, create it
        /// </summary>
        /// <param name="hKey"> A registry hive, e.g. HKEY_USERS </param>
        /// <param name="szSubKey">Registry Key into which we create and modify the string</param>
        /// <param name="ValueNameKey_1">Registry Key where we store and modify the ValueDataKey_1
        /// in lpSubKey</param>
        /// <param name="ValueDataKey_1">The string value to write</param>
        /// <returns>False if the arguments are invalid or the value cannot be written</returns>
        private static bool GenericRegWriteString(RegistryKey hKey, string szSubKey, string ValueNameKey_1, string ValueDataKey_1)
        {
            if (hKey == null ||
                String.IsNullOrEmpty(szSubKey) ||
                ValueNameKey_1 == null ||
                ValueDataKey_1 == null)
            {
                return false;
            }
            RegistryKey retKey = hKey.CreateSubKey(szSubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

            try
            {
                if (retKey != null)
                {
                    retKey.SetValue(ValueNameKey_1, ValueDataKey_1, RegistryValueKind.String);
                }
            }
            catch (UnauthorizedAccessException)
            {
                LogManager.Debug("GenericRegWriteString -- Registry SetValue exception");
                return false;
            }
            finally
            {
                if (retKey != null)
                {
                    retKey.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Write binary value to a key inside a divided hive
        /// If the key does not exist, create it
        /// </summary>
        /// <param name="hKey"> A registry hive, e.g. HKEY_USERS </param>
        /// <param name="szSubKey">Registry Key into which we create and modify the value</param>
        /// <param name="ValueNameKey_1">Registry Key where we store and modify the lpData
        /// in lpSubKey</param>
        /// <param name="lpData">The binary value to write</param>
        /// <returns>False if the arguments are invalid or the value cannot be written</returns>
        private static bool GenericRegWriteBinary(RegistryKey hKey, string szSubKey, string ValueNameKey_1, byte[] lpData)
        {
            if (hKey == null ||
                String.IsNullOrEmpty(szSubKey) ||
                ValueNameKey_1 == null ||
                lpData.Length == 0)
            {
                return false;
            }
            
            RegistryKey retKey = hKey.CreateSubKey(szSubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            
            try
            {
                if (retKey != null)
                {
                    retKey.SetValue(ValueNameKey_1, lpData, RegistryValueKind.Binary);
                }
            }
            catch (UnauthorizedAccessException)
            {
                LogManager.Debug("GenericRegWriteBinary -- Registry SetValue exception");
                return false;
            }
            finally
            {
                if (retKey != null)
                {
                    retKey.Close();
                }
            }
            return true;
        }
    }

}
