// ModuleContext lives in RealPresenceContent.Model (StandAlonePairedView names it so), while NetworkUtil,
// SpecialFolderExtention, HendrixEngine and many views use it with no using for that namespace.
global using RealPresenceContent.Model;

using System.Windows.Threading;
using RealPresenceContent.Model.Configuration;
using RealPresenceContent.Model.DataCollection;
using RealPresenceContent.Model.GsHdxDevice;
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.Orion;
using RealPresenceContent.Model.Pholio;
using RealPresenceContent.Model.SmartPairing;
using RealPresenceContent.Model.Startup;
using RealPresenceContent.Model.Update;
using RealPresenceContent.ServiceEngine;

namespace RealPresenceContent.Model
{
    /// <summary>
    /// What the modules of the app share: the UI dispatcher, the instance this process runs as, and the start-up status.
    /// </summary>
    public class ModuleContext
    {
        private static readonly ModuleContext _instance = new ModuleContext();

        private Dispatcher _uiDispatcher;

        public static ModuleContext Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The dispatcher of the UI thread; the splash window hands it over.
        /// </summary>
        public Dispatcher UIDispatcher
        {
            get { return _uiDispatcher; }
            set
            {
                _uiDispatcher = value;
                ServiceEngineEventDispatcher.Instance.UIDispatcher = value;
                ServiceEngineEventDispatcher.Instance.Start();
                ((PPCIPEngine)ServiceEngineFactory.Instance().GetPPCIPEngine()).UIContext = new DispatcherSynchronizationContext(value);
            }
        }

        /// <summary>
        /// The number of this instance; it offsets the local ports (NetworkUtil). 0 for the only instance.
        /// </summary>
        public int InstanceID { get; set; }

        /// <summary>
        /// True when several instances run side by side; each then keeps its data in a folder of its own.
        /// </summary>
        public bool IsCGInstance { get; set; }

        public StartupStatus PostStartupStatus { get; set; }

        public IPholioManager PholioManager { get; private set; }

        public IHendrixManager HendrixManager { get; private set; }

        public ILocalPairManager LocalPairManager { get; private set; }

        /// <summary>
        /// The pair history; DBManager keeps the table (the database opens later, in start-up).
        /// </summary>
        public IPairHistoryTable HistoryPairManager
        {
            get { return DBManager.Instance.PairHistoryTable; }
        }

        public ConfigManager ConfigManager
        {
            get { return ConfigManager.Instance; }
        }

        public GsHdxDeviceManager GsHdxDeviceManager { get; private set; }

        public DataCollectionInfoManager DataCollectionInfoManager { get; private set; }

        public IUpdateManager UpdateManager { get; private set; }

        internal IOrionLoginManager OrionLoginManager { get; private set; }

        /// <summary>
        /// Runs on the UI thread before start-up. The managers are created here, since several make DispatcherTimers.
        /// </summary>
        public void Initialize()
        {
            PholioManager = Pholio.PholioManager.Instance;
            HendrixManager = new Hendrix.HendrixManager();
            LocalPairManager = new SmartPairing.LocalPairManager();
            GsHdxDeviceManager = new GsHdxDeviceManager();
            DataCollectionInfoManager = new DataCollectionInfoManager();
            OrionLoginManager = new Orion.OrionLoginManager();
            UpdateManager = new Update.UpdateManager(OrionLoginManager);
        }
    }
}
