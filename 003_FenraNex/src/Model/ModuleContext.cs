// ModuleContext lives in RealPresenceContent.Model (StandAlonePairedView names it so), while NetworkUtil,
// SpecialFolderExtention, HendrixEngine and many views use it with no using for that namespace.
global using RealPresenceContent.Model;

using System.Windows.Threading;
using RealPresenceContent.Model.Startup;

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

        /// <summary>
        /// Runs on the UI thread before start-up. The managers that later issues bring in are created here.
        /// </summary>
        public void Initialize()
        {
        }
    }
}
