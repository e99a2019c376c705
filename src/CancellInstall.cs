using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Welvitor.Bootstrapper.Dialogs;

namespace Welvitor.Bootstrapper
{
    /// <summary>
    /// Show WPF windows as dialog box
    /// </summary>
    class CancellInstall
    {
        /// <summary>
        /// Show WPF dialog 
        /// </summary>
        /// <returns>The result of the dialog</returns>
        public static MessageBoxResult Show()
        {
            CancelInstallDlg dialog = new CancelInstallDlg();
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPF CancellInstall");
            dialog.Owner = IxroVan.view;
            //Show dialog
            dialog.ShowDialog();

            return dialog.Result;

        }
    }
}
