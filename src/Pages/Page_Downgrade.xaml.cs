/*
 * Downgrade page; its constructor scales the page height by WindowParameters.zoomFactor when that
 * factor is below 1.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Welvitor.Bootstrapper.Pages
{
    public partial class Page_Downgrade : UserControl
    {
        public Page_Downgrade()
        {
            InitializeComponent();
            if (WindowParameters.zoomFactor < 1)
                PageDowngrade.Height = PageDowngrade.Height * WindowParameters.zoomFactor;
        }
    }
}
