/*
 * Finish page. When zoomFactor is below 1, its grid takes the main window height minus the header
 * height, and the checkbox swaps the Launch and Finish buttons.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Welvitor.Bootstrapper.Pages
{
	public partial class Page_InstallFinished : UserControl
	{
        public Page_InstallFinished()
		{
			// Required to initialize variables
			InitializeComponent();
            if (WindowParameters.zoomFactor < 1)
                grid_finished.Height = IxroVan.view.MainWindow.Height - WindowParameters.headerHeight;
        }


        private void LaunchAppCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate state counts as unchecked and
            // shows Finish.
            if (LaunchAppCheckBox.IsChecked == true)
            {
                LaunchButton.Visibility = Visibility.Visible;
                FinishButton.Visibility = Visibility.Hidden;
            }
            else
            {
                LaunchButton.Visibility = Visibility.Hidden;
                FinishButton.Visibility = Visibility.Visible;
            }
        }
	}
}
