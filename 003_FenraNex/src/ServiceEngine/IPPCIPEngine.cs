/*
 * Contract to connect to a room endpoint over IP with credentials or over USB, share a monitor or
 * application as content at a frame rate, and read media statistics. Status changes arrive through
 * PPCIPStatusChanged, and the delegates below give the callback signatures.
 */
using System;
using System.Security;

namespace RealPresenceContent.ServiceEngine
{
    public enum ContentType
    {
        CONTENT_TYPE_MONITOR,
        CONTENT_TYPE_APPLICATION
    }

    public interface IPPCIPEngine
    {
        event EventHandler<PPCIPStatusChangedEventArgs> PPCIPStatusChanged;

        void ConnectPPCIPEndpoint(string userName, string password, string endpointIp);

        void ConnectHendrixEngpoint(string userName, string password, string endpointIp);

        void CancelConnect();

        void ShareContentToEndpoint(string contentHwnd, ContentType type, int framerate, bool isPano, int isRemotePlay);

        void StopShareContent();

        void DisconnectPPCIPEndpoint();

        bool IsOculus(string ip);

        void SetPPCIPChangeContentResolution(bool clearFirst);

        /// <summary>
        /// Width, height and frame rate are passed by ref, so the engine can write new values back
        /// into the caller's variables.
        /// </summary>
        bool UpdateMediaStatistics(ref short nWidth, ref short nHeight, ref int nFrameRate);

        void ConnectUSB(string devicePath);

        int GetCommMode(out string currentDriver);
    }

    internal delegate void OCULUS_PPCIPPlayCallback(string id, int type, int frameRate, short width, short height);
    internal delegate void PPCIPStatusChangeCallback(RealPresenceDesktop.XMLAPI.schema.PPCIPStatus status, RealPresenceDesktop.XMLAPI.schema.PPCIPError reason);
    internal delegate void OCULUS_PPCIPStopCallback();
    internal delegate void OCULUS_PPCIPReqKeyFrameCallBack();
    internal delegate void PPCIPLogCallback(int logLevel, string message);
}
