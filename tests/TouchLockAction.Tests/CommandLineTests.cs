/*
 * Runs TouchLockAction.exe with arguments through the Cli helper, then reads back the stored
 * settings through its Show output. Each test starts a new Cli and checks the resulting Command
 * string, the toggles, the SettingsChanged counter, the active flag, or output from started
 * programs. The last test calls Main in process instead, so it can catch the modal error box.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace TouchLockAction.Tests
{
    /// <summary>TouchLockAction.exe with arguments, as a user runs it.</summary>
    public class CommandLineTests
    {
        [Fact]
        public void LockWordsAndRawCommandsReachTheCommandUpperCased()
        {
            Cli cli = new Cli();
            // A known lock word becomes a command prefixed with ! and upper-cased.
            cli.TouchLockAction("LockScreen");
            Assert.Contains("Command = !LOCKSCREEN", cli.Show());
            cli.TouchLockAction("lock");
            // The word lock is stored as !LOCKSUSPEND, not as !LOCK.
            Assert.Contains("Command = !LOCKSUSPEND", cli.Show());
            cli.TouchLockAction("!backlightOff");
            // An argument that already starts with ! passes through with only its case changed.
            Assert.Contains("Command = !BACKLIGHTOFF", cli.Show());
        }

        [Fact]
        public void MainLogsItsArguments()
        {
            Cli cli = new Cli();
            // Debug logging is turned on first, so the run writes its arguments to the log.
            cli.Run("LockTool.exe", "set", "LockSettings", "LogDebug", "1");
            cli.TouchLockAction("Unlock", "BacklightOn");
            Assert.Contains("Main() [Unlock BacklightOn]", File.ReadAllText(Path.Combine(cli.Home, "\\touchlockaction.log.txt")));
        }

        [Fact]
        public void TogglesStoreTheValueSettingsReadsAndBumpSettingsChanged()
        {
            Cli cli = new Cli();
            cli.TouchLockAction("EnableSuspendOnBacklightOff", "EnableUnlockOnLightSensorTime", "DisableAutoLockOnPowerOn", "EnableLockTouchPanelOnly");
            string[] shown = cli.Show();
            Assert.Contains("SuspendOnBacklightOff = 1", shown);
            Assert.Contains("UnlockOnLightSensorTime = 1", shown);
            Assert.Contains("AutoLockOnPowerOn = 0", shown);
            Assert.Contains("LockTouchPanelOnly = 1", shown);
            // The counter carries over between runs: a second run with one toggle and Exit takes
            // it from 5 to 8.
            Assert.Contains("SettingsChanged = 5", shown); // one per toggle, one for the exit
            cli.TouchLockAction("DisableUnlockOnLightSensorTime", "Exit");
            shown = cli.Show();
            Assert.Contains("UnlockOnLightSensorTime = 0", shown);
            Assert.Contains("SettingsChanged = 8", shown);
        }

        [Fact]
        public void FreeMemoryWaitsTenSecondsThenExits()
        {
            Cli cli = new Cli();
            Stopwatch watch = Stopwatch.StartNew();
            cli.TouchLockAction("FreeMemory");
            // The run must take at least ten seconds; the upper limit of 50 allows for a slow
            // machine.
            Assert.InRange(watch.Elapsed.TotalSeconds, 10, 50);
            Assert.Contains("TouchLockAction = 0", cli.Show());
        }

        [Fact]
        public void PowerOffClearsTheActiveFlagAndStartsTheWarning()
        {
            Cli cli = new Cli();
            // The output contains the line printed by the warning program it starts.
            Assert.Contains("PowerOffWarning.exe: PowerOff", cli.TouchLockAction("PowerOff"));
            Assert.Contains("TouchLockAction = 0", cli.Show());
        }

        [Fact]
        public void SoftResetAsksForAForcedReset()
        {
            Cli cli = new Cli();
            // SoftReset requests this state and flag pair.
            Assert.Contains("state=0x00800000, flags=0x00001000", cli.TouchLockAction("SoftReset"));
            Assert.Contains("TouchLockAction = 0", cli.Show());
        }

        [Fact]
        public void ExecStartsTheProgramWithItsParameters()
        {
            Cli cli = new Cli();
            // The quoted argument is split at the semicolon into the program and its parameters.
            Assert.Contains("OperaL.exe: page.html", cli.TouchLockAction("Exec", "\"OperaL.exe;page.html\""));
        }

        [Fact]
        public void AFailingExecAndAnUnknownWordShowTheErrorBox()
        {
            string shown = null;
            // Main runs in process inside a message loop so that WithModal can read the error
            // box's text and close it.
            Ui.Run(() => Ui.WithModal(() => Ui.Main("Exec", "no-such-program;-x"), box => { shown = Ui.Texts(box); box.Close(); }));
            Assert.Contains("command=[no-such-program]\nparameters=[-x]", shown);
            Ui.Run(() => Ui.WithModal(() => Ui.Main("Bogus"), box => { shown = Ui.Texts(box); box.Close(); }));
            Assert.Contains("Error: Unknown action: [Bogus]", shown);
        }
    }
}
