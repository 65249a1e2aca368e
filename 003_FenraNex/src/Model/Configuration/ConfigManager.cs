/*
 * Keeps one shared instance that maps each ConfigType to a ConfigTable row keyed by the enum
 * member's name.
 */
using System.Collections.Generic;
using RealPresenceContent.ServiceEngine;

namespace RealPresenceContent.Model.Configuration
{
    /// <summary>
    /// Reads and writes the app's settings in the database's ConfigTable.
    /// </summary>
    public class ConfigManager
    {
        private static readonly ConfigManager _instance = new ConfigManager();

        public static ConfigManager Instance
        {
            get { return _instance; }
        }

        public string GetConfig(ConfigType type)
        {
            string value;
            // The settings come back as a dictionary on every call; for a name such as LAUNCH_MODE
            // with no row, TryGetValue leaves value null and null is returned.
            Dictionary<string, string> configs = DBManager.Instance.ConfigTable.GetConfig();
            configs.TryGetValue(type.ToString(), out value);
            return value;
        }

        public void SetConfig(ConfigType type, string value)
        {
            DBManager.Instance.ConfigTable.UpdateConfig(type.ToString(), value);
        }
    }
}
