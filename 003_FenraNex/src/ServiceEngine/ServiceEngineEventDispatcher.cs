/*
 * A singleton that collects notifications and status changes and replays them as typed events. The
 * sources are ServiceEngine.Instance and PholioEngine.Instance. Every incoming event goes into one
 * concurrent queue, and a background thread drains it. The thread posts each message to
 * UIDispatcher when one is set, or handles it on its own thread otherwise. NotificatonProcessor
 * matches the exact runtime type of the payload and raises the one event that belongs to it;
 * status changes are only logged. Start must run before anything is delivered. Stop only raises a
 * flag that makes the thread drop notifications, while status messages keep flowing.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows.Threading;
using RealPresenceDesktop.XMLAPI;
using RealPresenceContent.Utilities;
using RealPresenceDesktop.XMLAPI.request;

namespace RealPresenceContent.ServiceEngine
{
    internal class ServiceEngineEventDispatcher : IMediaEventDispatcher, IRoomControlEventDispatcher, IPholioEngineEventDispatcher
    {

        /// <summary>
        /// Pairs the original sender with its event args, so both cross to the processor thread as
        /// one queue item.
        /// </summary>
        private class ServiceEngineMessage
        {
            public ServiceEngineMessage(object sender, EventArgs e)
            {
                this.Sender = sender;
                this.Event = e;
            }
            public Object Sender { get; set; }
            public EventArgs Event { get; set; }
        }
        /// <summary>
        /// These delegate types let Dispatcher.BeginInvoke be handed a Delegate with the exact
        /// (sender, args) parameter list. The instances are created once, in the constructor.
        /// </summary>
        private delegate void NotificatonProcessorDelegate(object sender, ServiceEngineNotificationEventArgs eventArgs);
        private delegate void ServiceEngineStatusProcessorDelegate(object sender, ServiceEngineStatusEventArgs eventArgs);

        public event EventHandler<ResolutionChangedEventArgs> ResolutionChanged;
        public event EventHandler<ContentStatusChangedEventArgs> ContentStatusChanged;
        public event EventHandler AppContentFileClosed;
        public event EventHandler<MonitorInputsChangedEventArgs> MonitorInputsChanged;
        public event EventHandler<VideoRenderInfoChangedEventArgs> VideoRenderInfoChanged;
        public event EventHandler<FeccFlagChangedEventArgs> FeccFlagChanged;
        public event EventHandler<SVCActivespeakerChangedEventArgs> SVCActivespeakerChanged;
        public event EventHandler<ChannelStatusChangedEventArgs> ChannelStatusChanged;
        public event EventHandler<AECStatusChangedEventArgs> AECStatusChanged;
        public event EventHandler<RoomDeviceArrayUpdateEventArgs> RoomDeviceArrayUpdateReceived;
        public event EventHandler<RoomDeviceCommandReceivedEventArgs> RoomDeviceCommandReceived;
        public event EventHandler<MP2UIEventArgs> MP2UIReceived;
        public event EventHandler<CloudPairStatusChangedEventArgs> PairStatusChanged;
        public event EventHandler<HendrixStopSharingContentEventArgs> HendrixStopSharingContentEvent;
        public event EventHandler<HendrixEndSessionEventArgs> HendrixEndSessionEvent;

        /// <summary>
        /// Set this before messages arrive if handlers need the UI thread. Any message dequeued
        /// while it is null is handled on the processor thread, so handlers must not assume which
        /// thread calls them.
        /// </summary>
        public Dispatcher UIDispatcher { get; set; }
        public static ServiceEngineEventDispatcher Instance { get { return _instance; } }
        
        private ServiceEngine _engine;
        private ConcurrentQueue<ServiceEngineMessage> _messageQueue;
        private AutoResetEvent _messageReceivedEvent;
        private Thread _messageQueueProcessorThread;
        private bool _messageQueueProcessorStopped;
        private NotificatonProcessorDelegate NotificatonProcess;
        private ServiceEngineStatusProcessorDelegate ServiceEngineStatusProcess;
        
        /// <summary>
        /// Created by the static initializer the first time the type is used. Its constructor
        /// subscribes to the engines at that moment, so events raised before then are never seen
        /// here.
        /// </summary>
        private static ServiceEngineEventDispatcher _instance = new ServiceEngineEventDispatcher();

        /// <summary>
        /// Subscribes and prepares the thread but does not start it. Queued messages wait until
        /// Start is called.
        /// </summary>
        private ServiceEngineEventDispatcher()
        {
            this._engine = ServiceEngine.Instance;
            this._messageQueue = new ConcurrentQueue<ServiceEngineMessage>();
            this._messageReceivedEvent = new AutoResetEvent(false);
            this._messageQueueProcessorThread = new Thread(MessageQueueProcessor);
            this._messageQueueProcessorThread.IsBackground = true;
            this._messageQueueProcessorThread.Name = "UIMessageQueueProcessor";
            // One handler serves every source and both args types. The kind of message is sorted
            // out later on the processor thread by checking GetType.
            this._engine.NotificationReceived += EnqueueEventArgs;
            this._engine.StatusChanged += EnqueueEventArgs;
            PholioEngine.Instance.NotificationReceived += EnqueueEventArgs;
            NotificatonProcess = NotificatonProcessor;
            ServiceEngineStatusProcess = ServiceEngineStatusProcessor;
        }

        /// <summary>
        /// The processor thread loops forever, so it is started once, and a later Start only clears
        /// the flag. After starting, this method polls every 100 ms until the thread reports alive.
        /// It always returns true.
        /// </summary>
        public bool Start()
        {
            this._messageQueueProcessorStopped = false;
            // Stop only pauses the notifications: the processor thread runs on, so a Start after it resumes them.
            if (this._messageQueueProcessorThread.IsAlive == false)
            {
                this._messageQueueProcessorThread.Start();
            }
            while (this._messageQueueProcessorThread.IsAlive == false)
            {
                Thread.Sleep(100);
            }
            return true;
        }

        public void Stop()
        {
            this._messageQueueProcessorStopped = true;
        }

        /// <summary>
        /// Runs on whichever thread raised the source event. The item is enqueued before Set, so
        /// the woken thread is sure to find it.
        /// </summary>
        private void EnqueueEventArgs(object sender, EventArgs e)
        {
            LogManager.Debug("EnqueueEventArgs invoked");
            this._messageQueue.Enqueue(new ServiceEngineMessage(sender, e));
            this._messageReceivedEvent.Set();
        }

        /// <summary>
        /// Waits up to 50 ms for a signal; a timeout just loops again, and the loop never exits. An
        /// AutoResetEvent folds several Set calls into one wake, so the inner loop drains the whole
        /// queue each time rather than taking one item. An item enqueued after the drain has also
        /// called Set, so the next wait returns at once.
        /// </summary>
        private void MessageQueueProcessor()
        {
            while (true)
            {
                if (this._messageReceivedEvent.WaitOne(50))
                {
                    while (this._messageQueue.IsEmpty == false)
                    {
                        ServiceEngineMessage info;
                        if (this._messageQueue.TryDequeue(out info))
                        {
                            // The type check is exact: an args subclass would match neither
                            // branch, and it would be dequeued and discarded.
                            if (info.Event.GetType() == typeof(ServiceEngineNotificationEventArgs))
                            {
                                // While stopped, notifications are still dequeued but thrown away,
                                // not kept. Anything arriving during a Stop is lost for good.
                                if (this._messageQueueProcessorStopped == false)
                                {
                                    if (UIDispatcher != null)
                                    {
                                        // BeginInvoke returns at once. UI posts keep queue order,
                                        // but this thread may run ahead of the UI.
                                        UIDispatcher.BeginInvoke(NotificatonProcess, info.Sender, info.Event);
                                    }
                                    else
                                    {
                                        // With no UI dispatcher the handlers run synchronously
                                        // here. A slow subscriber therefore holds up every message
                                        // behind it.
                                        NotificatonProcessor(info.Sender, info.Event as ServiceEngineNotificationEventArgs);
                                        LogManager.Info("UIDispatcher is null in ServiceEngineEventDispatcher, trigger notify type event in dispatcher thread");
                                    }
                                      
                                }
                                else
                                {
                                    LogManager.Debug("_messageQueueProcessorStopped is true");

                                }
                            }
                            else if (info.Event.GetType() == typeof(ServiceEngineStatusEventArgs))
                            {
                                // Status messages ignore the stop flag and are always processed.
                                if (UIDispatcher != null)
                                {
                                    UIDispatcher.BeginInvoke(ServiceEngineStatusProcess, info.Sender, info.Event);
                                }
                                else
                                {
                                    ServiceEngineStatusProcessor(info.Sender, info.Event as ServiceEngineStatusEventArgs);
                                    LogManager.Info("UIDispatcher is null in ServiceEngineEventDispatcher, trigger engine status type event in dispatcher thread");
                                }
                                  
                            }
                        }
                        
                    }



                }
            }
        }

        /// <summary>
        /// Expects a non-null xmlEvent, because GetType is called on it. The exact runtime type is
        /// compared against a fixed list, and the first match raises only its own event. A type
        /// missing from the list, or a matching event with no subscriber, is silently ignored.
        /// </summary>
        private  void NotificatonProcessor(Object sender, ServiceEngineNotificationEventArgs eventArgs)
        {
            if (eventArgs.xmlEvent.GetType() == typeof(ResolutionChangedReq))
            {
                var req = eventArgs.xmlEvent as ResolutionChangedReq;
                if (ResolutionChanged != null)
                {
                    ResolutionChanged(this, new ResolutionChangedEventArgs(req));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(SetContentStatusReq))
            {
                var req = eventArgs.xmlEvent as SetContentStatusReq;
                if (ContentStatusChanged != null)
                {
                    ContentStatusChanged(this, new ContentStatusChangedEventArgs(req));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(AppContentClosedReq))
            {
                if (AppContentFileClosed != null)
                {
                    // This message carries nothing forward, so subscribers get a plain EventArgs.
                    AppContentFileClosed(this, new EventArgs());
                    LogManager.Debug(@">>>>>> fired the appcontent file closed event in service engine.");
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(OnMonitorInputsChangedReq))
            {
                var req = eventArgs.xmlEvent as OnMonitorInputsChangedReq;
                if (MonitorInputsChanged != null)
                {
                    MonitorInputsChanged(this, new MonitorInputsChangedEventArgs(req.Monitor));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(VideoRenderInfoChangedReq))
            {
                var req = eventArgs.xmlEvent as VideoRenderInfoChangedReq;
                // The log line is written even when nobody subscribes to VideoRenderInfoChanged.
                LogManager.Debug("get video render info changed log. SSRC : {0}; Surface : {1} ", req.ssrc, req.pSurface);
                if (VideoRenderInfoChanged != null)
                {
                    VideoRenderInfoChanged(this,
                        new VideoRenderInfoChangedEventArgs(req.ssrc, req.pSurface, req.frameReadyEvent, req.lockObject,
                            req.windowId));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(SetFeccFlag2UIReq))
            {
                var req = eventArgs.xmlEvent as SetFeccFlag2UIReq;
                if (FeccFlagChanged != null)
                {
                    FeccFlagChanged(this, new FeccFlagChangedEventArgs(req));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(SVCRefreshActiveSpeakerReq))
            {
                var req = eventArgs.xmlEvent as SVCRefreshActiveSpeakerReq;
                if (SVCActivespeakerChanged != null)
                {
                    SVCActivespeakerChanged(this, new SVCActivespeakerChangedEventArgs(req.ssrc, req.isActive));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(ChannelStatusChangedReq))
            {
                var req = eventArgs.xmlEvent as ChannelStatusChangedReq;
                if (ChannelStatusChanged != null)
                {
                    ChannelStatusChanged(this, new ChannelStatusChangedEventArgs(req.SvcVideoChannelParam));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(AECStatusChangedReq))
            {
                var req = eventArgs.xmlEvent as AECStatusChangedReq;
                if (AECStatusChanged != null)
                {
                    AECStatusChanged(this, new AECStatusChangedEventArgs(req.statusCode));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(RoomDeviceArrayUpdateReq))
            {
                var req = eventArgs.xmlEvent as RoomDeviceArrayUpdateReq;
                if (RoomDeviceArrayUpdateReceived != null)
                {
                    RoomDeviceArrayUpdateReceived(this,
                        new RoomDeviceArrayUpdateEventArgs(req.RoomDevice));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(RoomDeviceNotifyReq))
            {
                var req = eventArgs.xmlEvent as RoomDeviceNotifyReq;
                if (RoomDeviceCommandReceived != null)
                {
                    RoomDeviceCommandReceived(this,
                        new RoomDeviceCommandReceivedEventArgs(req.type, req.value));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(MP2UIReq))
            {
                var req = eventArgs.xmlEvent as MP2UIReq;
                if (MP2UIReceived != null)
                {
                    MP2UIReceived(this, new MP2UIEventArgs(req.req));
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(CloudPairStatusChangedEventArgs))
            {
                // The last three payload types are already event-args objects. They are passed to
                // subscribers unchanged instead of being wrapped in new args.
                var req = eventArgs.xmlEvent as CloudPairStatusChangedEventArgs;
                if (PairStatusChanged != null)
                {
                    PairStatusChanged(this, req);
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(HendrixStopSharingContentEventArgs))
            {
                var req = eventArgs.xmlEvent as HendrixStopSharingContentEventArgs;
                if (HendrixStopSharingContentEvent != null)
                {
                    HendrixStopSharingContentEvent(this, req);
                }
            }
            else if (eventArgs.xmlEvent.GetType() == typeof(HendrixEndSessionEventArgs))
            {
                var req = eventArgs.xmlEvent as HendrixEndSessionEventArgs;
                if (HendrixEndSessionEvent != null)
                {
                    HendrixEndSessionEvent(this, req);
                }
            }
            
           

        }

        /// <summary>
        /// Status changes are only logged here; no event is raised for them.
        /// </summary>
        private  void ServiceEngineStatusProcessor(Object sender, ServiceEngineStatusEventArgs eventArgs)
        {
            LogManager.Debug("Service Engine status is {0}", eventArgs.Status);
           
        }
    }
}
