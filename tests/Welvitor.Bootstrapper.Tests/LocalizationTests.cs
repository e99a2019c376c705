/*
 * Checks, for six cultures, that setting TranslationSource.Instance.CurrentCulture changes what
 * both the StringResources properties and the key indexer return. It also checks that the licence
 * text keeps its link markers and that the install-directory text keeps its [FS] placeholder, so
 * every translation can still be split and filled in. The test changes shared static culture state
 * and does not restore it.
 */
using System;
using System.Globalization;
using Welvitor.Bootstrapper.Localization;
using Xunit;

namespace Welvitor.Bootstrapper.Tests
{
    public class LocalizationTests
    {
        [Theory]
        [InlineData("en-US", "Advanced options", "Downloading")]
        [InlineData("de-DE", "Erweiterte Optionen", "Herunterladen")]
        [InlineData("es-ES", "Opciones avanzadas", "Descargando")]
        [InlineData("fr-FR", "Options avancées", "Téléchargement")]
        [InlineData("nl-NL", "Geavanceerde opties", "Downloaden")]
        [InlineData("it-IT", "Opzioni avanzate", "Download in corso")]
        public void CultureSwitchBringsTheStringsThePagesRead(string culture, string advanced, string download)
        {
            TranslationSource.Instance.CurrentCulture = new CultureInfo(culture);

            Assert.Equal(advanced, StringResources.InstallWindow_AdvancedButtonText);
            Assert.Equal(download, StringResources.ProgressWindow_InstallText1);
            Assert.Equal(advanced, TranslationSource.Instance["InstallWindow_AdvancedButtonText"]);
            string[] licence = StringResources.InstallWindow_LicenseAgreementText.Split(
                new[] { "[Terms_Url]", "[/Terms_Url]", "[Policy_Url]", "[/Policy_Url]" }, StringSplitOptions.None);
            // Four marker occurrences split the text into five pieces, as in
            // a[Terms_Url]b[/Terms_Url]c[Policy_Url]d[/Policy_Url]e; a missing or doubled marker
            // changes the count.
            Assert.Equal(5, licence.Length);
            Assert.Contains("[FS]", StringResources.InstallWindow_InstallDirText);
        }
    }
}
