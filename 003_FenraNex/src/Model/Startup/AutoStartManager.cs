/*
 * CheckAutoStartState always returns true without reading any setting, and the setting-change
 * handler has an empty body.
 */
using System;
using RealPresenceContent.Utilities;
using RealPresenceContent.Model;
using RealPresenceContent.ServiceEngine;

namespace RealPresenceContent.Model.Startup
{
    internal class AutoStartManager
    {
        public bool CheckAutoStartState()
        {
            return true;
        }
        void OnAutoStartSettingChanged(object sender, EventArgs args)
        {

        }
    }
}
