/*
 * Defines the event-argument types that carry data for change notifications on devices, video,
 * mute, layout, content and login. Each class takes its data in its constructor and exposes it
 * through properties, or in one case a public field. Most setters are private, so values are fixed
 * after construction. The video render, MP2UI and login failure types can be changed by any
 * handler, and later handlers see the change.
 */
using System;
using XMLAPI = RealPresenceDesktop.XMLAPI;

namespace RealPresenceContent.ServiceEngine
{
    public class AudioOutputSourceChangedEventArgs : EventArgs
    {
        public AudioOutputSourceChangedEventArgs(XMLAPI.schema.AudioOutputDevice[] sources)
        {
            // Only the array reference is stored, so later changes the raiser makes to the array's
            // elements show through NewSources. A null array is kept as null.
            NewSources = sources;
        }
        public XMLAPI.schema.AudioOutputDevice[] NewSources { get; private set; }
    }

    public class MonitorInputsChangedEventArgs : EventArgs
    {
        public MonitorInputsChangedEventArgs(XMLAPI.schema.Monitor[] monitor)
        {
            Monitors = monitor;
        }
        public XMLAPI.schema.Monitor[] Monitors { get; private set; }
    }

    public class VideoRenderInfoChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The parameters come in the order ssrc, surface, frameReadyEvent, lockObject, windowId,
        /// but the body assigns them in a different order. Four ints can be swapped at a call site
        /// without a compile error, so callers must match this order.
        /// </summary>
        public VideoRenderInfoChangedEventArgs(
            int ssrc, int surface, int frameReadyEvent, int lockObject, XMLAPI.schema.WindowId windowId)
        {
            SSRC = ssrc;
            Surface = surface;
            FrameReadyEvent = frameReadyEvent;
            WindowId = windowId;
            LockObject = lockObject;
        }

        /// <summary>
        /// Unlike most types here, these setters are public, so any handler can overwrite a value
        /// after the event is raised.
        /// </summary>
        public int SSRC { get; set; }
        public int Surface { get; set; } 
        public int FrameReadyEvent { get; set; } 
        public int LockObject { get; set; } 
        public XMLAPI.schema.WindowId WindowId { get; set; }
    }


    public class FeccFlagChangedEventArgs : EventArgs
    {
        public FeccFlagChangedEventArgs(XMLAPI.request.SetFeccFlag2UIReq req )
        {
            // Only bFlag is copied and the rest of the request is dropped. A null req throws
            // NullReferenceException here.
            FeccFlag = req.bFlag; 
        }        
        public bool FeccFlag { get; private set; }
    }

    public class AudioOnlyChangedEventArgs : EventArgs
    {
        public AudioOnlyChangedEventArgs(string id, bool flag)
        {
            TerminalID = id;
            Flag = flag;
        }
        public string TerminalID { get; private set; }
        public bool Flag { get; private set; }
    }

    public class SVCRefreshLayoutEventArgs : EventArgs
    {
        public SVCRefreshLayoutEventArgs(XMLAPI.request.SVCRefreshLayoutReq req)
        {
            // Keeps the whole request object rather than copying fields out of it, so handlers
            // read whatever the request holds when they run.
            Request = req;
        }
        public XMLAPI.request.SVCRefreshLayoutReq Request { get; private set; }
    }

    public class SVCActivespeakerChangedEventArgs : EventArgs
    {
        public SVCActivespeakerChangedEventArgs(Int32 ssrc, bool isActive)
        {
            SSRC = ssrc;
            IsActive = isActive;
        }
        public Int32 SSRC { get; private set; }
        public bool IsActive { get; private set; }
    }

    public class ChannelStatusChangedEventArgs : EventArgs
    {
        public ChannelStatusChangedEventArgs(XMLAPI.schema.SvcVideoChannelParam status)
        {
            Status = status;
        }
        public XMLAPI.schema.SvcVideoChannelParam Status { get; private set; }
    }

    public class SystemMuteStatusChangedEventArgs : EventArgs
    {
        public SystemMuteStatusChangedEventArgs(
                XMLAPI.schema.SystemMuteDevice device, bool muted)
        {
            Device = device;
            Muted = muted;
        }
        public XMLAPI.schema.SystemMuteDevice Device{ get; private set; }
        public bool Muted{ get; private set; }
    }

    public class AECStatusChangedEventArgs : EventArgs
    {
        public AECStatusChangedEventArgs(XMLAPI.schema.AECStatus aecStatus)
        {
            Status = aecStatus;
        }
        public XMLAPI.schema.AECStatus Status{ get; private set; }
    }

    public class ContentChangedEventArgs : EventArgs
    {
        public ContentChangedEventArgs(bool changeFlag)
        {
            ChangeFlag = changeFlag;
        }
        public bool ChangeFlag{get; private set;}
    }
    
    public class MP2UIEventArgs : EventArgs
    {
        /// <summary>
        /// Public mutable field: a handler that reassigns it changes the value every later handler
        /// reads.
        /// </summary>
        public string m_value;
        public MP2UIEventArgs(string value) { m_value = value; }
    }

    public class YouAreMutedChangedEventArgs : EventArgs
    {
        public bool IsUrMuted { get; private set; }
        public YouAreMutedChangedEventArgs(bool muted)
        {
            IsUrMuted = muted;
        }
    }

    public class LoginFailEventArgs : EventArgs
    {
        string m_error;

        public LoginFailEventArgs(string _error)
        {
            // Goes through the setter. m_error starts as null, so a null argument leaves it null.
            Error = _error;
        }
        public string Error
        {
            get { return m_error; }
            set
            {
                // Assigning an equal value leaves the field untouched, and the result is the same
                // as assigning it.
                if (m_error != value)
                {
                    m_error = value;
                }
            }
        }
    }
}
