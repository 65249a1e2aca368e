using RealPresenceContent.Model.Update;

namespace RealPresenceContent.ViewModel.Update
{
    /// <summary>
    /// The progress of the software update download, shown by UpdateProgressView.
    /// </summary>
    public class UpdateProgressViewModel : ViewModelBase
    {
        private int m_percent;

        public UpdateProgressViewModel()
        {
            // The manager holds this handler until UnRegisterEvents is called, which keeps the
            // view model alive.
            ModuleContext.Instance.UpdateManager.DownloadPercentChanged += UpdateManager_DownloadPercentChanged;
        }

        // Called when the view closes: the update manager outlives it.
        public void UnRegisterEvents()
        {
            ModuleContext.Instance.UpdateManager.DownloadPercentChanged -= UpdateManager_DownloadPercentChanged;
        }

        public int Percent
        {
            get { return m_percent; }
            set
            {
                if (m_percent != value)
                {
                    m_percent = value;
                    OnPropertyChanged("Percent");
                }
            }
        }

        private void UpdateManager_DownloadPercentChanged(object sender, DownloadPercentChangedEventArgs e)
        {
            // Percent raises a change only when the value differs, so repeated equal reports do
            // not redraw.
            Percent = e.Percent;
        }
    }
}
