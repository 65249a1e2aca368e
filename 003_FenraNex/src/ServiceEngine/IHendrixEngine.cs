/*
 * REST and WebSocket calls to a device addressed by IP plus API path. Most calls return the
 * response body through an out string. The Ex variant also outputs the HTTP status, EndSession and
 * GetPanoContentSavingAvailableFlag return the status directly, and AsyncGetHendrixInfoEx hands
 * the body to a callback.
 */
using System;
using System.Net;

namespace RealPresenceContent.ServiceEngine
{
    public interface IHendrixEngine
    {
        bool GetHendrixInfo(string ip, string restApiUrl, string requestData, out string responseMessage);

        bool GetHendrixInfoEx(string ip, string restApiUrl, string requestData, out string responseMessage, out HttpStatusCode retCode);

        void GetHendrixCurrentVersion(string ip, string restApiUrl, out string responseMessage);

        void AsyncGetHendrixInfoEx(string ip, string restApiUrl, string requestData, Action<string> resultCallback);

        void GetContentLayoutStates(string ip, string restApiUrl, string requestData, out string responseMessage);

        void SetContentLayoutState(string ip, string restApiUrl, string requestData, out string responseMessage);

        HttpStatusCode EndSession(string ip, string restApiUrl, out string responseMessage);

        HttpStatusCode GetPanoContentSavingAvailableFlag(string ip, string restApiUrl, out string responseMessage);

        /// <summary>
        /// Takes no IP, unlike the other REST calls here.
        /// </summary>
        void TriggerPin(string restApiUrl, string requestData);

        void OpenWebSocket();

        void CloseWebSocket();

        event EventHandler<LayoutInfoEventArgs> LayoutInfoNotified;
        event EventHandler<OpenWebSocketEventArgs> OpenWebSocketErrorNotified;
    }
}
