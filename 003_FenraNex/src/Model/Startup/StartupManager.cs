/*
 * Runs the application's startup as a tree of pipeline stages and tracks the outcome in status
 * properties. Startup() builds and runs the main pipeline and sets Status to Success or Fail from
 * its boolean result; PostStartup() does the same for a smaller second pipeline through
 * PostStartupStatus. Stage messages are logged and forwarded through ProgressChanged, and error
 * messages from the main pipeline land in LastError. ShutDown() undoes the post-startup pipeline
 * before the main one. One shared instance is reached through Instance().
 */
using System;
using System.Text;
using RealPresenceContent.Model.PipelineAction;
using RealPresenceContent.Utilities;
using RealPresenceContent.ServiceEngine;
using System.ComponentModel;

namespace RealPresenceContent.Model.Startup
{
    public class StartupManager
    {
        /// <summary>
        /// Public delegate field rather than an event, so outside code can invoke or overwrite it;
        /// it fires from the Status setter with null event args.
        /// </summary>
        public EventHandler StartupStatusChanged;
        private static readonly StartupManager _instance = new StartupManager();

        private IPipelineStage _startupPipeline, _postStartupPipeline;
        private StartupStatus _status;
        private StartupStatus _postStartupStatus;

        public StartupStatus Status
        {
            get { return _status; }
            set
            {
                // Fires only on an actual change and only through this setter; Startup() writes
                // _status directly, so its Startuping, Success and Fail transitions raise nothing.
                if (_status != value)
                {
                    _status = value;
                    if (StartupStatusChanged != null)
                    {
                        StartupStatusChanged(this, null);
                    }
                }
            }
        }

        public event EventHandler OnStartupStatusChanged;
        public StartupStatus PostStartupStatus
        {
            get { return _postStartupStatus; }
            set
            {
                if (_postStartupStatus != value)
                {
                    _postStartupStatus = value;
                    ModuleContext.Instance.PostStartupStatus = value;
                    // OnStartupStatusChanged fires only when the value becomes Success; moving to
                    // Startuping or Fail just updates ModuleContext.Instance.
                    if (value == StartupStatus.Success)
                    {
                        if (OnStartupStatusChanged != null)
                        {
                            OnStartupStatusChanged(this, null);
                        }
                    }
                }
            }
        }

        public string LastError
        {
            get;
            set;
        }

        public static StartupManager Instance()
        {
            return _instance;
        }

        public void Startup()
        {
            // The pipeline is rebuilt on every call, replacing the one ShutDown would undo, and
            // the status bypasses the setter's event.
            _status = StartupStatus.Startuping;
            _startupPipeline = CreateStartupPipeline();
            bool result = _startupPipeline.Do();
            if (result == true)
            {
                _status = StartupStatus.Success;
            }
            else
            {
                _status = StartupStatus.Fail;
            }
        }

        public void PostStartup()
        {
            // Goes through the property, so each step updates ModuleContext and reaching Success
            // raises OnStartupStatusChanged.
            PostStartupStatus = StartupStatus.Startuping;
            _postStartupPipeline = CreatePostStartupPipeline();
            bool result = _postStartupPipeline.Do();
            if (result == true)
            {
                PostStartupStatus = StartupStatus.Success;
            }
            else
            {
                PostStartupStatus = StartupStatus.Fail;
            }
        }

        public void ShutDown()
        {
            // Post-startup stages are undone first, then the main pipeline; the null checks cover
            // a pipeline whose Startup or PostStartup never ran.
            if (_postStartupPipeline != null)
            {
                _postStartupPipeline.Undo();
            }
            if (_startupPipeline != null)
            {
                _startupPipeline.Undo();
            }
        }


        bool TempStartCallHistoryRecorder()
        {
            return true;
        }

        bool StartLogServer()
        {
            LogManager.Start();
            // StopLogServer is registered as this stage's undo step.
            LogManager.SetThreshold(LogManager.LEVEL.DEBUG);
            return true;
        }
        void StopLogServer()
        {
            LogManager.Stop();
        }
        bool PortProbe()
        {
            NetworkUtil.LoadPortMap();
            return true;
        }
 

