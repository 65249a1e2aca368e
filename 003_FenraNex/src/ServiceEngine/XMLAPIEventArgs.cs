using System;
using RealPresenceDesktop.XMLAPI.schema;
using RealPresenceContent.Utilities;
using RealPresenceDesktop.XMLAPI.request;

namespace RealPresenceContent.ServiceEngine
{
    public class ResolutionChangedEventArgs : EventArgs
    {
        public ResolutionChangedEventArgs(ResolutionChangedReq req)
        {
            Resolution = req;
        }

        /// <summary>
        /// The resolution request that triggers the event.
        /// </summary>
        public ResolutionChangedReq Resolution { get; private set; }
    }

    public class ContentStatusChangedEventArgs : EventArgs
    {
        public ContentStatusChangedEventArgs(SetContentStatusReq req)
        {
            ContentStatus = req;
        }

        /// <summary>
        /// The content status request that triggers the event.
        /// </summary>
        public SetContentStatusReq ContentStatus { get; private set; }
    }

    public class VideoSourceChangedEventArgs : EventArgs
    {
        public VideoSourceChangedEventArgs(VideoInputDevice[] sources)
        {
            NewSources = sources;
        }

        /// <summary>
        /// Changed sources of video inputs.
        /// </summary>
        public VideoInputDevice[] NewSources { get; private set; }
    }

    public class AudioInputSourceChangedEventArgs : EventArgs
    {
        public AudioInputSourceChangedEventArgs(AudioInputDevice[] sources)
        {
            NewSources = sources;
        }

        /// <summary>
        /// Changed sources of audio inputs.
        /// </summary>
        public AudioInputDevice[] NewSources { get; private set; }
    }
}
