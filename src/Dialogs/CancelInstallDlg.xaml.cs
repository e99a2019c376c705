/*
 * Each button handler stores Yes or No in Result and closes the window, so a caller reads Result
 * afterwards; closing the window any other way leaves Result at None.
 */
using System.Windows;

namespace Welvitor.Bootstrapper.Dialogs
{
    public partial class CancelInstallDlg : Window
    {
        public MessageBoxResult Result { get; set; }

        public CancelInstallDlg()
        {
            this.InitializeComponent();
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            Close();
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.No;
            Close();
        }
    }
}
