using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Welvitor.Bootstrapper.ViewModel;

[assembly: BootstrapperApplication(typeof(Welvitor.Bootstrapper.Tests.TestBootstrapperApplication))]

namespace Welvitor.Bootstrapper.Tests
{
    // The BA that the tests' App.config names; the tests hand it to MainViewModel themselves.
    public class TestBootstrapperApplication : BootstrapperApplication
    {
        protected override void Run()
        {
        }
    }

    // An engine that records what the BA asks of Burn.
    public class RecordingEngine : IBootstrapperEngine
    {
        public readonly List<LaunchAction> Planned = new List<LaunchAction>();
        public int Applied;

        // Creates the BA through BootstrapperCore's factory, as Burn does, and MainViewModel over it.
        public static MainViewModel Start(LaunchAction action, Display display, out RecordingEngine engine, out IBootstrapperApplication ba)
        {
            object boxed = new Command();
            typeof(Command).GetField("action", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(boxed, action);
            typeof(Command).GetField("display", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(boxed, display);
            Command command = (Command)boxed;
            engine = new RecordingEngine();
            ba = new BootstrapperApplicationFactory().Create(engine, ref command);
            return new MainViewModel((BootstrapperApplication)ba);
        }

        public void Plan(LaunchAction action) { Planned.Add(action); }
        public void Apply(IntPtr hwndParent) { Applied++; }
        public void Log(LogLevel level, string wzMessage) { }

        public void GetPackageCount(out int pcPackages) { throw new NotImplementedException(); }
        public int GetVariableNumeric(string wzVariable, out long pllValue) { throw new NotImplementedException(); }
        public int GetVariableString(string wzVariable, IntPtr wzValue, ref int pcchValue) { throw new NotImplementedException(); }
        public int GetVariableVersion(string wzVariable, out long pqwValue) { throw new NotImplementedException(); }
        public int FormatString(string wzIn, StringBuilder wzOut, ref int pcchOut) { throw new NotImplementedException(); }
        public int EscapeString(string wzIn, StringBuilder wzOut, ref int pcchOut) { throw new NotImplementedException(); }
        public void EvaluateCondition(string wzCondition, out bool pf) { throw new NotImplementedException(); }
        public void SendEmbeddedError(int dwErrorCode, string wzMessage, int dwUIHint, out int pnResult) { throw new NotImplementedException(); }
        public void SendEmbeddedProgress(int dwProgressPercentage, int dwOverallProgressPercentage, out int pnResult) { throw new NotImplementedException(); }
        public void SetUpdate(string wzLocalSource, string wzDownloadSource, long qwValue, UpdateHashType hashType, byte[] rgbHash, int cbHash) { throw new NotImplementedException(); }
        public void SetLocalSource(string wzPackageOrContainerId, string wzPayloadId, string wzPath) { throw new NotImplementedException(); }
        public void SetDownloadSource(string wzPackageOrContainerId, string wzPayloadId, string wzUrl, string wzUser, string wzPassword) { throw new NotImplementedException(); }
        public void SetVariableNumeric(string wzVariable, long llValue) { throw new NotImplementedException(); }
        public void SetVariableString(string wzVariable, IntPtr wzValue) { throw new NotImplementedException(); }
        public void SetVariableVersion(string wzVariable, long qwValue) { throw new NotImplementedException(); }
        public void CloseSplashScreen() { throw new NotImplementedException(); }
        public void Detect(IntPtr hwndParent) { throw new NotImplementedException(); }
        public int Elevate(IntPtr hwndParent) { throw new NotImplementedException(); }
        public void Quit(int dwExitCode) { throw new NotImplementedException(); }
        public void LaunchApprovedExe(IntPtr hwndParent, string wzApprovedExeForElevationId, string wzArguments, int dwWaitForInputIdleTimeout) { throw new NotImplementedException(); }
    }
}
