/*
 * Each button handler stores OK or Cancel in Result and closes the window, so a caller reads
 * Result afterwards; closing the window any other way leaves Result at None.
 */
using System.Windows;

namespace Welvitor.Bootstrapper.Dialogs
{
    public partial class AdvancedOptionsDlg : Window
    {
        public MessageBoxResult Result { get; set; }

        public AdvancedOptionsDlg()
        {
            this.InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.OK;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Cancel;
            Close();
        }
    }
}
