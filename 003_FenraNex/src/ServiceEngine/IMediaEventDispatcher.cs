/*
 * Event-only source of media notifications: resolution, content status, monitor inputs, render
 * info, the FECC flag, active speaker, channel and AEC status, room device commands and MP2UI
 * messages.
 */
using System;

namespace RealPresenceContent.ServiceEngine
{
    public interface IMediaEventDispatcher
    {
        event EventHandler<ResolutionChangedEventArgs> ResolutionChanged;

        event EventHandler<ContentStatusChangedEventArgs> ContentStatusChanged;

        /// <summary>
        /// A plain EventHandler, so it carries no data beyond the sender.
        /// </summary>
        event EventHandler AppContentFileClosed;

        event EventHandler<MonitorInputsChangedEventArgs> MonitorInputsChanged;

        event EventHandler<VideoRenderInfoChangedEventArgs> VideoRenderInfoChanged;

        event EventHandler<FeccFlagChangedEventArgs> FeccFlagChanged;

        event EventHandler<SVCActivespeakerChangedEventArgs> SVCActivespeakerChanged;

        event EventHandler<ChannelStatusChangedEventArgs> ChannelStatusChanged;

        event EventHandler<AECStatusChangedEventArgs> AECStatusChanged;

        event EventHandler<RoomDeviceCommandReceivedEventArgs> RoomDeviceCommandReceived;

        event EventHandler<MP2UIEventArgs> MP2UIReceived;
    }
}
