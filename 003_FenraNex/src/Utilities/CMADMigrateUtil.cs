/*
 * Runs a migration executable that sits beside the running program. The caller is blocked until
 * the tool exits or a timeout passes.
 */
using System.Diagnostics;
using System.IO;

namespace RealPresenceContent.Utilities
{
    public class CMADMigrateUtil
    {
		public static void ExecuteMigration()
        {
            string executionPath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            string migrationTool = Path.Combine(executionPath, "CMADMigrationTool.exe");

			Process cmadMigrateProc = new Process();
            ProcessStartInfo procStartInfo = new ProcessStartInfo(migrationTool);
            
            //No more UI to ask USB remove.
            procStartInfo.Arguments = "false";

            cmadMigrateProc.StartInfo = procStartInfo;
            cmadMigrateProc.Start();
            // Waits at most 180000 ms, which is three minutes; on timeout the child keeps running
            // and this method returns anyway.
            cmadMigrateProc.WaitForExit(180000);
        }
    }
}
