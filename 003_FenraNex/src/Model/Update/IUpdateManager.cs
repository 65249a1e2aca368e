/*
 * Contract to check for, download, cancel and launch an update package, with events for a needed
 * update and download percent.
 */
using System;

namespace RealPresenceContent.Model.Update
{
    public interface IUpdateManager
    {
        event EventHandler<EventArgs> NeedUpdated;
        event EventHandler<DownloadPercentChangedEventArgs> DownloadPercentChanged;

        bool CheckUpdate();

        bool Download();

        void Cancel();

        bool ExecNewPackage();

        string NewerVersionNumber { get; }
        string NewerVersionPath { get; }
    }
}