        IPipelineStage CreateStartupPipeline()
        {
            // The folder check runs first, then a ParallelPipelineStage holding two sequential
            // branches: port probe, log server and service engine in one, database initialization
            // and preference validation in the other.
            SequentialPipelineStage startupPipeline = new SequentialPipelineStage(StringUtils.GetString("PPA_STARTUP_LAUNCHRPD"));

            IPipelineStage checkFolderExistStage = new RelayPipelineStage(StringUtils.GetString("PPA_STARTUP_CHECKFOLDER"), TemporaryCheckFolderExist);
            startupPipeline.AddSubStage(checkFolderExistStage);

            ParallelPipelineStage parallelStartupPipeline = new ParallelPipelineStage(StringUtils.GetString("PPA_STARTUP_PARALLELSP"));

            SequentialPipelineStage startupPipeline1 = new SequentialPipelineStage(StringUtils.GetString("PPA_STARTUP_STARTUPP1"));

            IPipelineStage portProbeStage = new RelayPipelineStage(StringUtils.GetString("PPA_STARTUP_PROBING"), PortProbe);
            startupPipeline1.AddSubStage(portProbeStage);

            // Only the log server and service engine stages get undo delegates; the other stages
            // here pass just a Do method.
            IPipelineStage launchLogServerStage = new RelayPipelineStage(StringUtils.GetString("PPA_STARTUP_LAUNCHLS"), StartLogServer, StopLogServer);
            startupPipeline1.AddSubStage(launchLogServerStage);

            IPipelineStage launchsServiceStage = new RelayPipelineStage(StringUtils.GetString("PPA_STARTUP_LAUNCHSE"), ServerConnectionManage.ServiceEngineConnector.Instance.SyncStart, ServerConnectionManage.ServiceEngineConnector.Instance.Stop);
            startupPipeline1.AddSubStage(launchsServiceStage);

            SequentialPipelineStage startupPipeline2 = new SequentialPipelineStage(StringUtils.GetString("PPA_STARTUP_STARTUPP2"));

            IPipelineStage initializeDBStage = new RelayPipelineStage(StringUtils.GetString("PPA_STARTUP_INITDBS"), DBManager.Instance.Initialize);
            startupPipeline2.AddSubStage(initializeDBStage);

            IPipelineStage validateUserPreferenceStage = new RelayPipelineStage(StringUtils.GetString("PPA_STARTUP_VALIDUP"), ValidateUserPreference);
            startupPipeline2.AddSubStage(validateUserPreferenceStage);

            parallelStartupPipeline.AddSubStage(startupPipeline1);
            parallelStartupPipeline.AddSubStage(startupPipeline2);
            startupPipeline.AddSubStage(parallelStartupPipeline);

            // Errors are hooked only on the main pipeline; the post-startup pipeline registers no
            // ErrorNotification handler, so its failures leave LastError unchanged.
            startupPipeline.ActionNotification += new EventHandler<PipelineActionNotificationEventArgs>(OnStartPipelineNotification);
            startupPipeline.ErrorNotification += new EventHandler<PipelineActionNotificationEventArgs>(OnStartPipelineErrorNotification);

            return startupPipeline;
        }

        IPipelineStage CreatePostStartupPipeline()
        {
            // A single sequential branch inside a ParallelPipelineStage, with
            // MiscellaneousStartupActions as its only stage.
            ParallelPipelineStage postStartupPipeline = new ParallelPipelineStage(StringUtils.GetString("PPA_STARTUP_POSTSRPD"));

            SequentialPipelineStage startupPipeline1 = new SequentialPipelineStage(StringUtils.GetString("PPA_STARTUP_INITIALIZESC"));

            IPipelineStage miscellaneousStartupStage = new RelayPipelineStage(StringUtils.GetString("PPA_STARTUP_STARTINGCR"), MiscellaneousStartupActions);
            startupPipeline1.AddSubStage(miscellaneousStartupStage);

            postStartupPipeline.AddSubStage(startupPipeline1);
            postStartupPipeline.ActionNotification += new EventHandler<PipelineActionNotificationEventArgs>(OnStartPipelineNotification);

            return postStartupPipeline;
        }

        void OnStartPipelineNotification(object sender, PipelineActionNotificationEventArgs args)
        {
             LogManager.Debug(args.Message);
             if (ProgressChanged != null)
             {
                 // Progress percentage is always 0; the stage message travels as UserState, so
                 // listeners get text, not a fraction.
                 ProgressChanged(this, new ProgressChangedEventArgs(0, args.Message));
             }
        }

        void OnStartPipelineErrorNotification(object sender, PipelineActionNotificationEventArgs args)
        {
            // Keeps only the latest error message; earlier ones are overwritten.
            LastError = args.Message;
        }

        bool TemporaryCheckFolderExist()
        {
            // Creates the per-user app data folder if the path is non-empty and missing; the stage
            // returns true even when the path is empty.
            var appDataPath = SpecialFolderExtention.GetUserAppDataPath(System.Windows.Application.Current);

            // Check whether the folder exists
            if (appDataPath != string.Empty && !System.IO.Directory.Exists(appDataPath))
            {
                System.IO.Directory.CreateDirectory(appDataPath);
            }
            return true;
        }

        bool MiscellaneousStartupActions()
        {
            // Exceptions from the call history and auto-start steps are logged and swallowed, so
            // this stage always reports success.
            try
            {
                TempStartCallHistoryRecorder();
                AutoStartManager asManager = new AutoStartManager();

                asManager.CheckAutoStartState();
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            return true;
        }

        bool ValidateUserPreference()
        {
            return true;
        }


        #region event
        /// <summary>
        /// Public delegate field, invoked from OnStartPipelineNotification for action messages of
        /// both pipelines.
        /// </summary>
        public EventHandler<ProgressChangedEventArgs> ProgressChanged;
        #endregion 
    }
}
