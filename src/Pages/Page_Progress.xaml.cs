/*
 * Drives the setup progress page. The constructor scales the layout and picks the install form or
 * the uninstall/repair form from the IxroVan.viewModel flags. The three ValueChanged handlers
 * slide a balloon label along the download, install and completed bars with short Canvas.Left
 * storyboards, each target built from the widths of the rows to its left. When ST_InstallFinished
 * becomes enabled, the page crossfades to the finished panel and swaps the window's cancel button
 * back to close. Balloon_Loaded may start progressbar_value.set_progressBar_value on a worker
 * thread, PageProgress_Unloaded stops it, and the two share isThreadRunning. Left and right
 * buttons cycle a carousel of Card1 to Card6.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Welvitor.Bootstrapper.Cards;
using Welvitor.Bootstrapper.Localization;

namespace Welvitor.Bootstrapper.Pages
{
    /// <summary>
    /// Interaction logic for Page_Progress.xaml
    /// </summary>
    public partial class Page_Progress : UserControl
    {
        public Page_Progress()
        {
            InitializeComponent();

             // Only a zoom factor below 1 shrinks the page; a factor of 1 or more keeps the
             // heights set in XAML.
             if (WindowParameters.zoomFactor < 1)
            {
                PageProgress.Height = PageProgress.Height * WindowParameters.zoomFactor;
                // The scroll area gets the page height minus the progress bar and minus the part
                // of the bar's bottom margin beyond its own height. For example, 600 × 0.8 = 480,
                // bar height 40, bottom margin -100: 480 - 40 - (100 - 40) = 380. Math.Abs makes
                // the margin's sign irrelevant.
                grid_progress_SV.Height = PageProgress.Height - ST_ProgressBar.Height - (System.Math.Abs(ST_ProgressBar.Margin.Bottom) - ST_ProgressBar.Height);
                // The border and the cards grid take the scroll area's height so all three stay
                // the same size.
                wb_border.Height = grid_progress_SV.Height;
                grid_cards.Height = grid_progress_SV.Height;
                
            }

            // While progress runs, the window offers cancel instead of close;
            // ST_InstallFinished_IsEnabledChanged switches them back.
            IxroVan.view.PART_CLOSE.Visibility = Visibility.Hidden;
            IxroVan.view.PART_CLOSE_CANCEL.Visibility = Visibility.Visible;

            // the install form, or the uninstall/repair form of the page
            bool install = IxroVan.viewModel.ProgressInstallEnabled;
            // The chained assignment gives the install bar and FinishButton the same visibility,
            // the opposite of the uninstall/repair bar on the next line.
            ST_ProgressBar.Visibility = FinishButton.Visibility = install ? Visibility.Visible : Visibility.Collapsed;
            ST_ProgressBar_UninstallRepair.Visibility = install ? Visibility.Collapsed : Visibility.Visible;
            // The uninstall and repair texts and finish buttons each follow their own flag, apart
            // from the install flag.
            TB_Uninstall.Visibility = UninstallFinishButton.Visibility = IxroVan.viewModel.ProgressUninstallEnabled ? Visibility.Visible : Visibility.Collapsed;
            TB_Repair.Visibility = RepairFinishButton.Visibility = IxroVan.viewModel.ProgressRepairEnabled ? Visibility.Visible : Visibility.Collapsed;
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Verbose,"WPD Page_Progress:"+IxroVan.view.PART_CLOSE.Visibility.ToString() + ":"+IxroVan.view.PART_CLOSE_CANCEL.Visibility.ToString());
        }

        #region Event-Handler

        /// <summary>
        /// Moves the Balloon with the ProgressBar
        /// </summary>
        private void ProgressBar_download_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
           // The balloon only moves in the install form, but the checkbox and text updates at
           // Maximum below run in every form.
           if (IxroVan.viewModel.ProgressInstallEnabled)
           {
                // A value of zero clears the download checkbox, so a bar that restarts from zero
                // no longer shows as done.
                if(ProgressBar_download.Value== 0) Chb_download.IsChecked = false;
                Balloon_label.Text = StringResources.ProgressWindow_InstallText1;
                Balloon_TextBlock.Text = IxroVan.viewModel.Download_Progress.ToString() + "% " + StringResources.ProgressWindow_InstallText32;
                // Minus half the balloon width puts the balloon's centre on x = 0, the same offset
                // SetBalloonStartPosition applies at load.
                double oldPos = -Balloon_SP.ActualWidth / 2;
                

                if (Balloon.Visibility != System.Windows.Visibility.Visible)
                    Balloon.Visibility = System.Windows.Visibility.Visible;

                
                if (Balloon.Visibility == System.Windows.Visibility.Visible)
                {

                    var move = new System.Windows.Media.Animation.Storyboard();
                    var moveSpan = TimeSpan.FromSeconds(.25);
                    var moveAnim = new System.Windows.Media.Animation.DoubleAnimation();

                    // Canvas.GetLeft returns the current animated value, so each new animation
                    // starts where the balloon is now, even mid-flight.
                    moveAnim.From = System.Windows.Controls.Canvas.GetLeft(Balloon_SP);
                    // The division by 100 treats Value as a percent of the row width: a 300-wide
                    // row at Value 40 gives oldPos + 120.
                    if (ProgressBar_download.Value != ProgressBar_download.Maximum)
                        moveAnim.To = oldPos + ((ProgressBar_downloadRow.ActualWidth / 100) * ProgressBar_download.Value);
                    // At Maximum the balloon goes past the bar to the centre of the download
                    // checkbox column.
                    if (ProgressBar_download.Value == ProgressBar_download.Maximum)
                        moveAnim.To = oldPos + ProgressBar_downloadRow.ActualWidth + Chb_downloadRow.ActualWidth / 2;

                    moveAnim.Duration = new Duration(moveSpan);
                    moveAnim.AutoReverse = false;
                    System.Windows.Media.Animation.Storyboard.SetTarget(moveAnim, Balloon_SP);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(moveAnim,
                        new PropertyPath(System.Windows.Controls.Canvas.LeftProperty));

                    move.Children.Add(moveAnim);

                    // Beginning a new storyboard on the same property replaces the running one
                    // (the default SnapshotAndReplace handoff), so rapid value changes don't stack
                    // up.
                    move.Begin(this);
                
                }
           }
            // Marks the download step done and shows the install step's text with trailing dots.
            if (ProgressBar_download.Value == ProgressBar_download.Maximum)
            {
                Chb_download.IsChecked = true;
                TB_download.Text = StringResources.ProgressWindow_InstallText11;
                TB_install.Text = StringResources.ProgressWindow_InstallText21 + "...";
            }
        }

        /// <summary>
        /// Moves the Balloon with the ProgressBar
        /// </summary>
        private void ProgressBar_install_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (IxroVan.viewModel.ProgressInstallEnabled)
            {
                // Width and position are read before the text changes, because the new text can
                // change the balloon's width.
                double balloonOldWidth = Balloon_SP.ActualWidth;
                double balloonOldPos = System.Windows.Controls.Canvas.GetLeft(Balloon_SP);
                Balloon_label.Text = StringResources.ProgressWindow_InstallText21;
                Balloon_TextBlock.Text = IxroVan.viewModel.Install_Progress.ToString() + "% " + StringResources.ProgressWindow_InstallText32;
                // UpdateLayout forces a measure pass so ActualWidth below reflects the new text.
                Balloon_SP.UpdateLayout();
                // Shifts the start left by half of any width growth so the balloon's centre
                // doesn't jump when its text gets longer.
                double oldPos = GetBalloonStartPosition(balloonOldPos, balloonOldWidth, Balloon_SP.ActualWidth);

                if (Balloon.Visibility != System.Windows.Visibility.Visible)
                    Balloon.Visibility = System.Windows.Visibility.Visible;

                if (Balloon.Visibility == Visibility.Visible)
                {
                    var move = new System.Windows.Media.Animation.Storyboard();
                    var moveSpan = TimeSpan.FromSeconds(.25);
                    var moveAnim = new System.Windows.Media.Animation.DoubleAnimation();

                    // The install row starts after the download bar and its checkbox column;
                    // subtracting half the balloon width centres the balloon on that point.
                    double rooftopPosition = ProgressBar_downloadRow.ActualWidth + Chb_downloadRow.ActualWidth - Balloon_SP.ActualWidth / 2;

                    moveAnim.From = oldPos;
                    // As in the download handler, Value is a percent of the row width; at Maximum
                    // an extra half checkbox column centres the balloon on the install checkbox.
                    if (ProgressBar_install.Value != ProgressBar_install.Maximum)
                        moveAnim.To = rooftopPosition + ((ProgressBar_installRow.ActualWidth / 100) * ProgressBar_install.Value);
                    else
                        moveAnim.To = rooftopPosition + ((ProgressBar_installRow.ActualWidth / 100) * ProgressBar_install.Value) + Chb_installRow.ActualWidth / 2;


                    moveAnim.Duration = new Duration(moveSpan);
                    moveAnim.AutoReverse = false;
                    System.Windows.Media.Animation.Storyboard.SetTarget(moveAnim, Balloon_SP);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(moveAnim,
                        new PropertyPath(System.Windows.Controls.Canvas.LeftProperty));

                    move.Children.Add(moveAnim);

                    move.Begin(this);

                    // The install checkbox is checked only at Maximum; any lower value unchecks it
                    // again.
                    if (ProgressBar_install.Value == ProgressBar_install.Maximum)
                    {
                        Chb_install.IsChecked = true;
                        TB_install.Text = StringResources.ProgressWindow_InstallText22;
                    }
                    else
                        Chb_install.IsChecked = false;
                }
            }       
        }

        /// <summary>
        /// Moves the Balloon with the ProgressBar
        /// </summary>
        private void ProgressBar_completed_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Nothing happens below Maximum; this handler only snaps the balloon onto the
            // completed checkbox at the end.
            if (IxroVan.viewModel.ProgressInstallEnabled)
            {
                if (ProgressBar_completed.Value == ProgressBar_completed.Maximum)
                {
                    TB_completed.Text = StringResources.ProgressWindow_InstallText32;
                    Chb_completed.IsChecked = true;

                    // 50 ms makes the final move almost a jump.
                    var moveSpan = TimeSpan.FromMilliseconds(50);

                    var move = new System.Windows.Media.Animation.Storyboard();
                    var moveAnim = new System.Windows.Media.Animation.DoubleAnimation();
                    moveAnim.From = System.Windows.Controls.Canvas.GetLeft(Balloon_SP);

                    // Sums every column left of the completed checkbox, minus half the balloon
                    // width for centring.
                    double rooftopPosition = ProgressBar_downloadRow.ActualWidth + Chb_downloadRow.ActualWidth + ProgressBar_installRow.ActualWidth + Chb_installRow.ActualWidth + ProgressBar_completedRow.ActualWidth - Balloon_SP.ActualWidth / 2;
                    moveAnim.To = rooftopPosition + Chb_completedRow.ActualWidth / 2;

                    moveAnim.Duration = new Duration(moveSpan);
                    System.Windows.Media.Animation.Storyboard.SetTarget(moveAnim, Balloon_SP);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(moveAnim,
                        new PropertyPath(System.Windows.Controls.Canvas.LeftProperty));

                    move.Children.Add(moveAnim);

                    move.Begin(this);
                }
            }
        }

        /// <summary>
        /// Sets the balloon start position
        /// </summary>
        private void Balloon_Loaded(object sender, RoutedEventArgs e)
        {
            // Centres the balloon on the canvas origin, using its width once it is laid out.
            SetBalloonStartPosition(Balloon_SP.ActualWidth);
            TB_download.Text = StringResources.ProgressWindow_InstallText1 + "...";

            string InstallSource;
            // InstallSource is a string variable read from the bootstrapper engine.
            InstallSource = IxroVan.viewModel.Bootstrapper.Engine.StringVariables["InstallSource"];
            // The grouping reads as (beta source and install form) or uninstall form, so the
            // uninstall form starts the worker whatever the source.
            if ((InstallSource == "beta" && (IxroVan.viewModel.ProgressInstallEnabled == true) ||
               (IxroVan.viewModel.ProgressUninstallEnabled == true)))
            {
                // The flag keeps a second Loaded event from starting a second worker.
                if (IxroVan.viewModel.isThreadRunning == false)
                {
                    IxroVan.viewModel.workerObject = new progressbar_value();
                    IxroVan.viewModel.workerThread = new System.Threading.Thread(IxroVan.viewModel.workerObject.set_progressBar_value);
                    // The worker's install field is false for the install form and true for the
                    // uninstall form; if both flags were set, the later line leaves it true.
                    if (IxroVan.viewModel.ProgressInstallEnabled == true) IxroVan.viewModel.workerObject.install = false;
                    if (IxroVan.viewModel.ProgressUninstallEnabled == true) IxroVan.viewModel.workerObject.install = true;
                    IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Verbose, "WPD ProgressBar workerThread start");
                    // The flag is set before Start so PageProgress_Unloaded can see a worker
                    // exists.
                    IxroVan.viewModel.isThreadRunning = true;
                    // Both fields are set before Start because the thread runs
                    // set_progressBar_value as soon as it starts.
                    IxroVan.viewModel.workerObject.incrementMaxValue = (int)1;
                    IxroVan.viewModel.workerObject.sleepValue = (int)10000;
                    IxroVan.viewModel.workerThread.Start();
                    // wait some time to avoid a workerThread.Abort() before it's running.
                    while (!IxroVan.viewModel.workerThread.IsAlive) ;
                }

            }
        }

        /// <summary>
        /// Get the Balloons new x offset
        /// </summary>
        private double GetBalloonStartPosition(double oldPos, double oldWidth, double actualWidth)
        {
            // Keeps the centre fixed when the width changes: old position -50, old width 100, new
            // width 140 gives -50 - 20 = -70, the centre still at 0.
            double toSet = oldPos - (actualWidth - oldWidth) / 2;
            return toSet;
        }

        /// <summary>
        /// Set the Balloons x offset
        /// </summary>
        private void SetBalloonStartPosition(double lWidth)
        {
            // Minus half the width puts the balloon's centre on the left edge of the canvas.
            System.Windows.Controls.Canvas.SetLeft(Balloon_SP, -lWidth / 2);
        }
        #endregion
        /// <summary>
        /// Runs on every change of IsEnabled, but only the change to enabled does anything.
        /// </summary>
        private void ST_InstallFinished_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ST_InstallFinished.IsEnabled == true)
            {
                // The step is finished, so the window again offers close rather than cancel.
                IxroVan.view.PART_CLOSE.Visibility = Visibility.Visible;
                IxroVan.view.PART_CLOSE_CANCEL.Visibility = Visibility.Hidden;
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Verbose, "WPD Page_Progress ST_InstallFinished_IsEnabledChanged:" + IxroVan.view.PART_CLOSE.Visibility.ToString() + ":" + IxroVan.view.PART_CLOSE_CANCEL.Visibility.ToString());

                if (IxroVan.viewModel.ProgressInstallEnabled)
                {
                    double balloonOldWidth2 = Balloon_SP.ActualWidth;
                    TB_completed.Text = StringResources.ProgressWindow_InstallText31;
                    
                
                    // Position and width are captured before the label changes, as in the install
                    // handler, so the start can be re-centred after the width changes.
                    double balloonOldWidth = Balloon_SP.ActualWidth;
                    double balloonOldPos = System.Windows.Controls.Canvas.GetLeft(Balloon_SP);

                    Balloon_label.Foreground = new SolidColorBrush(Colors.White);
                    Balloon_label.Text = StringResources.ProgressWindow_InstallText31;
                    // Clearing the percent text leaves only the finished label in the balloon.
                    Balloon_TextBlock.Text = "";
                    Balloon_SP.UpdateLayout();
                    double oldPos = GetBalloonStartPosition(balloonOldPos, balloonOldWidth, Balloon_SP.ActualWidth);

                    TimeSpan span = TimeSpan.FromSeconds(1);
                    var sb = new System.Windows.Media.Animation.Storyboard();
                    var da = new System.Windows.Media.Animation.DoubleAnimation();
                    var anim = new System.Windows.Media.Animation.DoubleAnimation();

                    // Driving ProgressBar_completed from 0 to 100 fires
                    // ProgressBar_completed_ValueChanged on each tick, and that handler makes its
                    // final snap once the value reaches the bar's Maximum.
                    da.From = 0.0;
                    da.To = 100;
                    da.Duration = new Duration(span);
                    System.Windows.Media.Animation.Storyboard.SetTarget(da, ProgressBar_completed);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(da,
                    new PropertyPath(ProgressBar.ValueProperty));
                    sb.Children.Add(da);

                    anim.From = oldPos;
                    double rooftopPosition = ProgressBar_downloadRow.ActualWidth + Chb_downloadRow.ActualWidth + ProgressBar_installRow.ActualWidth + Chb_installRow.ActualWidth - Balloon_SP.ActualWidth / 2;
                    // In the same second, the balloon travels to the end of the completed bar row.
                    anim.To = rooftopPosition + ProgressBar_completedRow.ActualWidth;

                    anim.Duration = new Duration(span);
                    System.Windows.Media.Animation.Storyboard.SetTarget(anim, Balloon_SP);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(anim,
                    new PropertyPath(System.Windows.Controls.Canvas.LeftProperty));
                    sb.Children.Add(anim);

                    span = TimeSpan.FromSeconds(.25);
                    var da2 = new System.Windows.Media.Animation.DoubleAnimation();
                    var da3 = new System.Windows.Media.Animation.DoubleAnimation();
                    var top = new System.Windows.Media.Animation.DoubleAnimation();

                    // Timeline: at 1.5 s the balloon fades out, and at 2 s the progress strip
                    // fades out while the finished panel fades in, each over a quarter second.
                    da2.From = 1;
                    da2.To = 0;
                    da2.Duration = new Duration(span);
                    da2.BeginTime = TimeSpan.FromMilliseconds(1500);
                    System.Windows.Media.Animation.Storyboard.SetTarget(da2, Balloon);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(da2,
                        new PropertyPath(UIElement.OpacityProperty));
                    sb.Children.Add(da2);

                    da3.From = 1;
                    da3.To = 0;
                    da3.Duration = new Duration(span);
                    da3.BeginTime = TimeSpan.FromMilliseconds(2000);
                    System.Windows.Media.Animation.Storyboard.SetTarget(da3, ST_ProgressBar);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(da3,
                        new PropertyPath(UIElement.OpacityProperty));
                    sb.Children.Add(da3);

                    top.Duration = new Duration(span);
                    top.From = 0;
                    top.To = 1;
                    top.BeginTime = TimeSpan.FromMilliseconds((2000));
                    System.Windows.Media.Animation.Storyboard.SetTarget(top, ST_InstallFinished);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(top,
                        new PropertyPath(UIElement.OpacityProperty));
                    sb.Children.Add(top);

                    sb.Begin(this);

                    // The finished panel must be visible for its opacity fade to be seen.
                    ST_InstallFinished.Visibility = Visibility.Visible;
                    sb.Begin(this);
                }
                // Uninstall and repair get a shorter crossfade with no balloon; both flags lead to
                // the same finished panel.
                if (IxroVan.viewModel.ProgressUninstallEnabled || IxroVan.viewModel.ProgressRepairEnabled)
                {


                    var sb2 = new System.Windows.Media.Animation.Storyboard();
                    var span = TimeSpan.FromSeconds(.25);
                    var da2 = new System.Windows.Media.Animation.DoubleAnimation();

                    da2.From = 1;
                    da2.To = 0;
                    da2.Duration = new Duration(span);
                    System.Windows.Media.Animation.Storyboard.SetTarget(da2, ST_ProgressBar_UninstallRepair);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(da2,
                        new PropertyPath(UIElement.OpacityProperty));
                    sb2.Children.Add(da2);

                    // The uninstall/repair strip is collapsed at once, while ST_InstallFinished
                    // fades from 0 to 1 over a quarter second.
                    ST_ProgressBar_UninstallRepair.Visibility = Visibility.Collapsed;

                    var da3 = new System.Windows.Media.Animation.DoubleAnimation();

                    da3.From = 0;
                    da3.To = 1;
                    da3.Duration = new Duration(span);
                    System.Windows.Media.Animation.Storyboard.SetTarget(da3, ST_InstallFinished);
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(da3,
                        new PropertyPath(UIElement.OpacityProperty));
                    sb2.Children.Add(da3);

                    sb2.Begin(this);

                    ST_InstallFinished.Visibility = Visibility.Visible;
                }
            
            }

        }
        #region zweite Seite 
        /// <summary>
        /// Shows the next card.
        /// </summary>
        private void RightButton_Click(object sender, RoutedEventArgs e)
        {
            
            // The current card is identified by its ToString text, which the switch matches as a
            // full type name string.
            UserControl x = pageTransitionControl.GetPage();
            string frame = x.ToString();
            int number = 0;
           
            int.TryParse(frame.Replace("Welvitor.Bootstrapper.Cards.Card", ""), out number);
          

            // The forward order is Card1, 2, 3, 4, then 5 only for the en-US language, then 6, and
            // back to Card1; any other page leaves the carousel as it is.
            switch (frame)
            {
                case "Welvitor.Bootstrapper.Cards.Card1":
                    {
                        pageTransitionControl.ShowPage(new Card2());
                        break;

                    }
                case "Welvitor.Bootstrapper.Cards.Card2":
                    {
                        pageTransitionControl.ShowPage(new Card3());
                        break;
                    }
                case "Welvitor.Bootstrapper.Cards.Card3":
                    {
                        pageTransitionControl.ShowPage(new Card4());
                        break;
                    }
                case "Welvitor.Bootstrapper.Cards.Card4":
                    {
                        // Card5 is only in the cycle when the selected language code is exactly
                        // "en-US".
                        if (IxroVan.viewModel.SelectedLanguage.Code == "en-US")
                        {
                            pageTransitionControl.ShowPage(new Card5());
                        }
                        else
                        {
                            pageTransitionControl.ShowPage(new Card6());
                        }
                        break;
                    }
                case "Welvitor.Bootstrapper.Cards.Card5":
                    {
                        pageTransitionControl.ShowPage(new Card6());
                        break;
                    }
                case "Welvitor.Bootstrapper.Cards.Card6":
                    {
                        pageTransitionControl.ShowPage(new Card1());
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the previous card.
        /// </summary>
        private void LeftButton_Click(object sender, RoutedEventArgs e)
        {


            UserControl x = pageTransitionControl.GetPage();
            string frame = x.ToString();
            int number = 0;
            
            int.TryParse(frame.Replace("Welvitor.Bootstrapper.Cards.Card", ""), out number);
        
            // The reverse order mirrors RightButton_Click: Card1 wraps to Card6, and Card6 goes to
            // Card5 only for en-US, otherwise to Card4.
            switch (x.ToString())
            {
                case "Welvitor.Bootstrapper.Cards.Card1":
                    {
                        pageTransitionControl.ShowPage(new Card6());
                        break;

                    }
                case "Welvitor.Bootstrapper.Cards.Card2":
                    {
                        pageTransitionControl.ShowPage(new Card1());
                        break;
                    }
                case "Welvitor.Bootstrapper.Cards.Card3":
                    {
                        pageTransitionControl.ShowPage(new Card2());
                        break;
                    }
                case "Welvitor.Bootstrapper.Cards.Card4":
                    {
                        pageTransitionControl.ShowPage(new Card3());
                        break;
                    }
                case "Welvitor.Bootstrapper.Cards.Card5":
                    {
                        pageTransitionControl.ShowPage(new Card4());
                        break;
                    }
                case "Welvitor.Bootstrapper.Cards.Card6":
                    {
                        if (IxroVan.viewModel.SelectedLanguage.Code == "en-US")
                        {
                            pageTransitionControl.ShowPage(new Card5());
                        }
                        else
                        {
                            pageTransitionControl.ShowPage(new Card4());
                        }
                        break;
                    }
                default:
                    break;
            }
            // The logged name is the card shown before the click.
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Verbose, "WPD LeftButton_Click():" + frame);


        }

        /// <summary>
        /// inital start-seite.
        /// </summary>
        private void pageTransitionControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The carousel starts again at Card1 each time the control loads.
            Card1 newPage = new Card1();
            pageTransitionControl.ShowPage(newPage);
        }

        private void Install_SP_cancel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The install panel is hidden only when both the cancel panel and its text are
            // visible; Hidden keeps its layout space, so the rows don't shift.
            if (Install_SP_cancel.Visibility == Visibility.Visible && Install_SP_cancel_TB.Visibility == Visibility.Visible) SP_install.Visibility = Visibility.Hidden;
            else SP_install.Visibility = Visibility.Visible;
        }

        private void Download_SP_cancel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Same rule for the download step: hidden only when both the cancel panel and its text
            // are visible.
            if (Download_SP_cancel.Visibility == Visibility.Visible && Download_SP_cancel_TB.Visibility == Visibility.Visible) SP_download.Visibility = Visibility.Hidden;
            else SP_download.Visibility = Visibility.Visible;
        }

        #endregion

        private void FinishButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the main window through IxroVan.view, which ends the UI.
            IxroVan.view.Close();
        }

        private void PageProgress_Unloaded(object sender, RoutedEventArgs e)
        {
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Verbose, "WPD ProgressBarPageProgress_Unloaded");


            // The worker is stopped only when the flag is set and the thread is still alive.
            if (IxroVan.viewModel.isThreadRunning == true && IxroVan.viewModel.workerThread.IsAlive == true)
            {
                // progressBar_stop is called on the worker object before the thread is aborted.
                IxroVan.viewModel.workerObject.progressBar_stop();
                IxroVan.viewModel.workerThread.Abort();
                // Clearing the flag lets a later Balloon_Loaded start a fresh worker.
                IxroVan.viewModel.isThreadRunning = false;
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Verbose, "WPD ProgressBar workerThread Abort5");
            }
        }
    }
}
