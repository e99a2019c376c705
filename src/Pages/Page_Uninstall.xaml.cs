/*
 * Builds the uninstall page and scales its height by WindowParameters.zoomFactor only when that
 * factor is below 1, so the page never grows.
 */
using System.Windows.Controls;

namespace Welvitor.Bootstrapper.Pages
{
    public partial class Page_Uninstall : UserControl
    {
        public Page_Uninstall()
        {
            InitializeComponent();
            if (WindowParameters.zoomFactor < 1)
                PageUninstall.Height = PageUninstall.Height * WindowParameters.zoomFactor;
        }
    }
}
