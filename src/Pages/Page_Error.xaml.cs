/*
 * Error page. It shrinks its height when zoomFactor is below 1 and swaps the main window's cancel
 * button for a plain close button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Welvitor.Bootstrapper.Pages
{
  public partial class Page_Error : UserControl
  {
      public Page_Error()
      {
          InitializeComponent();
          if (WindowParameters.zoomFactor < 1)
              PageError.Height = PageError.Height * WindowParameters.zoomFactor;
          // the run has ended: the title-bar button closes again
          IxroVan.view.PART_CLOSE.Visibility = Visibility.Visible;
          IxroVan.view.PART_CLOSE_CANCEL.Visibility = Visibility.Hidden;
      }
  }
}
