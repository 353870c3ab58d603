/*
 * Shows the network topology of a master in a drawing control, which is initialised with the
 * master and drawn once when the window is created.
 */
using System.Windows;

namespace ECATCfgGUI
{
    /// <summary>
    /// Interaction logic for TopologyDlg.xaml
    /// </summary>
    internal partial class TopologyDlg : Window
    {
        public TopologyDlg(ECATCfg.ECATMaster master)
        {
            InitializeComponent();
            ctrlTopology.Init(master);
            ctrlTopology.Draw();
        }

        private void ZoomIn_Click(object sender, RoutedEventArgs e)
        {
            // Each click doubles or halves the scale factor, so zooming in and then out gives back
            // the same scale.
            ctrlTopology.ScaleFactor *= 2;
        }
        private void ZoomOut_Click(object sender, RoutedEventArgs e)
        {
            ctrlTopology.ScaleFactor /= 2;
        }
    }
}
