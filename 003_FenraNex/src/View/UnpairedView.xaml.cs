/*
 * Code-behind for an unpaired-state user control that only loads its XAML layout and holds no
 * logic or state.
 */
using System.Windows;
using System.Windows.Controls;
using RealPresenceContent.ViewModel;
using RealPresenceContent.Utilities;

namespace RealPresenceContent.View
{
    /// <summary>
    /// UnpairedView.xaml 的交互逻辑
    /// </summary>
    public partial class UnpairedView : UserControl
    {
        public UnpairedView()
        {
            InitializeComponent();
        }
    }
}
