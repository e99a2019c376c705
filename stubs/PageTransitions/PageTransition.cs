// Stand-in for the PageTransitions library's PageTransition control: shows one page at a time,
// without the transition animation.
using System.Windows.Controls;

namespace PageTransitions
{
    public class PageTransition : ContentControl
    {
        public void ShowPage(UserControl newPage)
        {
            Content = newPage;
        }

        public UserControl GetPage()
        {
            return Content as UserControl;
        }
    }
}
