using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Runtime.InteropServices;

namespace Welvitor.Bootstrapper
{
    /// <summary>
    /// Dll methods helper class
    /// </summary>
    public class GetSysLocale
    {
        [DllImport("kernel32.dll")]
        public static extern int GetSystemDefaultLCID();

        #region SyslocaleWIXlocaleConvert
        /// <summary>
        /// check the system locale and set app language
        /// </summary>
        /// <returns> the string of language code </returns>
        public static string getSystemLocale()
        {
            //get current windows locale
            int lcidSys = GetSystemDefaultLCID();
            string sysCode = "";
            IxroVan.viewModel.Bootstrapper.Engine.Log(LogLevel.Verbose, "WPD MainModelView - GetSysLocale" + lcidSys.ToString());
            //convert to culture
                switch (lcidSys)
                {
                    case 1033: sysCode = "en-US"; break;
                    case 1031: sysCode = "de-DE"; break;
                    case 1034: sysCode = "es-ES"; break;
                    case 3082: sysCode = "es-ES"; break;
                    case 1036: sysCode = "fr-FR"; break;
                    case 1043: sysCode = "nl-NL"; break;
                    case 1040: sysCode = "it-IT"; break;
                    default: sysCode = "en-US"; break;
                }
            return sysCode;
        }
        #endregion
    }
}
