/*
 * Window that draws its own title-bar controls: its handlers close it, minimize it, toggle between
 * maximized and normal, and drag it by the title bar. Ok_Click sets DialogResult to true, which
 * for a window opened with ShowDialog closes it and makes ShowDialog return true. The close button
 * closes it without setting a result, so ShowDialog then returns false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Welvitor.Bootstrapper
{
    /// <summary>
    /// Interaktionslogik für FolderBrowser.xaml
    /// </summary>
    public partial class FolderBrowser : Window
    {
        private FolderBrowser FBviewModel;
        /// <summary>
        /// Creates a second FolderBrowser on first read and returns that same instance on every
        /// later read.
        /// </summary>
        public FolderBrowser FBViewModel { get { return FBviewModel ?? (FBviewModel = new FolderBrowser()); } }
        public string SelectedFolder { get; set; }

        public FolderBrowser()
        {
            InitializeComponent();            
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
        private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void PART_MAXIMIZE_RESTORE_Click(object sender, RoutedEventArgs e)
        {
            if (WindowState == WindowState.Normal)
            {
                WindowState = WindowState.Maximized;
            }
            else
            {
                WindowState = WindowState.Normal;
            }
        }

        private void PART_MINIMIZE_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        } 
    }
}
