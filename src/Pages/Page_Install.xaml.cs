/*
 * Code-behind of the install page. It scales the layout to the window zoom and opens license links
 * with the shell's default handler. On a language change it switches the UI culture, writes the
 * InstallLanguage Burn variable, and rebuilds the button, license and install-size texts. It also
 * handles the folder picker, the advanced-options dialog and the spacing for the scrollbar. All
 * the state it touches lives in IxroVan.viewModel, the Burn engine variables or the static
 * WindowParameters.
 */
using System;
using System.Diagnostics;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Windows.Navigation;
using Welvitor.Bootstrapper.Localization;
using System.Globalization;
using System.Reflection;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.IO;

namespace Welvitor.Bootstrapper.Pages
{
	public partial class Page_Install : UserControl
	{
        public Page_Install()
		{
			// Required to initialize variables
			InitializeComponent();
            // Example: a 600-high page at zoom 0.8 becomes 480 high; with an 80 header row and a
            // 60 footer row, the scroll area gets 340, so only the middle part scrolls.
            if (WindowParameters.zoomFactor < 1)
            {
                PageInstall.Height = PageInstall.Height * WindowParameters.zoomFactor;
                grid_install_SV.Height = PageInstall.Height - Page_Install_Header.Height.Value - Page_Install_Footer.Height.Value;
            }
        }

        /// <summary>
        /// False until the first selection event, so that event updates the texts without the fade
        /// animation and only later changes animate.
        /// </summary>
        bool SelectionChanged = false;

