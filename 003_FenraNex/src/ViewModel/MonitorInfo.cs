using RealPresenceContent.Model.Hendrix;

namespace RealPresenceContent.ViewModel
{
    /// <summary>
    /// A monitor that can be shared to the room, numbered from 1 in the order of the screens; whether it is being sent,
    /// and the layout of its panel on the room display.
    /// </summary>
    public class MonitorInfo : ViewModelBase
    {
        private bool m_isSend;
        private bool m_bSupportLayoutControl;
        private bool m_secondSwitchBtnVisiblility;
        private PanelViewState m_state = PanelViewState.allState;
        private bool m_restorable;

        public MonitorInfo(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }

        public bool IsSend
        {
            get { return m_isSend; }
            set
            {
                m_isSend = value;
                OnPropertyChanged("IsSend");
            }
        }

        public bool BSupportLayoutControl
        {
            get { return m_bSupportLayoutControl; }
            set
            {
                m_bSupportLayoutControl = value;
                OnPropertyChanged("BSupportLayoutControl");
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

        public PanelViewState State
        {
            get { return m_state; }
            set
            {
                m_state = value;
                OnPropertyChanged("State");
            }
        }

        public bool Restorable
        {
            get { return m_restorable; }
            set
            {
                m_restorable = value;
                OnPropertyChanged("Restorable");
            }
        }
    }
}
