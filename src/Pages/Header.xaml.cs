/*
 * Code-behind for a custom title bar: each handler acts on the window held in IxroVan.view,
 * closing, dragging, minimizing or toggling its maximized size. The control keeps no state, so
 * IxroVan.view must be set before any input reaches it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;


namespace Welvitor.Bootstrapper.Pages
{
    /// <summary>
    /// Interaction logic for Header.xaml
    /// </summary>
    public partial class Header : UserControl
    {


        public Header()
        {
            InitializeComponent();
        }


        private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            IxroVan.view.Close();
        }

        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be held down, which this event ensures.
            IxroVan.view.DragMove();
        }

        private void PART_MAXIMIZE_RESTORE_Click(object sender, RoutedEventArgs e)
        {
            // Only Normal maximizes; Maximized or any other state restores to Normal.
            if (IxroVan.view.WindowState == System.Windows.WindowState.Normal)
            {
                IxroVan.view.WindowState = System.Windows.WindowState.Maximized;
            }
            else
            {
                IxroVan.view.WindowState = System.Windows.WindowState.Normal;
            }
        }

        private void PART_MINIMIZE_Click(object sender, RoutedEventArgs e)
        {
            IxroVan.view.WindowState = System.Windows.WindowState.Minimized;
        }
    }
}
