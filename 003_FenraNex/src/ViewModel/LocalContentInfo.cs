using RealPresenceContent.Model.Hendrix;

namespace RealPresenceContent.ViewModel
{
    /// <summary>
    /// Local content that can be shared to the room (a monitor or an application window): whether it is being sent,
    /// and the layout of its panel on the room display.
    /// </summary>
    public abstract class LocalContentInfo : ViewModelBase
    {
        private bool m_isSend;
        private bool m_secondSwitchBtnVisiblility;

        public bool IsSend
        {
            get { return m_isSend; }
            set
            {
                m_isSend = value;
                OnPropertyChanged("IsSend");
            }
        }

        public bool SecondSwitchBtnVisiblility
        {
            get { return m_secondSwitchBtnVisiblility; }
            set
            {
                m_secondSwitchBtnVisiblility = value;
                OnPropertyChanged("SecondSwitchBtnVisiblility");
            }
        }

        public bool BSupportLayoutControl { get; set; }

        public PanelViewState State { get; set; }

        public bool Restorable { get; set; }
    }
}
