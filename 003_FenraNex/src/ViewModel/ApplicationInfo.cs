namespace RealPresenceContent.ViewModel
{
    /// <summary>
    /// An application window that can be shared to the room: its handle and title.
    /// </summary>
    public class ApplicationInfo : LocalContentInfo
    {
        private string m_appName;

        public ApplicationInfo(int hwnd, string appName)
        {
            HWND = hwnd;
            m_appName = appName;
        }

        public int HWND { get; private set; }

        public string AppName
        {
            get { return m_appName; }
            set
            {
                m_appName = value;
                OnPropertyChanged("AppName");
            }
        }
    }
}
