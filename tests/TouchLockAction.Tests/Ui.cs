using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TouchLockAction.Tests
{
    /// <summary>
    /// Runs each test's forms on a thread of their own, as the program runs its forms on one thread,
    /// and starts the next test with no screen left over.
    /// </summary>
    static class Ui
    {
        public static void Run(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                finally
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                    foreach (Type type in typeof(Actions).Assembly.GetTypes().Where(t => typeof(Form).IsAssignableFrom(t)))
                    {
                        FieldInfo instance = type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
                        if (instance != null) instance.SetValue(null, null);
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(120000), "the forms did not finish");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Lets the forms' timers run for a while, in a message loop as the program's.</summary>
        public static void Pump(int milliseconds)
        {
            using (Form wait = new Form())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                wait.ShowInTaskbar = false;
                wait.StartPosition = FormStartPosition.Manual;
                wait.Bounds = new System.Drawing.Rectangle(0, 0, 1, 1);
                timer.Interval = milliseconds;
                timer.Tick += delegate { timer.Stop(); wait.Close(); };
                timer.Start();
                wait.ShowDialog();
            }
        }

        public static T Get<T>(object owner, string name)
        {
            Type type = owner as Type ?? owner.GetType();
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(owner is Type ? null : owner);
        }

        /// <summary>Clicks a menu item or a control of a form, as a tap does.</summary>
        public static void Click(object form, string name)
        {
            object item = Get<object>(form, name);
            MenuItem menuItem = item as MenuItem;
            if (menuItem != null) menuItem.PerformClick();
            else typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { EventArgs.Empty });
        }

        /// <summary>Presses the mouse on a control, as a tap does.</summary>
        public static void MouseDown(Control control, int x, int y)
        {
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// Runs an action that opens a modal dialog, and hands the dialog to inside, which must close it.
        /// </summary>
        public static void WithModal(Action action, Action<Form> inside)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 300;
            timer.Tick += delegate
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (modal != null)
                {
                    timer.Stop();
                    inside(modal);
                }
            };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
        }

        /// <summary>The caption and the message a dialog shows.</summary>
        public static string Texts(Form dialog)
        {
            return dialog.Text + "\n" + string.Join("\n", dialog.GetType()
                .GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog)));
        }

        /// <summary>Runs TouchLockAction's Main in this process, as the program starts.</summary>
        public static void Main(params string[] args)
        {
            typeof(Actions).Assembly.GetType("TouchLockAction.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        public static RegistryKey Key(string name)
        {
            return Registry.CurrentUser.OpenSubKey("Software\\VelvoTec\\" + name, true);
        }
    }

    /// <summary>
    /// Runs the programs as a user does on the command line, each test with a registry of its own
    /// laid out by the lock tool's stand-in.
    /// </summary>
    class Cli
    {
        static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        readonly string home = Path.Combine(Path.GetTempPath(), "tla-" + Guid.NewGuid().ToString("N"));

        public Cli()
        {
            Directory.CreateDirectory(home);
            Run("LockTool.exe", "init");
        }

        public string Home { get { return home; } }

        public string Run(string program, params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, program) + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.WorkingDirectory = home;
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(home, "machine");
            using (Process process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000), program + " did not exit");
                return output + error.Result;
            }
        }

        public string TouchLockAction(params string[] args)
        {
            return Run("TouchLockAction.exe", args);
        }

        /// <summary>What the lock tool shows, a line each.</summary>
        public string[] Show()
        {
            return Run("LockTool.exe", "show").Split('\n').Select(l => l.Trim()).ToArray();
        }
    }
}
