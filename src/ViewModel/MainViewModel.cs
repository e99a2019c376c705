/*
 * Holds the installer's state and drives Burn's detect, plan and apply sequence. Burn callbacks
 * set state flags; after detection, a Full display shows the page for that state and waits for a
 * command, while other displays plan the command-line action at once. PlanComplete starts Apply,
 * ApplyBegin switches to the progress page, and progress callbacks update the bound percentages
 * and pass a confirmed cancel back to Burn. ApplyComplete ends the run through Complete, and all
 * window work is marshalled onto the view's dispatcher by the static helpers at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Welvitor.Bootstrapper.Pages;

namespace Welvitor.Bootstrapper.ViewModel
{
    public class MainViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        /// <summary>
        /// Leaves Bootstrapper, LanguageList and the commands null, so any member that reads the
        /// engine throws on an instance built this way.
        /// </summary>
        public MainViewModel()
        {
            
        }

        /// <summary>
        /// Handlers are subscribed here and never removed, so each instance built with the same
        /// bootstrapper adds another full set of handlers.
        /// </summary>
        public MainViewModel(BootstrapperApplication bootstrapper)
        {
            Bootstrapper = bootstrapper;

            // The install languages, en-US first (the fallback of IxroVan.setInstallLanguage)
            LanguageList = new List<Languages>();
            foreach (string languageCode in new[] { "en-US", "de-DE", "es-ES", "fr-FR", "nl-NL", "it-IT" })
            {
                CultureInfo culture = new CultureInfo(languageCode);
                // Code keeps the culture name, for example "de-DE"; code holds its lowercase form
                // "de-de", used for Burn variables and link URLs; Name holds the parent culture's
                // native name.
                LanguageList.Add(new Languages { Code = culture.Name, code = culture.Name.ToLower(), Name = culture.Parent.NativeName });
            }

            // Each command only plans; Apply follows from OnPlanComplete.
            InstallCommand = new RelayCommand(() => Plan(LaunchAction.Install));
            UninstallCommand = new RelayCommand(() => Plan(LaunchAction.Uninstall));
            RepairCommand = new RelayCommand(() => Plan(LaunchAction.Repair));

            Bootstrapper.DetectBegin += OnDetectBegin;
            Bootstrapper.DetectRelatedBundle += OnDetectRelatedBundle;
            Bootstrapper.DetectComplete += OnDetectComplete;
            Bootstrapper.PlanComplete += OnPlanComplete;
            Bootstrapper.ApplyBegin += OnApplyBegin;
            Bootstrapper.CacheAcquireProgress += OnCacheAcquireProgress;
            Bootstrapper.ExecuteProgress += OnExecuteProgress;
            Bootstrapper.Error += OnError;
            Bootstrapper.ExecuteFilesInUse += OnExecuteFilesInUse;
            Bootstrapper.ApplyComplete += OnApplyComplete;
        }

        public BootstrapperApplication Bootstrapper { get; private set; }

        public List<Languages> LanguageList { get; private set; }

        private Languages selectedLanguage;
        public Languages SelectedLanguage
        {
            get { return selectedLanguage; }
            set { selectedLanguage = value; RaisePropertyChanged("SelectedLanguage"); }
        }

        public Languages PreviousLanguage { get; set; }

        private int download_Progress;
        public int Download_Progress
        {
            get { return download_Progress; }
            set { download_Progress = value; RaisePropertyChanged("Download_Progress"); }
        }

        private int install_Progress;
        public int Install_Progress
        {
            get { return install_Progress; }
            set { install_Progress = value; RaisePropertyChanged("Install_Progress"); }
        }

        // State of the setup, read by MainView and Page_Progress
        public bool InstallEnabled { get; set; }
        public bool UninstallEnabled { get; set; }
        public bool DowngradeEnabled { get; set; }
        public bool ErrorEnabled { get; set; }
        public bool ProgressEnabled { get; set; }
        public bool ProgressInstallEnabled { get; set; }
        public bool ProgressUninstallEnabled { get; set; }
        public bool ProgressRepairEnabled { get; set; }

        // Set by MainView once the window title and language are loaded
        public bool isResources { get; set; }

        // Beta progress thread of Page_Progress
        public bool isThreadRunning { get; set; }
        public Thread workerThread { get; set; }
        public progressbar_value workerObject { get; set; }

        // Finish panel of Page_Progress, enabled once Burn applied successfully
        private bool installFinishedEnabled;
        public bool InstallFinishedEnabled
        {
            get { return installFinishedEnabled; }
            set { installFinishedEnabled = value; RaisePropertyChanged("InstallFinishedEnabled"); }
        }

        // Set when the user confirmed to cancel; Burn's next progress callback is answered with Cancel
        private bool cancelConfirmed;
        public bool CancelConfirmed
        {
            get { return cancelConfirmed; }
            set { cancelConfirmed = value; RaisePropertyChanged("CancelConfirmed"); }
        }

        public RelayCommand InstallCommand { get; private set; }
        public RelayCommand UninstallCommand { get; private set; }
        public RelayCommand RepairCommand { get; private set; }

        /// <summary>
        /// Reads and writes the Burn variable on each access with no local copy, so the engine
        /// always plans with the last value written.
        /// </summary>
        public string InstallFolder
        {
            get { return Bootstrapper.Engine.StringVariables["InstallFolder"]; }
            set { Bootstrapper.Engine.StringVariables["InstallFolder"] = value; }
        }

        private bool HasWindow
        {
            get { return Bootstrapper.Command.Display == Display.Full || Bootstrapper.Command.Display == Display.Passive; }
        }

        private void Log(string message)
        {
            Bootstrapper.Engine.Log(LogLevel.Standard, "WPD MainViewModel - " + message);
        }

        /// <summary>
        /// Exactly one of the three progress flags ends up true. Engine.Plan returns at once, and
        /// OnPlanComplete continues the run.
        /// </summary>
        private void Plan(LaunchAction action)
        {
            Log("Plan " + action);
            ProgressInstallEnabled = action == LaunchAction.Install;
            ProgressUninstallEnabled = action == LaunchAction.Uninstall;
            ProgressRepairEnabled = action == LaunchAction.Repair;
            Bootstrapper.Engine.Plan(action);
        }

        #region Burn events

        private void OnDetectBegin(object sender, DetectBeginEventArgs e)
        {
            Log("DetectBegin Installed:" + e.Installed);
            // An installed bundle selects the uninstall state instead of install.
            if (e.Installed) UninstallEnabled = true;
            else InstallEnabled = true;
        }

        private void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            Log("DetectRelatedBundle " + e.ProductCode + " " + e.Version + " " + e.Operation);
            // Only a downgrade matters here: it blocks install, and StatePage then prefers the
            // downgrade page even if UninstallEnabled is also set.
            if (e.Operation == RelatedOperation.Downgrade)
            {
                DowngradeEnabled = true;
                InstallEnabled = false;
            }
        }

        private void OnDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            Log("DetectComplete Status:" + e.Status);
            // A failed detect status clears every other state, so StatePage returns PageError.
            if (!Hresult.Succeeded(e.Status))
            {
                ErrorEnabled = true;
                InstallEnabled = UninstallEnabled = DowngradeEnabled = false;
            }
            // A Full display waits for the user on the page for the state. Other displays skip
            // planning when detection failed or a downgrade was found, and otherwise plan the
            // action the bundle was started with.
            if (Bootstrapper.Command.Display == Display.Full) ShowPage(StatePage());
            else if (ErrorEnabled || DowngradeEnabled) Complete(e.Status);
            else Plan(Bootstrapper.Command.Action);
        }

        private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            Log("PlanComplete Status:" + e.Status);
            // IntPtr.Zero passes no parent window handle to Apply.
            if (Hresult.Succeeded(e.Status)) Bootstrapper.Engine.Apply(IntPtr.Zero);
            else Complete(e.Status);
        }

        private void OnApplyBegin(object sender, ApplyBeginEventArgs e)
        {
            Log("ApplyBegin");
            ProgressEnabled = true;
            InstallEnabled = UninstallEnabled = false;
            // Passive runs also switch to the progress page, since HasWindow includes them.
            if (HasWindow) ShowPage("PageProgress");
        }

        private void OnCacheAcquireProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            Log("CacheAcquireProgress " + e.OverallPercentage + "%");
            Download_Progress = e.OverallPercentage;
            // Setting Result.Cancel on a progress callback asks Burn to stop; the flag stays set,
            // so every later callback also answers Cancel.
            if (CancelConfirmed) e.Result = Result.Cancel;
        }

        private void OnExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            Log("ExecuteProgress " + e.OverallPercentage + "%");
            Install_Progress = e.OverallPercentage;
            if (CancelConfirmed) e.Result = Result.Cancel;
        }

        private void OnError(object sender, ErrorEventArgs e)
        {
            Log("Error " + e.ErrorCode + ": " + e.ErrorMessage);
            // Only a Full display asks the user; other displays leave e.Result as Burn supplied
            // it.
            if (Bootstrapper.Command.Display == Display.Full) e.Result = AskError(e.ErrorMessage, e.UIHint);
        }

        private void OnExecuteFilesInUse(object sender, ExecuteFilesInUseEventArgs e)
        {
            Log("ExecuteFilesInUse " + e.PackageId);
            if (Bootstrapper.Command.Display == Display.Full) e.Result = AskFilesInUse(string.Join(Environment.NewLine, e.Files));
        }

        private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            Log("ApplyComplete Status:" + e.Status);
            Complete(e.Status);
        }

        #endregion

        /// <summary>
        /// The page for the detected state
        /// </summary>
        private string StatePage()
        {
            // Example: an installed bundle with a detected downgrade has both UninstallEnabled and
            // DowngradeEnabled set, and shows PageDowngrade.
            if (ErrorEnabled) return "PageError";
            if (DowngradeEnabled) return "PageDowngrade";
            if (UninstallEnabled) return "PageUninstall";
            return "PageInstall";
        }

        /// <summary>
        /// End of the run: the finish state or the error state, then the end that fits the display
        /// </summary>
        private void Complete(int status)
        {
            // Neither flag is cleared anywhere, so an error recorded during detect still shows
            // here even after a later success.
            if (Hresult.Succeeded(status)) InstallFinishedEnabled = true;
            else ErrorEnabled = true;

            // A Full display shows PageError only on failure and otherwise stays on its page.
            // Passive closes the window, whose Closed handler shuts the dispatcher down. Quiet
            // runs have no window, so the dispatcher is shut down directly. Either way, Run
            // resumes and calls Engine.Quit.
            if (Bootstrapper.Command.Display == Display.Full)
            {
                if (ErrorEnabled) ShowPage("PageError");
            }
            else if (Bootstrapper.Command.Display == Display.Passive) CloseWindow();
            else ShutdownDispatcher();
        }

        #region Window and dispatcher calls (WPF only; kept apart from the state logic above)

        private static void ShowPage(string pageName)
        {
            // Quiet runs have no view, so page requests are dropped.
            if (IxroVan.view == null) return;
            // Invoke is synchronous, so the calling Burn thread waits until the page has been
            // built on the UI thread.
            IxroVan.view.Dispatcher.Invoke(new Action(() =>
            {
                // Skips rebuilding when a page with the same Name is already showing; any unknown
                // name falls through to Page_Install.
                if (Switcher.Get_pageShowed() == pageName) return;
                switch (pageName)
                {
                    case "PageError": Switcher.Switch(new Page_Error()); break;
                    case "PageDowngrade": Switcher.Switch(new Page_Downgrade()); break;
                    case "PageUninstall": Switcher.Switch(new Page_Uninstall()); break;
                    case "PageProgress": Switcher.Switch(new Page_Progress()); break;
                    default: Switcher.Switch(new Page_Install()); break;
                }
            }), new object[0]);
        }

        private static Result AskError(string message, int uiHint)
        {
            // The low four bits of the UI hint are used as the MessageBoxButtons value, so a hint
            // of 0x25 gives 5, RetryCancel. The dialog's answer is cast to Burn's Result.
            return (Result)IxroVan.view.Dispatcher.Invoke(new Func<Result>(() =>
                (Result)ErrorMessages.Show(message, (System.Windows.Forms.MessageBoxButtons)(uiHint & 0xF))));
        }

        private static Result AskFilesInUse(string files)
        {
            // OK asks Burn to retry the package; any other answer cancels.
            return (Result)IxroVan.view.Dispatcher.Invoke(new Func<Result>(() =>
                FilesInUse.Show(files) == System.Windows.MessageBoxResult.OK ? Result.Retry : Result.Cancel));
        }

        private static void CloseWindow()
        {
            if (IxroVan.view != null) IxroVan.view.Dispatcher.Invoke(new Action(() => IxroVan.view.Close()));
        }

        private static void ShutdownDispatcher()
        {
            // Stops Dispatcher.Run in IxroVan.Run, which then calls Engine.Quit; used when there
            // is no view to close.
            IxroVan.BootstrapperDispatcher.InvokeShutdown();
        }

        #endregion
    }
}
