using System;
using System.Collections.Generic;

namespace RealPresenceContent.Model.Hendrix
{
    /// <summary>
    /// The answer of HendrixManager.AsyncGetHendrixInfo.
    /// </summary>
    public delegate void AsyncGetHendrixInfoResultCallback(HendrixInfo hendrixInfo);

    /// <summary>
    /// The room devices found by their iBeacons.
    /// </summary>
    public class HendrixListEventArgs : EventArgs
    {
        /// <summary>
        /// The list is stored by reference; HendrixManager passes its own detected-device list, so
        /// handlers see later in-place updates to those entries.
        /// </summary>
        public HendrixListEventArgs(List<HendrixInfo> hendrixList)
        {
            HendrixList = hendrixList;
        }

        public List<HendrixInfo> HendrixList { get; private set; }
    }

    /// <summary>
    /// The layout websocket could not open while a cloud file is shared (no toolbar to hide the layout buttons on).
    /// </summary>
    public class OpenWebSocketForCloudEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A shared cloud file's panel changed state on the room device.
    /// </summary>
    public class CloudFileEventArgs : EventArgs
    {
        /// <summary>
        /// restorable reports whether the room device says the panel can be restored; for a single
        /// panel it also decides the switch button's enabled state.
        /// </summary>
        public CloudFileEventArgs(string fileId, PanelViewState state, bool restorable)
        {
            StateChangedFileId = fileId;
            CurrentState = state;
            CurrentRestorable = restorable;
        }

        public string StateChangedFileId { get; private set; }

        public PanelViewState CurrentState { get; private set; }

        public bool CurrentRestorable { get; private set; }
    }

    /// <summary>
    /// A shared cloud file's second layout button is to be enabled or disabled.
    /// </summary>
    public class CloudFileSwitchBtnEnableEventArgs : EventArgs
    {
        /// <summary>
        /// enableState is sent in the same call as the matching CloudFileEventArgs, right after it.
        /// </summary>
        public CloudFileSwitchBtnEnableEventArgs(string fileId, bool enableState)
        {
            FileId = fileId;
            EnableState = enableState;
        }

        public string FileId { get; private set; }

        public bool EnableState { get; private set; }
    }

    /// <summary>
    /// The locally shared content's panel changed state on the room device.
    /// </summary>
    public class LocalFileEventArgs : EventArgs
    {
        /// <summary>
        /// The same args type serves both the content-panel event and the toolbar event, which are
        /// raised with equal values.
        /// </summary>
        public LocalFileEventArgs(PanelViewState state, bool restorable)
        {
            CurrentState = state;
            CurrentRestorable = restorable;
        }

        public PanelViewState CurrentState { get; private set; }

        public bool CurrentRestorable { get; private set; }
    }

    /// <summary>
    /// The locally shared content's second layout button is to be enabled or disabled.
    /// </summary>
    public class LocalFileSwitchBtnEnableEventArgs : EventArgs
    {
        /// <summary>
        /// Raised twice per change, once for the panel and once for the toolbar.
        /// </summary>
        public LocalFileSwitchBtnEnableEventArgs(bool enableState)
        {
            EnableState = enableState;
        }

        public bool EnableState { get; private set; }
    }
}
