using System.Windows;
using System.Windows.Forms;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Welvitor.Bootstrapper.Dialogs;

namespace Welvitor.Bootstrapper
{
    /// <summary>
    /// Show WPF windows as dialog box
    /// </summary>
    class ErrorMessages
    {
        /// <summary>
        /// Show WPF dialog 
        /// </summary>
        /// <returns>The result of the dialog</returns>
        public static System.Windows.Forms.DialogResult Show(string message, System.Windows.Forms.MessageBoxButtons buttons)
        {
            ErrorMessagesDlg dialog = new ErrorMessagesDlg(message, buttons);
             IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPF ErrorMessages");
            dialog.Owner = IxroVan.view;
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPF ErrorMessagesII");
            //Show dialog
            dialog.ShowDialog();


            return dialog.Result;            

        }
    }
}
