// Stand-in for Burn, the WiX 3 bundle engine (the host program), which runs only on Windows and
// which no registry serves. It starts the BA the way Burn does: BootstrapperCore's factory reads this
// program's config file, which is the BA's own BootstrapperCore.config, and creates the class that the
// BA's assembly registers. BurnEngine then answers the BA's engine calls and raises its callbacks.
// It installs nothing: "installed" is a registration file beside this program.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Burn
{
    public static class Program
    {
        // Burn's BOOTSTRAPPER_COMMAND, the native struct that BootstrapperCore's Command is marshalled from
        [StructLayout(LayoutKind.Sequential)]
        private struct BurnCommand
        {
            [MarshalAs(UnmanagedType.U4)] public LaunchAction action;
            [MarshalAs(UnmanagedType.U4)] public Display display;
            [MarshalAs(UnmanagedType.U4)] public Restart restart;
            [MarshalAs(UnmanagedType.LPWStr)] public string wzCommandLine;
            [MarshalAs(UnmanagedType.I4)] public int nCmdShow;
            [MarshalAs(UnmanagedType.U4)] public ResumeType resume;
            public IntPtr hwndSplashScreen;
            [MarshalAs(UnmanagedType.I4)] public RelationType relation;
            [MarshalAs(UnmanagedType.Bool)] public bool passthrough;
            [MarshalAs(UnmanagedType.LPWStr)] public string wzLayoutDirectory;
        }

        /// <summary>
        /// Burn's command line: /quiet, /passive, /uninstall, /repair, and Name=Value variables
        /// </summary>
        public static int Main(string[] args)
        {
            BurnEngine engine = new BurnEngine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registration.txt"));
            LaunchAction action = LaunchAction.Install;
            Display display = Display.Full;
            foreach (string arg in args)
            {
                switch (arg.ToLowerInvariant())
                {
                    case "/quiet": display = Display.None; break;
                    case "/passive": display = Display.Passive; break;
                    case "/uninstall": action = LaunchAction.Uninstall; break;
                    case "/repair": action = LaunchAction.Repair; break;
                    default:
                        int equals = arg.IndexOf('=');
                        if (equals > 0) engine.Variables[arg.Substring(0, equals)] = arg.Substring(equals + 1);
                        break;
                }
            }

            Command command = CreateCommand(action, display, string.Join(" ", args));
            IBootstrapperApplication ba = new BootstrapperApplicationFactory().Create(engine, ref command);
            return engine.Run(ba);
        }

        /// <summary>
        /// Fills the Command struct the way Burn passes it: marshalled from the native layout
        /// </summary>
        public static Command CreateCommand(LaunchAction action, Display display, string commandLine)
        {
            BurnCommand burnCommand = new BurnCommand
            {
                action = action,
                display = display,
                restart = Restart.Prompt,
                wzCommandLine = commandLine,
                nCmdShow = 1, // SW_SHOWNORMAL
                resume = ResumeType.None,
                relation = RelationType.None,
            };
            IntPtr native = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BurnCommand)));
            try
            {
                Marshal.StructureToPtr(burnCommand, native, false);
                return (Command)Marshal.PtrToStructure(native, typeof(Command));
            }
            finally
            {
                Marshal.DestroyStructure(native, typeof(BurnCommand));
                Marshal.FreeHGlobal(native);
            }
        }
    }
}
