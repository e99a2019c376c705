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
      }
  }
}
