/*
 * Hosts the bootstrapper entry point: it captures the WPF dispatcher, builds the shared
 * MainViewModel, picks the install language from the registry or the system locale, starts
 * detection, and then runs the dispatcher until a shutdown is invoked. IxroVan exposes the view,
 * the view model and the dispatcher as static properties. The other helpers here (simulated
 * progress, page switching, window scaling values and a connectivity probe) reach that shared
 * state through IxroVan.viewModel rather than through parameters. So any helper that logs through
 * IxroVan.viewModel needs Run to have created the view model first.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Media.Effects;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows;
using Welvitor.Bootstrapper.Localization;
using System.Globalization;
using System.Windows.Automation.Peers;
using Microsoft.Win32;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Welvitor.Bootstrapper.ViewModel;

[assembly: BootstrapperApplication(typeof(Welvitor.Bootstrapper.IxroVan))]

namespace Welvitor.Bootstrapper
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    internal class Metrics
    {
        public static IDictionary<string, bool> MetricsCalls = new Dictionary<string, bool>();

        /// <summary>
        /// Native entry point loaded from metrics.dll on its first call; if the DLL cannot be
        /// found, that call throws DllNotFoundException rather than startup failing.
        /// </summary>
        [DllImport("metrics.dll")]
        public static extern void RecordEvent_FromBootstrapper(
              string inInstallSource
            , string inLanguage
            , string inErrorCode
            , string inEventName
            );
    }

    /// <summary>
    /// Registered as the bootstrapper application by the assembly attribute above, so Burn creates
    /// this class and calls Run.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class IxroVan : BootstrapperApplication
    {
        /// <summary>
        /// Set only when the display is Full or Passive and null for quiet runs, which is why
        /// MainViewModel.ShowPage and CloseWindow check it first.
        /// </summary>
        public static MainView view { get; private set; }
        public static MainViewModel viewModel { get; private set; }
        /// <summary>
        /// The dispatcher of the thread that runs Run; MainViewModel shuts it down directly when
        /// there is no window to close.
        /// </summary>
        public static Dispatcher BootstrapperDispatcher { get; private set; }

        /// <summary>
        /// Order matters here. The view model must exist before setInstallLanguage, which writes
        /// into it, and before Detect, because its constructor subscribes the Burn detect handlers.
        /// Detect only starts detection and returns; its results arrive through those handlers
        /// while Dispatcher.Run keeps this thread alive.
        /// </summary>
        protected override void Run()
        {
            Engine.Log(LogLevel.Verbose, "Launching custom IxroVan UX");
            
            // setup Dispatcher
            BootstrapperDispatcher = Dispatcher.CurrentDispatcher;

            // setup model for the view
            viewModel = new MainViewModel(this);
            
            // Set install language
            setInstallLanguage();
            
            //This is the moment where variable checking start!!!
            viewModel.Bootstrapper.Engine.Detect();
            // Detection has only just started, but the language was chosen before it, so the
            // InstallLanguage variable is already set in the engine.
            viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD IxroVan SelectedLanguage:" + viewModel.SelectedLanguage.Code);
            // check display style
            if (viewModel.Bootstrapper.Command.Display == Display.Full || viewModel.Bootstrapper.Command.Display == Display.Passive)
            {
                // Quiet display skips this block and leaves view null; the dispatcher still runs,
                // and MainViewModel ends it through ShutdownDispatcher.
                Engine.Log(LogLevel.Verbose, "Creating a UI.");
                
                // Create view and set DataContext
                view = new MainView();
                // The bindings of MainView resolve against the same instance that the Burn
                // handlers update.
                view.DataContext = viewModel;

                // Closing the view should shutdown the application
                view.Closed += (sender, e) => BootstrapperDispatcher.InvokeShutdown();

                // Show the native view
                view.Show();
            }

            // Run the WPF Dispatcher. This will allow the WPF application model to run
            // and keep this process from returning. The UX controlling the install operation
            // will use the WPF dispatcher from its thread to dispatch UI operations as necessary.
            Dispatcher.Run();
            // Reached only after InvokeShutdown stops Dispatcher.Run; the exit code passed is
            // always 0, whatever the apply status was.
            Engine.Quit(0);
        }

        /// <summary>
        /// Chooses the UI language in falling priority: the installlanguage value of the versioned
        /// Settings key in the 32-bit registry view, then in the 64-bit view, then the system
        /// locale. The code found is compared with each LanguageList entry.
        /// </summary>
        public void setInstallLanguage()
        {
            try{
                Engine.Log(LogLevel.Error, "WPD setInstallLanguage");
                // MajorVersion comes from a Burn string variable and selects the versioned
                // registry key; a failure reading it is caught by the outer handler.
                string mVersion = viewModel.Bootstrapper.Engine.StringVariables["MajorVersion"];
                Engine.Log(LogLevel.Error, "WPD setInstallLanguage MajorVersion:" + mVersion);

                // The predicate repeats the whole lookup for every entry until one matches, so it
                // may read the registry once per language. If no entry matches, Find returns null
                // and the .code access below throws into the outer handler.
                viewModel.SelectedLanguage = viewModel.LanguageList.Find(l =>
                {
                    string languageCode;
                    try
                    {
                        Engine.Log(LogLevel.Error, "WPD setInstallLanguage try 32b Software\\Welvitor\\Pro\\" + mVersion + "\\Settings\\");
                        // A missing key makes OpenSubKey return null, so rk.GetValue throws and
                        // control moves on to the 64-bit attempt.
                        RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                        using (RegistryKey rk = localKey.OpenSubKey(@"Software\Welvitor\Pro\" + mVersion + "\\Settings\\", false))
                        {
                            string languageCodeRegistry = (string)rk.GetValue("installlanguage");
                            // An empty or absent value is treated like a missing key, so the next
                            // source is tried.
                            if (languageCodeRegistry == "" || languageCodeRegistry == null) throw new Exception("installlanguage is empty");

                            languageCode = repairLangCode((string)rk.GetValue("installlanguage"));
                            rk.Close();
                            Engine.Log(LogLevel.Error, "WPD IxroVan32 - return:" + languageCode);
                            // The comparison is case-sensitive, which is why the registry string
                            // is normalized first: "EN-us" matches the entry whose Code is
                            // "en-US".
                            return l.Code == languageCode; 
                            
                        }
                    }
                    catch (Exception)
                    {
                        try
                        {
                            Engine.Log(LogLevel.Error, "WPD setInstallLanguage try 64b Software\\Welvitor\\Pro\\" + mVersion + "\\Settings\\");
                            // Same lookup against the 64-bit registry view, reached after any
                            // exception in the 32-bit attempt.
                            RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                            using (RegistryKey rk = localKey.OpenSubKey(@"Software\Welvitor\Pro\" + mVersion + "\\Settings\\", false))
                            {
                                string languageCodeRegistry = (string)rk.GetValue("installlanguage");
                                if (languageCodeRegistry == "" || languageCodeRegistry == null) throw new Exception("installlanguage is empty");
                                
                                languageCode = repairLangCode(languageCodeRegistry);
                                rk.Close();
                                Engine.Log(LogLevel.Error, "WPD IxroVan64 - return:" + languageCode);
                                return l.Code == languageCode; 
                            }
                        }
                        catch (Exception e)
                        {
                            // Getting language from the system locale
                            string languageCodeNetinet = GetSysLocale.getSystemLocale();
                            // Both registry views failed. The system locale is compared without
                            // repairLangCode, so it matches only if it already has the same casing
                            // as Code.
                            Engine.Log(LogLevel.Error, "WPD IxroVan - Exception1:" + e.ToString() + ":" + languageCodeNetinet);
                            try
                            {
                                Engine.Log(LogLevel.Error, "WPD IxroVan - return:" + languageCodeNetinet);
                                return l.Code == languageCodeNetinet;
                            }
                            catch (Exception ee)
                            {
                                Engine.Log(LogLevel.Error, "WPD IxroVan - Exception2:" + ee.ToString());
                                Engine.Log(LogLevel.Error, "WPD IxroVan - return:en-US");
                                return l.Code == "en-US";
                            }
                        }
                    }
                });
                viewModel.PreviousLanguage = viewModel.SelectedLanguage;
                // The lowercase code, for example "de-de", goes into the InstallLanguage Burn
                // variable; Page_Install repeats this write on every combo box change.
                viewModel.Bootstrapper.Engine.StringVariables["InstallLanguage"] = viewModel.SelectedLanguage.code;
            }
            catch (Exception e)
            {
                Engine.Log(LogLevel.Verbose, "WPD IxroVan - Exception3:" + e.ToString());
                // Any failure in the lookup, including a null Find result, falls back to the first
                // list entry, which is en-US given the order built in MainViewModel.
                viewModel.SelectedLanguage = viewModel.LanguageList.FirstOrDefault();
                viewModel.PreviousLanguage = viewModel.SelectedLanguage;
            }
            Engine.Log(LogLevel.Error, "WPD setInstallLanguage - Setting CurrentUICulture: " + viewModel.SelectedLanguage.Code);
            // Runs on both paths. The CultureInfo constructor accepts the code because every list
            // entry was built from a CultureInfo name.
            TranslationSource.Instance.CurrentCulture = new CultureInfo(viewModel.SelectedLanguage.Code);
        }

        /// <summary>
        /// Normalizes a two-part code to a lowercase language and an uppercase region, so "EN-us"
        /// becomes "en-US". One-part or three-part codes such as "en" or "zh-Hans-CN" return the
        /// default "en-US". A null input throws inside the try, is logged, and also yields "en-US".
        /// </summary>
        private string repairLangCode(string langcode)
        {
            Engine.Log(LogLevel.Verbose,"WPD repairLangCode:"+langcode);
            string langcodeok = "en-US";
            try
            {
                string[] words = langcode.Split('-');
                if (words.Length == 2)
                {
                    langcodeok = words[0].ToLower() + "-" + words[1].ToUpper();
                }
            }
            catch (Exception exception)
            {
                Engine.Log(LogLevel.Standard, "WPD IxroVan Exception:" + exception.ToString());
            }
            return langcodeok;
        }

    }
    /// <summary>
    /// Produces a simulated progress value, meant to run on a worker thread. It walks from
    /// startValue to endValue in random steps and writes each step into Download_Progress or, once
    /// install is set, into Install_Progress of the shared view model, sleeping seconds between
    /// steps.
    /// </summary>
    public class progressbar_value
    {
        public int startValue = 0;
        public int endValue = 15;
        /// <summary>
        /// Exclusive upper bound in milliseconds of the random wait after the first step, so that
        /// wait lies between 1000 and 4999 ms.
        /// </summary>
        private int firstSleepValue = 5000;
        /// <summary>
        /// Random.Next treats the upper bound as exclusive, so with 1 and 3 each step adds 1 or 2;
        /// from 0 to 15 that gives between 8 and 16 steps. Equal bounds give a fixed step, and a
        /// fixed step of 0 never ends the loop.
        /// </summary>
        public int incrementMaxValue = 3;
        public int incrementMinValue = 1;
        public int sleepValue = 4000;
        /// <summary>
        /// Static, so stopping or restarting affects every instance at once. It only suppresses
        /// updates; the loop keeps sleeping until it passes endValue.
        /// </summary>
        private static bool stop_ProgressBar = false;

        /// <summary>
        /// Volatile because another thread can change it while the loop runs; once it is true, the
        /// same loop writes into Install_Progress instead.
        /// </summary>
        public volatile bool install = false;

        public void set_progressBar_value()
        {
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD set_progressBar_value start: startValue:" + startValue + " endValue:" + endValue + " incrementMaxValue:" + incrementMaxValue + " incrementMinValue:" + incrementMinValue + " sleepValue:" + sleepValue);

            var random = new Random();
            for (int i = startValue;
                i <= endValue;
                i += random.Next(incrementMinValue, incrementMaxValue))
            {
                // Each step waits at least two seconds in total: this fixed second plus the random
                // wait at the end of the loop.
                Thread.Sleep(1000);
                if (!install)//Not install or uninstall
                {
                    // Update progress bar
                    if (!stop_ProgressBar)
                    {
                        IxroVan.viewModel.Download_Progress = i;
                        IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD MainModelView set_progressBar_value Download_Progress:" + IxroVan.viewModel.Download_Progress);
                    }
                }
                // Install updates stop below 99, so the simulated value never reaches the last
                // percent. OnExecuteProgress writes the same property, so real values and
                // simulated ones overwrite each other.
                if (install && IxroVan.viewModel.Install_Progress < 99 && i < 99)//Install
                {
                    // Update progress bar
                    if (!stop_ProgressBar)
                    {
                        IxroVan.viewModel.Install_Progress = i;
                        IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD MainModelView set_progressBar_value Install_Progress:" + IxroVan.viewModel.Install_Progress);
                    }
                }
                // Random wait up to 4 seconds, except for the first wait
                if (i == startValue)
                    Thread.Sleep(random.Next(1000, firstSleepValue));
                else
                    Thread.Sleep(random.Next(1000, sleepValue));
            }
        }
        public void progressBar_stop()
        {
            stop_ProgressBar = true;
        }
        /// <summary>
        /// Clears the shared flag, so updates resume from the loop's current value, not from
        /// startValue.
        /// </summary>
        public void progressBar_start()
        {
            stop_ProgressBar = false;
        }
    }    
    internal class ProgressViewModel
    {
        private int progress;

        public int Progress
        {
            get { return progress; }
            set { progress = value; }
        }
    }
    /// <summary>
    /// Static navigation state. pageSwitcher must be assigned before the first Switch call, and
    /// pageShowed remembers the Name of the last page so MainViewModel.ShowPage can skip a repeated
    /// switch.
    /// </summary>
    internal class Switcher
    {
        public static MainView pageSwitcher;

        public static string pageShowed;

        public static void Switch(System.Windows.Controls.UserControl newPage)
        {
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD Switch - new page:" + newPage.ToString());
            pageSwitcher.Navigate(newPage);
            // The control's Name is stored, not its type. ShowPage compares it with strings such
            // as "PageError", so a repeat is detected only when the page's Name equals that
            // string.
            pageShowed = newPage.Name;
        }
        public static string Get_pageShowed()
        {
            return pageShowed;
        }
    }
    static class Util
    {
        internal static ImageSource ToImageSource(this System.Drawing.Icon icon)
        {
            // Builds a WPF bitmap from the icon's native handle; Int32Rect.Empty takes the whole
            // icon, and empty size options keep its own size.
            ImageSource imageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                icon.Handle,
                System.Windows.Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            return imageSource;
        }

        /// <summary>
        /// Prefixes an underscore so WPF treats the first letter as the access key: "Next" becomes
        /// "_Next". Text that already contains an underscore anywhere, such as "Ne_xt", is returned
        /// unchanged.
        /// </summary>
        internal static string TryAddKeyboardAccellerator(this string input)
        {
            if (input.Contains("_"))
                return input;
            else
                return "_" + input;
        }
    }

    internal class WebRequestTest
    {
        /// <summary>
        /// Reports whether a request to a well-known public site gets any response. Timeouts,
        /// name-resolution failures and HTTP error statuses surface as WebException and give false;
        /// other exception types reach the caller.
        /// </summary>
        public static bool DoWebRequestTest()
        {
            string sURL = "http://www.google.com";
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD DoWebRequestTest");
            try
            {
                WebRequest wrWebRequest = WebRequest.Create(sURL);
                WebResponse response = wrWebRequest.GetResponse();
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD DoWebRequestTest - true");
                return true;
            }
            catch (WebException)
            {
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD DoWebRequestTest - false");
                return false;
            }
        }
    }

    /// <summary>
    /// Process-wide scaling values read by the page constructors. A zoomFactor below 1 makes each
    /// page shrink its fixed heights; 1 or more leaves the XAML sizes untouched.
    /// </summary>
    internal class WindowParameters
    {
        public static int DPI;
        public static double zoomFactor;
        public static double headerHeight;
    }
}
