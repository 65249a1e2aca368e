/*
 * Runs LogFileCollector over temporary folders to check what it packs, where the package goes and
 * what happens when nothing is found. Collect gathers the folder's log files, its subfolders
 * included, into one zip placed outside that folder and returns whether a package was made;
 * getLogFilePath gives its path, and SaveAsTo copies it into another folder. Each test gets a
 * fresh root folder, removed with its contents in Dispose.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using RPCLogCollector;
using Xunit;

namespace LogCollector.Tests
{
    // One class: every collector writes the same package file, so these tests must not run in parallel.
    public class LogFileCollectorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own root.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "LogCollectorTests_" + Guid.NewGuid().ToString("N"));

        public LogFileCollectorTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        [Fact]
        public void Collect_PacksTheFoldersLogFilesIntoOnePackageOutsideIt()
        {
            string appData = Path.Combine(root, "Dratavia Pano App");
            Directory.CreateDirectory(Path.Combine(appData, "Logs"));
            File.WriteAllText(Path.Combine(appData, "app.log"), "started");
            File.WriteAllText(Path.Combine(appData, "Logs", "engine.txt"), "engine");
            // The database file is not a log and must stay out of the package; .log and .txt files
            // are packed, the subfolder's file too.
            File.WriteAllText(Path.Combine(appData, "PPA.s3db"), "not a log");
            LogFileCollector collector = new LogFileCollector(appData);

            Assert.True(collector.Collect());

            string package = collector.getLogFilePath();
            // The package is written outside the folder being collected, so it never ends up among
            // the files it packs.
            Assert.False(package.StartsWith(appData));
            using (ZipArchive zip = ZipFile.OpenRead(package))
            {
                // Entry order is not asserted, so names are sorted ordinally: "Logs/engine.txt"
                // comes before "app.log" because 'L' sorts before 'a', and subfolder entries use
                // forward slashes.
                Assert.Equal(new[] { "Logs/engine.txt", "app.log" }, zip.Entries.Select(en => en.FullName).OrderBy(n => n, StringComparer.Ordinal));
                using (StreamReader reader = new StreamReader(zip.GetEntry("app.log").Open()))
                {
                    Assert.Equal("started", reader.ReadToEnd());
                }
            }
        }

        [Fact]
        public void Collect_WithoutLogFiles_ReturnsFalseAndLeavesNoPackage()
        {
            string appData = Path.Combine(root, "Dratavia Pano App");
            File.WriteAllText(Path.Combine(root, "old.log"), "old");
            // The root's collect succeeds first, so a package has been written before the empty
            // folder is collected.
            Assert.True(new LogFileCollector(root).Collect());

            Directory.CreateDirectory(appData);
            LogFileCollector empty = new LogFileCollector(appData);
            Assert.False(empty.Collect());
            Assert.False(File.Exists(empty.getLogFilePath()));

            // A folder that doesn't exist gives false as well, not an exception.
            Assert.False(new LogFileCollector(Path.Combine(root, "missing")).Collect());
        }

        [Fact]
        public void SaveAsTo_CopiesThePackageIntoTheFolder()
        {
            File.WriteAllText(Path.Combine(root, "app.log"), "started");
            LogFileCollector collector = new LogFileCollector(root);
            Assert.True(collector.Collect());
            string target = Path.Combine(root, "saved");
            Directory.CreateDirectory(target);

            collector.SaveAsTo(target);

            // The copy keeps the package's file name and must match it byte for byte.
            string copy = Path.Combine(target, Path.GetFileName(collector.getLogFilePath()));
            Assert.Equal(File.ReadAllBytes(collector.getLogFilePath()), File.ReadAllBytes(copy));
        }

        [Fact]
        public void SaveAsTo_WithoutAPackage_ReturnsFalse()
        {
            LogFileCollector collector = new LogFileCollector(root);
            // The root holds no files, so no package is made.
            Assert.False(collector.Collect());
            string target = Path.Combine(root, "saved");
            Directory.CreateDirectory(target);

            Assert.False(collector.SaveAsTo(target));
            Assert.Empty(Directory.GetFiles(target));
        }
    }
}
