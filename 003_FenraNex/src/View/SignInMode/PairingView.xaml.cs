/*
 * Hosts a pairing screen and creates its own PairingViewModel as the data context. Callers start
 * pairing with a device or a location through either Reinitialize overload. Each overload sets the
 * local and cloud pair start times on the shared data collection manager, re-enables the cancel
 * button and hands the target to the view model. Clicking cancel asks the view model to cancel and
 * disables the button.
 */
using RealPresenceContent.Model.Hendrix;
using RealPresenceContent.Model.Pholio.JsonData;
using RealPresenceContent.ViewModel.SignInMode;
using RealPresenceContent.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RealPresenceContent.View.SignInMode
{
    /// <summary>
    /// Interaction logic for PairingView.xaml
    /// </summary>
    public partial class PairingView : UserControl
    {
        /// <summary>
        /// This is null if DataContext holds anything other than a PairingViewModel.
        /// </summary>
        public PairingViewModel ViewModel => DataContext as PairingViewModel;
        public PairingView()
        {
            InitializeComponent();
            DataContext = new PairingViewModel();
        }

        public void Reinitialize(BaseDeviceInfo targetDevice)
        {
            ModuleContext.Instance.DataCollectionInfoManager.localPairStartTime = DateTime.Now;
            ModuleContext.Instance.DataCollectionInfoManager.cloudPairStartTime = DateTime.Now;
            this.CancelButton.IsEnabled = true;
            ViewModel.StartPair(targetDevice);
        }

        public void Reinitialize(Location targetLocation)
        {
            ModuleContext.Instance.DataCollectionInfoManager.localPairStartTime = DateTime.Now;
            ModuleContext.Instance.DataCollectionInfoManager.cloudPairStartTime = DateTime.Now;
            this.CancelButton.IsEnabled = true;
            ViewModel.StartPair(targetLocation);
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.CancelPair();
            // Only a later Reinitialize call turns the button back on.
            this.CancelButton.IsEnabled = false;
        }
    }
}
