/*
 * Finds, downloads and starts an app update. CheckUpdate passes the running assembly's formatted
 * version to the Orion login manager and keeps the newer version number and package URL it
 * returns. Download streams that URL into the temp folder and records the saved path, and
 * ExecNewPackage opens that file. Cancel may be called from another thread during Download: it
 * sets a volatile flag that the read loop checks and aborts the request.
 */
using RealPresenceContent.Model.Orion;
using RealPresenceContent.Utilities;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;

namespace RealPresenceContent.Model.Update
{
    /// <summary>
    /// Holds the whole percent that Download computes for each change in progress.
    /// </summary>
    public class DownloadPercentChangedEventArgs : EventArgs
    {
        public DownloadPercentChangedEventArgs(int percent)
        {
            Percent = percent;
        }

        public int Percent { get; private set; }
    }

    /// <summary>
    /// Software update: asks the cloud (through the Orion login manager) for a newer version of the app,
    /// downloads its package to a temp file and starts it.
    /// </summary>
    public class UpdateManager : IUpdateManager
    {
        private readonly IOrionLoginManager m_orionLoginManager;
        private string m_newerVersionNumber = string.Empty;
        private string m_newerVersionUrl = string.Empty;
        private string m_newerVersionPath = string.Empty;
        /// <summary>
        /// Kept so that Cancel can abort the transfer in progress.
        /// </summary>
        private HttpWebRequest m_downloadRequest;
        private volatile bool m_isCanceled;

        public event EventHandler<EventArgs> NeedUpdated;
        public event EventHandler<DownloadPercentChangedEventArgs> DownloadPercentChanged;

        internal UpdateManager(IOrionLoginManager orionLoginManager)
        {
            m_orionLoginManager = orionLoginManager;
        }

        public string NewerVersionNumber
        {
            get { return m_newerVersionNumber; }
        }

        public string NewerVersionPath
        {
            get { return m_newerVersionPath; }
        }

        /// <summary>
        /// Asks for a newer version than the running one; raises NeedUpdated when there is one.
        /// </summary>
        public bool CheckUpdate()
        {
            string newerVersion;
            string newerPackageUrl;
            bool needUpdate = false;

            try
            {
                // Any exception counts as no update. When there is no newer version, the number
                // and URL found earlier are kept.
                needUpdate = m_orionLoginManager.CheckUpdate(Assembly.GetExecutingAssembly().GetFormattedVersion(), out newerVersion, out newerPackageUrl);
                if (needUpdate)
                {
                    m_newerVersionNumber = newerVersion;
                    m_newerVersionUrl = newerPackageUrl;
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
                needUpdate = false;
            }

            LogManager.Debug("[Update] CheckUpdate: {0} {1}", needUpdate, m_newerVersionNumber);
            if (needUpdate && NeedUpdated != null)
            {
                NeedUpdated(this, EventArgs.Empty);
            }
            return needUpdate;
        }

        /// <summary>
        /// Downloads the newer package to a temp file, raising DownloadPercentChanged as it comes.
        /// </summary>
        /// <returns>true when the whole package is there (NewerVersionPath)</returns>
        public bool Download()
        {
            // Reset at each start, so a Cancel made before Download begins has no effect on it.
            m_isCanceled = false;
            string path = string.Empty;
            try
            {
                // The file name comes from the URL's path. For a URL whose path is /pkg/setup.exe
                // with a query, LocalPath is /pkg/setup.exe, and the file is setup.exe in the temp
                // folder. An existing file of that name is overwritten because FileMode.Create is
                // used.
                path = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(m_newerVersionUrl).LocalPath));
                m_downloadRequest = HttpWebRequestUtil.Create(m_newerVersionUrl);
                using (HttpWebResponse response = m_downloadRequest.GetResponse() as HttpWebResponse)
                using (Stream stream = response.GetResponseStream())
                using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    byte[] buffer = new byte[64 * 1024];
                    long received = 0;
                    int percent = 0;
                    int count;
                    // The flag is checked before each read of up to 64 KB, and the loop ends when
                    // the stream returns 0.
                    while (!m_isCanceled && (count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        file.Write(buffer, 0, count);
                        received += count;
                        // Progress is raised only when the size is known and the whole percent
                        // changes. With 1,000,000 bytes, a first read of 65,536 bytes gives 6, and
                        // reads that leave it at 6 raise nothing. received*100 is computed in
                        // long, so large files do not overflow.
                        if (response.ContentLength > 0 && (int)(received * 100 / response.ContentLength) != percent)
                        {
                            percent = (int)(received * 100 / response.ContentLength);
                            if (DownloadPercentChanged != null)
                            {
                                DownloadPercentChanged(this, new DownloadPercentChangedEventArgs(percent));
                            }
                        }
                    }
                }

                // A cancel between reads leaves the loop early; the partial file is then deleted
                // below.
                if (!m_isCanceled)
                {
                    m_newerVersionPath = path;
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
            }

            // Reached after a cancel or an exception. The using blocks have already closed the
            // file, so it can be deleted.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            return false;
        }

        public void Cancel()
        {
            // Sets the flag first and then aborts the request, so a read blocked on the network
            // also ends, through the catch in Download.
            m_isCanceled = true;
            if (m_downloadRequest != null)
            {
                m_downloadRequest.Abort();
            }
        }

        /// <summary>
        /// Starts the downloaded package (the installer); false when it could not be started.
        /// </summary>
        public bool ExecNewPackage()
        {
            try
            {
                // UseShellExecute lets the shell open the file by its type. Without a finished
                // Download the path is empty, Process.Start throws, and the method returns false.
                Process.Start(new ProcessStartInfo(m_newerVersionPath) { UseShellExecute = true });
                return true;
            }
            catch (Exception ex)
            {
                LogManager.Exception(ex);
                return false;
            }
        }
    }
}
