/*
 * Drives MainViewModel through the BA callbacks that Burn would raise. RecordingEngine records
 * Plan and Apply calls instead of running them. Each test calls the callbacks directly on the test
 * thread, then checks the view model's page flags, its progress values and what was planned or
 * applied. Together the tests cover detection, a quiet run, the step from plan to apply, progress
 * with cancellation, and the three commands.
 */
using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Welvitor.Bootstrapper.ViewModel;
using Xunit;

namespace Welvitor.Bootstrapper.Tests
{
    public class MainViewModelTests
    {
        /// <summary>
        /// A related-bundle version packs major, minor, build and revision into 16-bit fields with
        /// major in the top one, so 2L &lt;&lt; 48 is version 2.0.0.0.
        /// </summary>
        private const long Version2 = 2L << 48;

        /// <summary>
        /// The columns are: installed, newer bundle present, then the expected install, uninstall
        /// and downgrade flags. For example, the first row has nothing installed and no newer
        /// bundle, so it expects only the install page.
        /// </summary>
        [Theory]
        [InlineData(false, false, true, false, false)]
        [InlineData(true, false, false, true, false)]
        [InlineData(false, true, false, false, true)]
        public void DetectionSetsThePageState(bool installed, bool newerBundle, bool install, bool uninstall, bool downgrade)
        {
            RecordingEngine engine;
            IBootstrapperApplication ba;
            MainViewModel vm = RecordingEngine.Start(LaunchAction.Install, Display.Full, out engine, out ba);

            ba.OnDetectBegin(installed, 1);
            if (newerBundle) ba.OnDetectRelatedBundle("{bundle}", RelationType.Upgrade, "", true, Version2, RelatedOperation.Downgrade);

            Assert.Equal(install, vm.InstallEnabled);
            Assert.Equal(uninstall, vm.UninstallEnabled);
            Assert.Equal(downgrade, vm.DowngradeEnabled);
            Assert.False(vm.ErrorEnabled);
        }

        [Fact]
        public void QuietRunPlansTheCommandActionAfterDetection()
        {
            RecordingEngine engine;
            IBootstrapperApplication ba;
            MainViewModel vm = RecordingEngine.Start(LaunchAction.Uninstall, Display.None, out engine, out ba);

            ba.OnDetectBegin(true, 1);
            ba.OnDetectComplete(0);

            // With Display.None, completing detection is expected to plan the command's action,
            // here Uninstall, exactly once and without any page choice.
            Assert.Equal(LaunchAction.Uninstall, Assert.Single(engine.Planned));
            Assert.True(vm.ProgressUninstallEnabled);
            Assert.False(vm.ProgressInstallEnabled);
        }

        [Fact]
        public void SuccessfulPlanApplies()
        {
            RecordingEngine engine;
            IBootstrapperApplication ba;
            RecordingEngine.Start(LaunchAction.Install, Display.None, out engine, out ba);

            // 0 is S_OK; a successful plan is expected to call Apply once.
            ba.OnPlanComplete(0);

            Assert.Equal(1, engine.Applied);
        }

        [Fact]
        public void ProgressSetsTheValuesAndAnswersCancelOnceConfirmed()
        {
            RecordingEngine engine;
            IBootstrapperApplication ba;
            MainViewModel vm = RecordingEngine.Start(LaunchAction.Install, Display.None, out engine, out ba);

            Assert.NotEqual(Result.Cancel, ba.OnCacheAcquireProgress("pkg", "payload", 40, 100, 40));
            Assert.NotEqual(Result.Cancel, ba.OnExecuteProgress("pkg", 70, 70));
            Assert.Equal(40, vm.Download_Progress);
            Assert.Equal(70, vm.Install_Progress);

            // Once cancellation is confirmed, both progress callbacks are expected to answer
            // Cancel, while Install_Progress still takes the new value, 80.
            vm.CancelConfirmed = true;

            Assert.Equal(Result.Cancel, ba.OnCacheAcquireProgress("pkg", "payload", 50, 100, 50));
            Assert.Equal(Result.Cancel, ba.OnExecuteProgress("pkg", 80, 80));
            Assert.Equal(80, vm.Install_Progress);
        }

        [Theory]
        [InlineData(LaunchAction.Install)]
        [InlineData(LaunchAction.Uninstall)]
        [InlineData(LaunchAction.Repair)]
        public void EachCommandPlansItsActionAndSetsItsProgressFlag(LaunchAction action)
        {
            RecordingEngine engine;
            IBootstrapperApplication ba;
            // Starting from LaunchAction.Unknown, the planned action is expected to come only from
            // the command that is executed.
            MainViewModel vm = RecordingEngine.Start(LaunchAction.Unknown, Display.Full, out engine, out ba);

            (action == LaunchAction.Install ? vm.InstallCommand : action == LaunchAction.Uninstall ? vm.UninstallCommand : vm.RepairCommand).Execute(null);

            Assert.Equal(action, Assert.Single(engine.Planned));
            Assert.Equal(action == LaunchAction.Install, vm.ProgressInstallEnabled);
            Assert.Equal(action == LaunchAction.Uninstall, vm.ProgressUninstallEnabled);
            Assert.Equal(action == LaunchAction.Repair, vm.ProgressRepairEnabled);
        }
    }
}
