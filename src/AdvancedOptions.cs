using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Welvitor.Bootstrapper.Dialogs;

namespace Welvitor.Bootstrapper
{
    /// <summary>
    /// Show WPF windows as dialog box
    /// </summary>
    class AdvancedOptions
    {
        /// <summary>
        /// Show WPF dialog 
        /// </summary>
        /// <returns>The result of the dialog</returns>
        public static MessageBoxResult Show()
        {
            AdvancedOptionsDlg dialog = new AdvancedOptionsDlg();
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPF AdvancedOptionsDlg");
            dialog.DataContext = IxroVan.viewModel;
            dialog.Owner = IxroVan.view;
            //Show dialog
            dialog.ShowDialog();

            return dialog.Result;

        }
    }
}
