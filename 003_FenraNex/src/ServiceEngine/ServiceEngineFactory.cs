namespace RealPresenceContent.ServiceEngine
{
    /// <summary>
    /// Hands out the engines of the app, one of each.
    /// </summary>
    internal class ServiceEngineFactory
    {
        /// <summary>
        /// Built when the type is first used. Its field creates the one PPCIPEngine that every call
        /// hands out.
        /// </summary>
        private static readonly ServiceEngineFactory _instance = new ServiceEngineFactory();

        private readonly IPPCIPEngine _ppcipEngine = new PPCIPEngine();

        public static ServiceEngineFactory Instance()
        {
            return _instance;
        }

        public IPPCIPEngine GetPPCIPEngine()
        {
            return _ppcipEngine;
        }

        public IOrionEngine GetOrionEngine()
        {
            // Orion keeps its own singleton, so this factory holds no reference to it.
            return OrionEngine.Instance();
        }

        // PholioEngine makes DispatcherTimers: it is created on first use, by ModuleContext.Initialize on the UI thread.
        public IPholioEngine GetPholioEngine()
        {
            return PholioEngine.Instance;
        }

        public IPholioEngineEventDispatcher GetPholioEngineEventDispatcher()
        {
            return ServiceEngineEventDispatcher.Instance;
        }
    }
}
