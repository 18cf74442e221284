/*
 * Checks that Actions.Suspend and Actions.BackLightOff each make one power-state request, in call
 * order. The calls are observed through the lines that native code writes to stderr. It also
 * checks that the action leaves the TouchLockAction flag at 0.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace TouchLockAction.Tests
{
    /// <summary>Actions' public calls that reach the phone's power API.</summary>
    public class PowerTests
    {
        [DllImport("libc")] static extern int dup(int fd);
        [DllImport("libc")] static extern int dup2(int fd, int fd2);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern int open(string path, int flags, int mode);

        /// <summary>What native code writes on stderr while the action runs.</summary>
        static string NativeStderr(Action action)
        {
            string file = Path.GetTempFileName();
            // Keeps a duplicate of descriptor 2 so that stderr can be put back afterwards.
            int saved = dup(2);
            // O_CREAT is not needed because GetTempFileName has already created the file, and
            // O_TRUNC empties it.
            int fd = open(file, 1 | 512, 420); // O_WRONLY | O_TRUNC
            // Points descriptor 2 at the file. The extra descriptor can then be closed, because
            // descriptor 2 keeps the file open.
            dup2(fd, 2);
            close(fd);
            try { action(); }
            finally { dup2(saved, 2); close(saved); }
            // The file is read only after stderr has been restored, so everything written during
            // the action is in it.
            return File.ReadAllText(file);
        }

        [Fact]
        public void SuspendAndBacklightOffReachThePowerApi()
        {
            string requested = NativeStderr(() => { Actions.Suspend(); Actions.BackLightOff(); });
            // Exactly two lines are expected: the suspend request comes first and the backlight
            // request second, both with the same flags.
            Assert.Equal(new[]
            {
                "SetSystemPowerState(null, state=0x00200000, flags=0x00001000)",
                "SetSystemPowerState(null, state=0x01000000, flags=0x00001000)",
            }, requested.Trim().Split('\n'));
            Assert.Equal(0, (int)Ui.Key("ActionSettings").GetValue("TouchLockAction"));
        }
    }
}
