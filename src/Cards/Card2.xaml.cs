/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content through
 * InitializeComponent and adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Welvitor.Bootstrapper.Cards
{
    /// <summary>
    /// Interaction logic for Card2.xaml
    /// </summary>
    public partial class Card2 : UserControl
    {
        public Card2()
        {
            InitializeComponent();
        }
    }
}