        /// <summary>
        /// The order keeps the engine and the UI in step. The culture is set first so
        /// StringResources returns texts in the new language, then the lowercase code goes into
        /// InstallLanguage, and then the texts are rebuilt.
        /// </summary>
        private void LanguageComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged) IxroVan.view.FadeOutInAnimation(this.grid_install_main, 1, 0, 250, 0, 1, 250, 250, false);
            SelectionChanged = true;
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD MainModelView - LanguageComboBox_SelectionChanged language: " + IxroVan.viewModel.SelectedLanguage.Name);
            string installPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            TranslationSource.Instance.CurrentCulture = new CultureInfo(IxroVan.viewModel.SelectedLanguage.Code);
            IxroVan.viewModel.Bootstrapper.Engine.StringVariables["InstallLanguage"] = IxroVan.viewModel.SelectedLanguage.code;
            try
            {
                button_advanced.Content = StringResources.InstallWindow_AdvancedButtonText;

                // InstallSource is passed along in the query string of the terms link.
                string inInstallSource = IxroVan.viewModel.Bootstrapper.Engine.StringVariables["InstallSource"];
                //Legal in line
                string[] text2span = StringResources.InstallWindow_LicenseAgreementText.Split(new string[] { "[Terms_Url]", "[/Terms_Url]", "[Policy_Url]", "[/Policy_Url]" }, StringSplitOptions.None);
                // When each of the four markers appears once, the text splits into exactly five
                // parts. For example, "Read [Terms_Url]terms[/Terms_Url] and
                // [Policy_Url]policy[/Policy_Url]." gives "Read ", "terms", " and ", "policy",
                // ".". The odd parts become link texts and the even parts plain runs.
                if (text2span.Length == 5)
                {
                    //Terms_Url Hyperlink
                    string NavUrl1 = "http://www.vendor.example/services/linkredirector.aspx?lr_loc=" + IxroVan.viewModel.SelectedLanguage.code + "&lr_src=" + inInstallSource + "&lr_prod=Professional&lr_name=eula";
                    // new Uri throws on a malformed address. That is caught below before the
                    // Inlines are cleared, so the old license text stays in place.
                    Hyperlink NavLink1 = new Hyperlink(new Run(text2span[1])) { NavigateUri = new Uri(NavUrl1), };
                    NavLink1.RequestNavigate += new RequestNavigateEventHandler(Hyperlink_RequestNavigate);
                    NavLink1.FontSize = 10;
                    NavLink1.FontFamily = new FontFamily("Segoe UI");
                    // Null text decorations remove the default underline of a Hyperlink.
                    NavLink1.TextDecorations = null;
                    System.Windows.Media.SolidColorBrush verySimpleColor = new System.Windows.Media.SolidColorBrush();
                    verySimpleColor.Color = System.Windows.Media.Color.FromRgb(238, 92, 35);
                    NavLink1.Foreground = verySimpleColor;

                    // Policy_Url Hyperlink
                    string NavUrl2 = "http://www.vendor.example/" + IxroVan.viewModel.SelectedLanguage.code + "/support/privacy-policy";
                    Hyperlink NavLink2 = new Hyperlink(new Run(text2span[3])) { NavigateUri = new Uri(NavUrl2), };
                    NavLink2.RequestNavigate += new RequestNavigateEventHandler(Hyperlink_RequestNavigate);
                    NavLink2.FontSize = 10;
                    NavLink2.FontFamily = new FontFamily("Segoe UI");
                    NavLink2.TextDecorations = null;
                    NavLink2.Foreground = verySimpleColor;

                    // Cleared before re-adding so repeated language changes do not append
                    // duplicate runs.
                    InstallWindow_LicenseAgreementText.Inlines.Clear();
                    InstallWindow_LicenseAgreementText.Inlines.Add(new Run(text2span[0]));
                    InstallWindow_LicenseAgreementText.Inlines.Add(NavLink1);
                    InstallWindow_LicenseAgreementText.Inlines.Add(new Run(text2span[2]));
                    InstallWindow_LicenseAgreementText.Inlines.Add(NavLink2);
                    InstallWindow_LicenseAgreementText.Inlines.Add(new Run(text2span[4]));
                }
                else
                {
                    InstallWindow_LicenseAgreementText.Inlines.Clear();
                    // Without exactly five parts, the translated text is shown as it is, markers
                    // included.
                    InstallWindow_LicenseAgreementText.Inlines.Add(new Run(StringResources.InstallWindow_LicenseAgreementText));
                }
                string installDirText = StringResources.InstallWindow_InstallDirText;
                // The [FS] size placeholder is filled from the Burn variable that matches the
                // bitness of the operating system, not of the process.
                if(Environment.Is64BitOperatingSystem)
                    InstallWindow_InstallDirText.Text = installDirText.Replace("[FS]", IxroVan.viewModel.Bootstrapper.Engine.StringVariables["installSize_x64"]);
                else
                    InstallWindow_InstallDirText.Text = installDirText.Replace("[FS]", IxroVan.viewModel.Bootstrapper.Engine.StringVariables["installSize_x86"]);
            
            }
            catch (Exception exception)
            {
                // A failure is only logged, so texts updated before the exception show the new
                // language while later ones keep the old.
                IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Standard, "WPD MainModelView - LanguageComboBox_SelectionChanged Exception:" + exception);
            }
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Hands the URL to the shell to open with its default handler; marking the event
            // handled stops further routing.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void button_browse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.RootFolder = Environment.SpecialFolder.MyComputer;
            // ProgramW6432 gives the native Program Files path even when this process runs as
            // 32-bit, where other Program Files lookups would be redirected to the x86 folder.
            if (Environment.Is64BitOperatingSystem) dlg.SelectedPath = Environment.GetEnvironmentVariable("ProgramW6432");
            else dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
            System.Windows.Forms.DialogResult result = dlg.ShowDialog();
            // Only OK copies the choice; cancelling keeps the current text box value.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                textBoxInstallDir.Text = dlg.SelectedPath;
            }
        }


        private void button_advanced_Click(object sender, RoutedEventArgs e)
        {
            // The main window is disabled only for the duration of the Show call and re-enabled as
            // soon as it returns.
            IxroVan.view.IsEnabled = false;
            AdvancedOptions.Show();
            IxroVan.view.IsEnabled = true;
        }
        private void sv_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer sv = sender as ScrollViewer;
            Visibility scrollBarVisibility = sv.ComputedVerticalScrollBarVisibility;
            // Shifts the content by the system scrollbar width while a vertical scrollbar is
            // visible.
            if (scrollBarVisibility == Visibility.Visible) grid_install.Margin = new Thickness(SystemParameters.VerticalScrollBarWidth, 0, 0, 0);
        }
	}
}
