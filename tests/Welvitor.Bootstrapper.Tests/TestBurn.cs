using System;
using System.Collections.Generic;
using Burn;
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

    // The Burn stand-in's engine, recording what the BA asks of Burn instead of running it.
    public class RecordingEngine : BurnEngine
    {
        public readonly List<LaunchAction> Planned = new List<LaunchAction>();
        public int Applied;

        public RecordingEngine() : base(null)
        {
        }

        // Creates the BA through BootstrapperCore's factory, as Burn does, and MainViewModel over it.
        public static MainViewModel Start(LaunchAction action, Display display, out RecordingEngine engine, out IBootstrapperApplication ba)
        {
            Command command = Program.CreateCommand(action, display, "");
            engine = new RecordingEngine();
            ba = new BootstrapperApplicationFactory().Create(engine, ref command);
            return new MainViewModel((BootstrapperApplication)ba);
        }

        public override void Plan(LaunchAction action) { Planned.Add(action); }
        public override void Apply(IntPtr hwndParent) { Applied++; }
    }
}
