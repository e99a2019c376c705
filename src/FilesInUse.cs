using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Welvitor.Bootstrapper.Dialogs;

namespace Welvitor.Bootstrapper
{
    /// <summary>
    /// Show WPF windows as dialog box
    /// </summary>
    public class FilesInUse
    {
        /// <summary>
        /// Show WPF dialog 
        /// </summary>
        /// <returns>The result of the dialog</returns>
        public static MessageBoxResult Show(string messageBoxText)
        {
            FilesInUseDlg dialog = new FilesInUseDlg(messageBoxText);
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPF MFilesInUse");
            dialog.Owner = IxroVan.view;
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPF MFilesInUseII");
            //Show dialog
            dialog.ShowDialog();

            return dialog.Result;

        }
    }
}
