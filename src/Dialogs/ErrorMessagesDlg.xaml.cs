/*
 * Shows a message in a WPF window whose buttons are picked from a Windows Forms MessageBoxButtons
 * value, and records the pressed one as a Windows Forms DialogResult. The constructor logs through
 * the bootstrapper engine, builds the XAML, collapses the excluded buttons and fills in the text.
 * Each button handler and the title-bar close set Result before calling Close, so a caller can
 * read it afterwards. The first Close is cancelled to run a quarter-second fade-out, and the Close
 * issued when the fade ends shuts the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Welvitor.Bootstrapper.Dialogs
{
    public partial class ErrorMessagesDlg : Window
    {
        /// <summary>
        /// Reads and writes the text block created by the XAML, so it can only be used after
        /// InitializeComponent has run.
        /// </summary>
        internal string Message
        {
            get { return FIU_TextBlock_Message.Text; }
            set { FIU_TextBlock_Message.Text = value; }

        }

        /// <summary>
        /// Stays DialogResult.None until a button or the title-bar close sets it.
        /// </summary>
        public System.Windows.Forms.DialogResult Result { get; set; }

        public ErrorMessagesDlg(string message, System.Windows.Forms.MessageBoxButtons buttons)
        {
            // Logged before InitializeComponent, so the entry is written even if building the XAML
            // fails.
            IxroVan.viewModel.Bootstrapper.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "WPD ErrorMessagesDlg - buttons" + buttons.ToString());

            this.InitializeComponent();
                        
            // Each case collapses the buttons outside the requested set and leaves the rest as the
            // XAML defines them; for example YesNoCancel collapses OK, Abort, Ignore and Retry,
            // leaving Yes, No and Cancel. Any value not listed falls to the default, which
            // collapses every button but OK.
            switch (buttons)
            {
                case System.Windows.Forms.MessageBoxButtons.YesNo:
                    // Chained assignment evaluates right to left, so every listed button ends up
                    // Collapsed.
                    OkButton.Visibility = AbortButton.Visibility = IgnoreButton.Visibility = RetryButton.Visibility = CancelButton.Visibility = Visibility.Collapsed;
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
                    OkButton.Visibility = AbortButton.Visibility = IgnoreButton.Visibility = RetryButton.Visibility = Visibility.Collapsed;
                    break;
                case System.Windows.Forms.MessageBoxButtons.OK:
                    YesButton.Visibility = NoButton.Visibility = CancelButton.Visibility = AbortButton.Visibility = IgnoreButton.Visibility = RetryButton.Visibility = Visibility.Collapsed;
                    break;
                case System.Windows.Forms.MessageBoxButtons.OKCancel:
                    YesButton.Visibility = NoButton.Visibility = AbortButton.Visibility = IgnoreButton.Visibility = RetryButton.Visibility = Visibility.Collapsed;
                    break;
                case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
                    YesButton.Visibility = NoButton.Visibility = CancelButton.Visibility = OkButton.Visibility = Visibility.Collapsed;
                    break;
                case System.Windows.Forms.MessageBoxButtons.RetryCancel:
                    YesButton.Visibility = NoButton.Visibility = IgnoreButton.Visibility = AbortButton.Visibility = OkButton.Visibility = Visibility.Collapsed;
                    break;
                default:
                    YesButton.Visibility = NoButton.Visibility = IgnoreButton.Visibility = AbortButton.Visibility = RetryButton.Visibility = CancelButton.Visibility = Visibility.Collapsed;
                    break;
            }

            // Set last, once InitializeComponent has created the text block that Message writes
            // to.
            this.Message = message;
        }


        #region Titlebar Click Functions
        private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            // The title-bar close counts as Cancel.
            this.Result = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        #endregion

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.Result = System.Windows.Forms.DialogResult.OK;
            this.Close();

        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Result = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void YesButton_Click(object sender, RoutedEventArgs e)
        {
            this.Result = System.Windows.Forms.DialogResult.Yes;
            this.Close();
        }

        private void NoButton_Click(object sender, RoutedEventArgs e)
        {
            this.Result = System.Windows.Forms.DialogResult.No;
            this.Close();
        }

        private void AbortButton_Click(object sender, RoutedEventArgs e)
        {
            this.Result = System.Windows.Forms.DialogResult.Abort;
            this.Close();
        }

        private void RetryButton_Click(object sender, RoutedEventArgs e)
        {
            this.Result = System.Windows.Forms.DialogResult.Retry;
            this.Close();
        }

        private void IgnoreButton_Click(object sender, RoutedEventArgs e)
        {
            this.Result = System.Windows.Forms.DialogResult.Ignore;
            this.Close();
        }

        private void ErrorMessages_Loaded(object sender, RoutedEventArgs e)
        {
            // Resource changes are bracketed by BeginInit and EndInit; EndInit sits in finally so
            // the dictionary is closed even when the lookup below throws.
            Resources.BeginInit();
            IxroVan.viewModel.Bootstrapper.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "WPD ErrorMessages_Loaded" );
            try
            {
                // Reading the InstallLanguage engine variable can throw, so the lookup is wrapped
                // and any exception is only logged.
                IxroVan.viewModel.Bootstrapper.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "WPD ErrorMessages_Loaded:" + IxroVan.viewModel.Bootstrapper.Engine.StringVariables["InstallLanguage"]);
            }
            catch (Exception Ex)
            {
                IxroVan.viewModel.Bootstrapper.Engine.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "WPD ErrorMessages_Loaded exception:" + Ex.ToString());
            }
            finally
            {
                Resources.EndInit();
            }
        }

        private void dialog_ErrorMessages_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Unsubscribing first matters: the Close issued when the fade completes raises Closing
            // again, and without this line it would be cancelled once more and start a new fade,
            // so the window would never close.
            Closing -= dialog_ErrorMessages_Closing;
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
            // Closes for real once opacity reaches 0, after 0.25 seconds.
            fadeOutAnimation.Completed += (s, _) => Close();

            fadeOutStoryboard.Begin(this);
        }
    }
}
