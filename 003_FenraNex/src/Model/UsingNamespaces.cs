// Namespaces that first-commit files name in a using line but that hold nothing of theirs in this build.
namespace RealPresenceContent.Model.Content { }                      // StartupManager
namespace RealPresenceContent.Model.EVMA.Configuration { }           // BaseMultiPipelineStage
namespace RealPresenceContent.Model.ContentSharing { }               // SQLitePairHistoryTable
namespace RealPresenceContent.Model.Pholio { }                       // Server/ServiceEngine/PholioEngine.cs (enums)
namespace RealPresenceContent.Model.Pholio.JsonData { }              // Model/Pholio/PholioManager.cs (CLOUD_PAIR_STATUS)
namespace RealPresenceContent.Utilities.Extensions.CharExtensions { } // SQLiteConfigTable
namespace VideoControl { }                                           // ServiceEngineEventDispatcher
