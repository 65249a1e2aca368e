/*
 * Hendrix device contract shared by the model and the views: ModuleContext.Initialize creates a
 * HendrixManager for it on the UI thread and exposes it as ModuleContext.Instance.HendrixManager.
 * Discovery results arrive through HendrixDetected and layout changes through the file events,
 * while the query methods take the device address and, where they ask for one, its PIN.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace RealPresenceContent.Model.Hendrix
{
    /// <summary>
    /// The Hendrix (Pano) room devices: found by their iBeacons, asked and controlled over their REST API, and their
    /// layout followed over the layout websocket.
    /// </summary>
    public interface IHendrixManager
    {
        event EventHandler<HendrixListEventArgs> HendrixDetected;
        event EventHandler<OpenWebSocketForCloudEventArgs> OpenWebSocketForCloudErrorNotified;
        event EventHandler<CloudFileEventArgs> CloudFileStateChangeDetected;
        event EventHandler<CloudFileSwitchBtnEnableEventArgs> CloudFileSwitchBtnEnableStateChangeDetected;
        event EventHandler<LocalFileEventArgs> LocalFileStateChangeDetected;
        /// <summary>
        /// Carries the same LocalFileEventArgs as LocalFileStateChangeDetected, so handlers can
        /// tell the toolbar case apart only by which event fired.
        /// </summary>
        event EventHandler<LocalFileEventArgs> LocalFileToolBarStateChangeDetected;
        event EventHandler<LocalFileSwitchBtnEnableEventArgs> LocalFileSwitchBtnEnableStateChangeDetected;
        event EventHandler<LocalFileSwitchBtnEnableEventArgs> LocalFileToolBarSwitchBtnEnableStateChangeDetected;
        event EventHandler<EventArgs> EndSessionSucceed;

        List<HendrixInfo> DectedHendixInfoList { get; }

        HttpStatusCode LastHttpErrCode { get; }

        void StartBeaconDetect();

        void StopBeaconDetect();

        HendrixInfo GetHendrixInfo(string ipAddress);

        /// <summary>
        /// Gives its result through the callback rather than a return value, unlike GetHendrixInfo
        /// for the same address.
        /// </summary>
        void AsyncGetHendrixInfo(string ipAddress, AsyncGetHendrixInfoResultCallback resultCallback);

        void TriggerPin(string hendrixIp);

        ContentLayoutState GetContentLayoutState(string ip, string id, PanelViewState state, string pinCode);

        string GetHendrixCurrentVersion(string ip);

        void SetContentLayoutState(string ip, string[] id, PanelActions action, string pinCode);

        bool EndSession(string ip, string pinCode, out HttpStatusCode statusCode);

        bool GetPanoContentSavingAvailableFlag(string ip, string pinCode);

        string GetUserNameForPair();

        void OpenWebSocket();

        void CloseWebSocket();
    }
}
