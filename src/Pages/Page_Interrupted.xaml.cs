using Welvitor.Bootstrapper;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Windows.Media.Effects;

namespace Welvitor.Bootstrapper.Pages
{
    /// <summary>
    /// Interaktionslogik für Page_Interrupted.xaml
    /// </summary>
    public partial class Page_Interrupted : UserControl
    {

        //# this class implements the page of the interrupted setup process
        public Page_Interrupted()
        {

            InitializeComponent();

            // correct page height due to calculation algorithm
            if (WindowParameters.zoomFactor < 1.0)
            {
                PageInterrupted.Height = PageInterrupted.Height * WindowParameters.zoomFactor;
            }

        }

    }

} // eof namespace
