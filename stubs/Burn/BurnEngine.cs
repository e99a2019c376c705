// Stand-in for the Burn engine's side of IBootstrapperEngine (see Program.cs): variables, log,
// and Detect/Plan/Apply run one after another on one engine thread, which raises the BA's callbacks.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Burn
{
    public class BurnEngine : IBootstrapperEngine
    {
        private const int S_OK = 0;
        private const int E_MOREDATA = unchecked((int)0x800700EA);
        private const int E_NOTFOUND = unchecked((int)0x80070490);
        private const int E_INVALIDDATA = unchecked((int)0x8007000D);
        private const int E_USERCANCEL = unchecked((int)0x80070642); // ERROR_INSTALL_USEREXIT
        private const int E_INSTALLFAILURE = unchecked((int)0x80070643);
        private const string PackageId = "WelvitorPro";

        public readonly Dictionary<string, string> Variables = new Dictionary<string, string>();

        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly ManualResetEvent quit = new ManualResetEvent(false);
        private readonly string registrationFile;
        private IBootstrapperApplication ba;
        private LaunchAction planned;
        private int exitCode;

        public BurnEngine(string registrationFile)
        {
            this.registrationFile = registrationFile;
            Variables["WixBundleName"] = "Welvitor Pro";
            Variables["WixBundleVersion"] = "1.0.0.0";
        }

        /// <summary>
        /// Starts the engine thread and the BA, waits for Quit, and returns its exit code after OnShutdown
        /// </summary>
        public int Run(IBootstrapperApplication ba)
        {
            this.ba = ba;
            Thread engineThread = new Thread(() => { foreach (Action step in queue.GetConsumingEnumerable()) step(); });
            engineThread.IsBackground = true;
            engineThread.Start();
            ba.OnStartup();
            quit.WaitOne();
            ba.OnShutdown();
            return exitCode;
        }

        private string GetVariable(string name)
        {
            string value;
            lock (Variables) return Variables.TryGetValue(name, out value) ? value : null;
        }

        private void SetVariable(string name, string value)
        {
            lock (Variables)
            {
                if (value == null) Variables.Remove(name);
                else Variables[name] = value;
            }
        }

        public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue)
        {
            string value = GetVariable(wzVariable);
            if (value == null) return E_NOTFOUND;
            if (pcchValue <= value.Length)
            {
                pcchValue = value.Length + 1; // the size needed, with the terminating null
                return E_MOREDATA;
            }
            pcchValue = value.Length;
            Marshal.Copy((value + '\0').ToCharArray(), 0, wzValue, value.Length + 1);
            return S_OK;
        }

        public void SetVariableString(string wzVariable, IntPtr wzValue)
        {
            SetVariable(wzVariable, Marshal.PtrToStringUni(wzValue));
        }

        public int GetVariableNumeric(string wzVariable, out long pllValue)
        {
            pllValue = 0;
            string value = GetVariable(wzVariable);
            if (value == null) return E_NOTFOUND;
            return long.TryParse(value, out pllValue) ? S_OK : E_INVALIDDATA;
        }

        public void SetVariableNumeric(string wzVariable, long llValue)
        {
            SetVariable(wzVariable, llValue.ToString());
        }

        /// <summary>
        /// This stub writes each message to the console, whereas Burn writes it to the bundle's log
        /// file.
        /// </summary>
        public void Log(LogLevel level, string wzMessage)
        {
            Console.WriteLine("[" + level + "] " + wzMessage);
        }

        public virtual void Detect(IntPtr hwndParent)
        {
            queue.Add(DoDetect);
        }

        public virtual void Plan(LaunchAction action)
        {
            queue.Add(() => DoPlan(action));
        }

        public virtual void Apply(IntPtr hwndParent)
        {
            queue.Add(DoApply);
        }

        public void Quit(int dwExitCode)
        {
            exitCode = dwExitCode;
            quit.Set();
        }

        private void DoDetect()
        {
            Version bundleVersion = new Version(GetVariable("WixBundleVersion"));
            Version registered = File.Exists(registrationFile) ? new Version(File.ReadAllText(registrationFile).Trim()) : null;
            // The package count is fixed at 1 here, and "installed" means only that the
            // registration file holds the same version; Burn reports the bundle's real package
            // count and detected state.
            ba.OnDetectBegin(registered == bundleVersion, 1);
            if (registered != null && registered > bundleVersion)
            {
                long version = ((long)registered.Major << 48) | ((long)registered.Minor << 32) | ((long)Math.Max(registered.Build, 0) << 16) | (long)Math.Max(registered.Revision, 0);
                ba.OnDetectRelatedBundle("{" + PackageId + "}", RelationType.Upgrade, "", true, version, RelatedOperation.Downgrade);
            }
            ba.OnDetectComplete(S_OK);
        }

        private void DoPlan(LaunchAction action)
        {
            planned = action;
            int status = ba.OnPlanBegin(1) == Result.Cancel ? E_USERCANCEL : S_OK;
            ba.OnPlanComplete(status);
        }

        private void DoApply()
        {
            int status = ba.OnApplyBegin() == Result.Cancel ? E_USERCANCEL : S_OK;
            if (status == S_OK && planned != LaunchAction.Uninstall)
                status = Steps(percent => ba.OnCacheAcquireProgress(PackageId, PackageId, percent, 100, percent));
            if (status == S_OK) status = Execute();
            if (status == S_OK)
            {
                if (planned == LaunchAction.Uninstall) File.Delete(registrationFile);
                else File.WriteAllText(registrationFile, GetVariable("WixBundleVersion"));
            }
            // The restart value is fixed at None here, whereas Burn reports whether the applied
            // packages need a restart.
            ba.OnApplyComplete(status, ApplyRestart.None);
        }

        /// <summary>
        /// Runs the package. The variables StandInFilesInUse (files split by ';') and StandInError
        /// (a message) make it ask the BA the questions that Burn asks when that happens.
        /// </summary>
        private int Execute()
        {
            string files = GetVariable("StandInFilesInUse");
            if (files != null)
            {
                string[] fileList = files.Split(';');
                if (ba.OnExecuteFilesInUse(PackageId, fileList.Length, fileList) == Result.Cancel) return E_USERCANCEL;
            }
            int status = Steps(percent => ba.OnExecuteProgress(PackageId, percent, percent));
            string error = GetVariable("StandInError");
            if (status == S_OK && error != null &&
                ba.OnError(ErrorType.WindowsInstaller, PackageId, 1603, error, 0x10 | 5 /* MB_ICONERROR | MB_RETRYCANCEL */, 0, new string[0], 0) != Result.Retry)
                status = E_INSTALLFAILURE;
            return status;
        }

        /// <summary>
        /// Progress here is simulated in steps of 10 percent, 300 ms apart, rather than taken from
        /// a real download or install.
        /// </summary>
        private static int Steps(Func<int, Result> progress)
        {
            for (int percent = 0; percent <= 100; percent += 10)
            {
                if (progress(percent) == Result.Cancel) return E_USERCANCEL;
                Thread.Sleep(300);
            }
            return S_OK;
        }

        /// <summary>
        /// Each of these throws NotImplementedException in this stub, whereas Burn's engine carries
        /// them out.
        /// </summary>
        public void GetPackageCount(out int pcPackages) { throw new NotImplementedException(); }
        public int GetVariableVersion(string wzVariable, out long pqwValue) { throw new NotImplementedException(); }
        public void SetVariableVersion(string wzVariable, long qwValue) { throw new NotImplementedException(); }
        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut) { throw new NotImplementedException(); }
        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut) { throw new NotImplementedException(); }
        public void EvaluateCondition(string wzCondition, out bool pf) { throw new NotImplementedException(); }
        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult) { throw new NotImplementedException(); }
        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult) { throw new NotImplementedException(); }
        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash) { throw new NotImplementedException(); }
        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath) { throw new NotImplementedException(); }
        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword) { throw new NotImplementedException(); }
        public void CloseSplashScreen() { throw new NotImplementedException(); }
        public int Elevate(IntPtr hwndParent) { throw new NotImplementedException(); }
        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout) { throw new NotImplementedException(); }
    }
}
