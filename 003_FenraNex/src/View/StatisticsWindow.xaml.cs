using System;
using System.Windows;
using System.Windows.Threading;
using RealPresenceContent.Model.SmartPairing;

namespace RealPresenceContent.View
{
    /// <summary>
    /// The statistics of the content being shared (Ctrl+Shift+L on the sharing toolbar):
    /// its resolution and frame rate as the media engine reports them, refreshed every second.
    /// </summary>
    public partial class StatisticsWindow : Window
    {
        private readonly DispatcherTimer m_timer = new DispatcherTimer();

        public StatisticsWindow()
        {
            InitializeComponent();
            m_timer.Interval = TimeSpan.FromSeconds(1);
            m_timer.Tick += (sender, e) => UpdateStatistics();
            Loaded += (sender, e) =>
            {
                UpdateStatistics();
                m_timer.Start();
            };
            Closed += (sender, e) => m_timer.Stop();
        }

        private void UpdateStatistics()
        {
            short width = 0;
            short height = 0;
            int frameRate = 0;
            if (SmartPairingManager.SharedInstance().PPCIP.UpdateMediaStatistics(ref width, ref height, ref frameRate))
            {
                resolutionText.Text = string.Format("Resolution: {0} x {1}", width, height);
                frameRateText.Text = string.Format("Frame rate: {0} fps", frameRate);
            }
            else
            {
                resolutionText.Text = "Resolution: -";
                frameRateText.Text = "Frame rate: -";
            }
        }
    }
}
