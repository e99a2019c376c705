/*
 * Shows a files-in-use message in a WPF window with OK and Cancel buttons plus custom title-bar
 * minimize, maximize/restore and close buttons, and reports the choice as a WPF MessageBoxResult.
 * The title-bar close counts as Cancel, and each choice is stored in Result before Close so the
 * caller can read it afterwards. On load it logs the engine's InstallLanguage variable, and on
 * closing it cancels the first Close to fade the window out over a quarter second before closing
 * for real.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Welvitor.Bootstrapper.Dialogs
{
    public partial class FilesInUseDlg : Window
    {
        private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            this.Result = MessageBoxResult.Cancel;
            this.Close();
        }

        private void PART_MAXIMIZE_RESTORE_Click(object sender, RoutedEventArgs e)
        {
            // Only Normal goes to Maximized; any other state, Minimized included, is restored to
            // Normal.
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


        internal string Message
        {
            set
            {
                FIU_TextBlock_Message.Text = value;
            }
            get
            {
                return FIU_TextBlock_Message.Text;
            }
        }

        /// <summary>
        /// Stays MessageBoxResult.None unless a button or the title-bar close sets it.
        /// </summary>
        public MessageBoxResult Result
        {
            get; set;
        }

        public FilesInUseDlg(string message)
        {
            this.InitializeComponent();
            this.Message = message;
        }

        private void FIU_OkButton_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.OK;
            Close();
        }

        private void FIU_CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Cancel;
            Close();
        }

        private void FilesInUse_Loaded(object sender, RoutedEventArgs e)
        {
            // EndInit runs in finally so the resource dictionary is closed even if reading
            // InstallLanguage throws; such an exception is only logged.
            Resources.BeginInit();
            IxroVan.viewModel.Bootstrapper.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "WPD FilesInUse - FilesInUse_Loaded");
            try
            {
                IxroVan.viewModel.Bootstrapper.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "WPD FilesInUse - LanguageComboBox_SelectionChanged:" + IxroVan.viewModel.Bootstrapper.Engine.StringVariables["InstallLanguage"]);
            }
            catch (Exception Ex)
            {
                IxroVan.viewModel.Bootstrapper.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "WPD MainModelView - LanguageComboBox_SelectionChanged Exception:" + Ex.ToString());
            }
            finally
            {
                Resources.EndInit();
            }
        }

        private void dialog_FUI_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Removing this handler first lets the Close in the Completed callback go through
            // instead of being cancelled and starting another fade.
            Closing -= dialog_FUI_Closing;
            e.Cancel = true;    // delay closing so we can do an animation

            var fadeOutStoryboard = new Storyboard();

            var time = TimeSpan.FromSeconds(0.25);
            var fadeOutAnimation = new DoubleAnimation
            {
                From = 1,
                To = 0,
                Duration = new Duration(time)
            };
            Storyboard.SetTarget(fadeOutAnimation, this);
            Storyboard.SetTargetProperty(fadeOutAnimation, new PropertyPath(UIElement.OpacityProperty));
            fadeOutStoryboard.Children.Add(fadeOutAnimation);
            fadeOutAnimation.Completed += (s, _) => Close();

            fadeOutStoryboard.Begin(this);
        }
    }
}
