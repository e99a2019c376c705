/*
 * Hosts the bootstrapper's main window. The constructor stores the window in Switcher and scales
 * its height on non-96 DPI screens. Once the native window exists, Window_SourceInitialized reads
 * the bundle title and then switches to whichever pages the shared view model's flags call for.
 * The remaining members are opacity and margin storyboards plus title-bar buttons. The window
 * disables itself while the cancel dialog is open, and each IsEnabled change fades it to half
 * opacity and back. All shared state lives in the static IxroVan.view and IxroVan.viewModel and in
 * WindowParameters.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Welvitor.Bootstrapper.Pages;
using System.Windows.Input;
using System.Windows.Media.Animation;
using PageTransitions;
using System.Reflection;
using System;

namespace Welvitor.Bootstrapper
{

    /// <summary>
    /// MainView.xaml.cs - A sample WPF user interface for a WiX Toolset Burn bootstrapper application.
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainView
    {
        public MainView()
        {
            // Must run before getDPI and the height scaling, which read the named elements
            // Buttons_grid and MainWindow that are created here.
            InitializeComponent();
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD InitializeComponent");
            // Stores this window in Switcher.pageSwitcher before any page switch in
            // Window_SourceInitialized runs.
            Switcher.pageSwitcher = this;            
            getDPI();
            // Only shrinks the window: a zoomFactor of 1 (96 DPI) or above leaves the XAML sizes
            // untouched. Example: MaxHeight 800 with zoomFactor 0.972 gives MaxHeight 777.6,
            // MinHeight 662.6 (115 less) and Height 777.6.
            if (WindowParameters.zoomFactor < 1)
            { 
                MainWindow.MaxHeight = WindowParameters.zoomFactor * MainWindow.MaxHeight; 
                MainWindow.MinHeight = MainWindow.MaxHeight - (115) ; 
                MainWindow.Height = MainWindow.MaxHeight; 
            }
            
        }

        /// <summary>
        /// Sets WindowParameters.DPI, headerHeight and zoomFactor. The zoomFactor is the usable
        /// screen height (90 percent of the primary screen) divided by the window's XAML MaxHeight.
        /// </summary>
        private void getDPI()
        {
            // The DPI is read by reflection from a non-public static SystemParameters property. If
            // GetProperty finds no such property it returns null, and the next line throws.
            PropertyInfo preInfo = typeof(SystemParameters).GetProperty("Dpi", BindingFlags.NonPublic | BindingFlags.Static);
            WindowParameters.DPI = (int)preInfo.GetValue(null,null);
            WindowParameters.headerHeight = Buttons_grid.Height.Value;
            // Example at 120 DPI: an 864-unit primary screen leaves 864 - 86.4 = 777.6, and a
            // MaxHeight of 800 gives a zoomFactor of 0.972. A taller screen can give a factor
            // above 1, which the constructor ignores.
            if (WindowParameters.DPI != 96)
            {
                double windowHeight = SystemParameters.PrimaryScreenHeight;
                windowHeight = windowHeight - (0.1 * windowHeight);
                WindowParameters.zoomFactor = (double)windowHeight / MainWindow.MaxHeight;
            }
            else WindowParameters.zoomFactor = 1;
        }


        /// <summary>
        /// Show a new page
        /// </summary>
        public void Navigate(UserControl nextPage)
        {                        
            pageTransitionControl.ShowPage(nextPage);            
        }        

        #region WindowEvents

        private void Window_Initialized(object sender, System.EventArgs e)
        {
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD Window_Initialized");
        }

        private void Window_SourceInitialized(object sender, System.EventArgs e)
        {
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD Window_SourceInitialized");
            // Runs first because it sets isResources, which every page check below requires. If
            // the bundle variables cannot be read, no page is switched here.
            setResources();

            //is BA set progress page?                 
            if (IxroVan.viewModel.ProgressEnabled && Switcher.Get_pageShowed() != "PageProgress" && IxroVan.viewModel.isResources)
            {
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD Window_SourceInitialized - set Page_Progress");
                IxroVan.view.Dispatcher.Invoke(new Action(() => { Switcher.Switch(new Page_Progress()); }), new object[0]);
            }

            //is BA set uninstall page?                                 
            if (IxroVan.viewModel.UninstallEnabled && Switcher.Get_pageShowed() != "PageUninstall" && IxroVan.viewModel.isResources)
            {                
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD Window_SourceInitialized - set Page_Uninstall");
                IxroVan.view.Dispatcher.Invoke(new Action(() => { Switcher.Switch(new Page_Uninstall()); }), new object[0]);
            }

            //is BA set error messages page?                 
            if (IxroVan.viewModel.ErrorEnabled && Switcher.Get_pageShowed() != "PageError" && IxroVan.viewModel.isResources)
            {               
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD Window_SourceInitialized - set Page_Error");
                IxroVan.view.Dispatcher.Invoke(new Action(() => { Switcher.Switch(new Page_Error()); }), new object[0]);
            }

            //is BA set threads install page?            
            if (IxroVan.viewModel.InstallEnabled && Switcher.Get_pageShowed() != "PageInstall" && IxroVan.viewModel.isResources)
            {                
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD Window_SourceInitialized - set PageInstall");
                IxroVan.view.Dispatcher.Invoke(new Action(() => { Switcher.Switch(new Page_Install()); }), new object[0]);
            }            

            //is BA set product downgrade page?   
            if (IxroVan.viewModel.DowngradeEnabled && Switcher.Get_pageShowed() != "PageDowngrade" && IxroVan.viewModel.isResources)
            {                
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD Window_SourceInitialized - set PageDowngrade");
                IxroVan.view.Dispatcher.Invoke(new Action(() => { Switcher.Switch(new Page_Downgrade()); }), new object[0]);
            }
        }

        private void Window_SourceUpdated(object sender, System.Windows.Data.DataTransferEventArgs e)
        {
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD Window_SourceUpdated");
        }

        //Set Window title and language loaded from package
        private void setResources()
        {
            // Pairs with EndInit in finally, so the resource dictionary leaves initialization mode
            // even when a variable lookup throws.
            IxroVan.view.Resources.BeginInit();
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD IxroVan init");
            try
            {
                IxroVan.view.Title = IxroVan.viewModel.Bootstrapper.Engine.StringVariables["WixBundleName"];
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD MainView_Loaded - Language:" + IxroVan.viewModel.Bootstrapper.Engine.StringVariables["InstallLanguage"] + IxroVan.view.Title);
                // Set only after both WixBundleName and InstallLanguage were read. If either
                // lookup throws, the catch logs it and isResources keeps whatever value it had
                // before.
                IxroVan.viewModel.isResources = true;
            }
            catch (Exception ex)
            {                
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD MainView_Loaded - Exception:"  + ex.ToString());                
            }
            finally
            {
                IxroVan.view.Resources.EndInit();
            }
        }
        #endregion


        //Animations
        private void MainWindow_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Disabling the window, as PART_CLOSE_CANCEL_Click does around the cancel dialog,
            // fades it from full to half opacity over 500 ms. Re-enabling it fades it back.
            if (!this.IsEnabled)
            { //Window is Grayed
                FadeAnimation(this, 1.0, 0.5, 500, false);
            }
            else
            { //Window is Normal                                
                FadeAnimation(this, 0.5, 1.0, 500, false);
            }
        }
                    

        /// <summary>
        /// Animates the target's Opacity from from to to over duration milliseconds. The storyboard
        /// is started with this window as its containing object.
        /// </summary>
        public void FadeAnimation(DependencyObject target, double from, double to, double duration, bool autoreverse)
        {
            Storyboard story = new Storyboard();
            TimeSpan dur = TimeSpan.FromMilliseconds(duration);
            DoubleAnimation anim1 = new DoubleAnimation()
            {
                From = from,
                To = to,
                Duration = new Duration(dur),
                AutoReverse = autoreverse,
            };
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD FadeAnimation " + from.ToString() + "-" + to.ToString());
            Storyboard.SetTarget(anim1, target);
            Storyboard.SetTargetProperty(anim1, new PropertyPath("Opacity"));
            story.Children.Add(anim1);
            story.Begin(this);
        }

        /// <summary>
        /// Plays two Opacity animations on one target in one storyboard: the out animation starts
        /// at once and the in animation after inBeginTime milliseconds. Example: outDuration 300
        /// with inBeginTime 300 runs a 300 ms fade-out and then the fade-in. A smaller inBeginTime
        /// makes the two overlap.
        /// </summary>
        public void FadeOutInAnimation(DependencyObject target, double outFrom, double outTo, double outDuration, double inFrom, double inTo, double inDuration, double inBeginTime, bool autoreverse)
        {
            Storyboard story = new Storyboard();
            TimeSpan outDur = TimeSpan.FromMilliseconds(outDuration);
            DoubleAnimation outAnim1 = new DoubleAnimation()
            {
                From = outFrom,
                To = outTo,
                Duration = new Duration(outDur),
                AutoReverse = autoreverse,
            };

            TimeSpan inBegTime = TimeSpan.FromMilliseconds(inBeginTime);
            TimeSpan inDur = TimeSpan.FromMilliseconds(inDuration);
            DoubleAnimation inAnim1 = new DoubleAnimation()
            {
                From = inFrom,
                To = inTo,
                BeginTime = inBegTime,
                Duration = new Duration(inDur),
                AutoReverse = autoreverse,
            };
            Storyboard.SetTarget(outAnim1, target);
            Storyboard.SetTargetProperty(outAnim1, new PropertyPath("Opacity"));

            Storyboard.SetTarget(inAnim1, target);
            Storyboard.SetTargetProperty(inAnim1, new PropertyPath("Opacity"));

            story.Children.Add(outAnim1);
            story.Children.Add(inAnim1);
            story.Begin(this);
        }

        /// <summary>
        /// Animates the target's Margin, starting after beginTime milliseconds;
        /// ToolBar.MarginProperty is the inherited FrameworkElement Margin property.
        /// AccelerationRatio 0.9 spends the first 90 percent of duration speeding up.
        /// </summary>
        public void SlideAnimation(DependencyObject target, Thickness from, Thickness to, double duration, double beginTime, bool autoreverse)
        {
            Storyboard story = new Storyboard();
            TimeSpan dur = TimeSpan.FromMilliseconds(duration);
            TimeSpan _beginTime = TimeSpan.FromMilliseconds(beginTime);
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD SlideAnimation");
            ThicknessAnimation anim1 = new ThicknessAnimation()
            {
                From = from,
                To = to,
                Duration = new Duration(dur),
                BeginTime = _beginTime,
                AccelerationRatio = 0.9,
            };
            Storyboard.SetTarget(anim1, target);
            Storyboard.SetTargetProperty(anim1, new PropertyPath(ToolBar.MarginProperty));

            story.Children.Add(anim1);
            story.Begin(this);
        }

        /// <summary>
        /// Slides the target's Margin out starting at time 0 and back in starting at inBeginTime,
        /// both decelerating over their last 90 percent. Example: outDuration 400, inBeginTime 400
        /// and inDuration 400 give an 800 ms out-then-in slide.
        /// </summary>
        public void SlideOutInAnimation(DependencyObject target, Thickness outFrom, Thickness outTo, double outDuration, Thickness inFrom, Thickness inTo, double inDuration, double inBeginTime, bool autoreverse)
        {
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD SlideAnimation");
            Storyboard story = new Storyboard();
            TimeSpan dur = TimeSpan.FromMilliseconds(outDuration);
            TimeSpan _beginTime = TimeSpan.FromMilliseconds(0);
            ThicknessAnimation outAnim1 = new ThicknessAnimation()
            {
                From = outFrom,
                To = outTo,
                Duration = new Duration(dur),
                BeginTime = _beginTime,
                DecelerationRatio = 0.9,
            };

            // Reusing dur and _beginTime does not affect outAnim1, which already holds its own
            // copies of the Duration and BeginTime values.
            dur = TimeSpan.FromMilliseconds(inDuration);
            _beginTime = TimeSpan.FromMilliseconds(inBeginTime);
            ThicknessAnimation inAnim1 = new ThicknessAnimation()
            {
                From = inFrom,
                To = inTo,
                Duration = new Duration(dur),
                BeginTime = _beginTime,
                DecelerationRatio = 0.9,
            };
            Storyboard.SetTarget(outAnim1, target);
            Storyboard.SetTarget(inAnim1, target);

            Storyboard.SetTargetProperty(outAnim1, new PropertyPath(ToolBar.MarginProperty));
            Storyboard.SetTargetProperty(inAnim1, new PropertyPath(ToolBar.MarginProperty));

            story.Children.Add(outAnim1);
            story.Children.Add(inAnim1);
            story.Begin(this);
        }

        #region EventsHandler
        //Buttons
        private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            // Closes the shared IxroVan.view directly, without the confirmation dialog that
            // PART_CLOSE_CANCEL_Click shows.
            IxroVan.view.Close();
        }

        private void PART_CLOSE_CANCEL_Click(object sender, RoutedEventArgs e)
        {
            // Disabling the view before the modal dialog opens triggers the fade-out in
            // MainWindow_IsEnabledChanged. The view is re-enabled whatever the answer. Only Yes
            // sets CancelConfirmed, so any other result leaves it unchanged.
            IxroVan.view.IsEnabled = false;
            if (CancellInstall.Show() == MessageBoxResult.Yes) IxroVan.viewModel.CancelConfirmed = true;
            IxroVan.view.IsEnabled = true;
        }

        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button to be down, which holds inside this
            // MouseLeftButtonDown handler.
            IxroVan.view.DragMove();
        }
        #endregion
    }
}
