using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Welvitor.Bootstrapper.ViewModel
{
    public class MainViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        public MainViewModel()
        {
            
        }

        public MainViewModel(BootstrapperApplication bootstrapper)
        {
            Bootstrapper = bootstrapper;

            // The install languages, en-US first (the fallback of IxroVan.setInstallLanguage)
            LanguageList = new List<Languages>();
            foreach (string languageCode in new[] { "en-US", "de-DE", "es-ES", "fr-FR", "nl-NL", "it-IT" })
            {
                CultureInfo culture = new CultureInfo(languageCode);
                LanguageList.Add(new Languages { Code = culture.Name, code = culture.Name.ToLower(), Name = culture.Parent.NativeName });
            }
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
    }
}
