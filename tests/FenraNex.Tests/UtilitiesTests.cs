using System;
using System.IO;
using RealPresenceContent.Utilities;
using Xunit;

namespace FenraNex.Tests
{
    // LocalTXTLogUtil is static and ServiceEngine's start writes to it: this class joins ServiceEngineTests' collection.
    [Collection("App settings")]
    public class LocalTXTLogUtilTests
    {
        // NetworkUtil keeps the log open while it waits for the engine's ports: each line is in the file as it is written.
        [Fact]
        public void WriteLog_PutsTheLineInTheFileBeforeItIsClosed()
        {
            string path = Path.Combine(LogManager.GetLogFolderPath(), "LocalTXTLog.txt");
            string text = "line " + Guid.NewGuid().ToString("N");
            LocalTXTLogUtil.OpenLogFile();
            try
            {
                LocalTXTLogUtil.WriteLog(text);
                // FileShare.ReadWrite is needed to open the file while the log still holds it for
                // writing.
                using (FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader reader = new StreamReader(file))
                {
                    Assert.Contains(text, reader.ReadToEnd());
                }
            }
            finally
            {
                // In finally, so a failed assertion doesn't leave the static log open for the next
                // test of the collection.
                LocalTXTLogUtil.CloseLogFile();
            }
        }
    }
}
