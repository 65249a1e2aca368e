namespace RealPresenceContent.ViewModel
{
    /// <summary>
    /// A monitor that can be shared to the room, numbered from 1 in the order of the screens.
    /// </summary>
    public class MonitorInfo : LocalContentInfo
    {
        public MonitorInfo(int index)
        {
            Index = index;
        }

        public int Index { get; private set; }
    }
}
