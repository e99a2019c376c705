/*
 * Exposes two functions of the native Welvitor_KissMetrics.dll to managed code through P/Invoke;
 * the class holds no state of its own.
 */
using System.Runtime.InteropServices;

namespace Welvitor.Bootstrapper
{
    internal class KissMetrics
    {
        #region Import DLL

        /// <summary>
        /// The DLL loads on first call, so a missing file throws DllNotFoundException then, not at
        /// startup.
        /// </summary>
        [DllImport("Welvitor_KissMetrics.dll", EntryPoint = "KM_RecordEvent_FromBootstrapper")]
        public static extern void KM_RecordEvent_FromBootstrapper(string inVersion, string inInstallSource, string inLanguage, string inErrorCode, string inEventName);

        [DllImport("Welvitor_KissMetrics.dll", EntryPoint = "KM_Alias_FrommBootstrapper")]
        public static extern void KM_Alias_FrommBootstrapper(string inEmail);

        #endregion


    }
}
