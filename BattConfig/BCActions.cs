/*
 * Gathers static helpers for the configuration program: a screen-orientation test, exit and error
 * reporting, a change signal written to a per-user registry counter, and a one-time pruning of
 * localized resource assemblies. The registry key is opened once, with write access, when the
 * class is first used. If that key does not exist it stays null, and signalling a change then does
 * nothing. The resource step copies at most one culture file next to the executable into its
 * culture subfolder, then deletes every suffixed resource file.
 */
namespace BattConfig {
    using System;
    using System.IO;
    using System.Globalization;
    using System.Reflection;
    using Microsoft.Win32;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics;

    public static class BCActions {
        private const string actionSettingsPath = "Software\\VelvoTec\\ActionSettings";
        private static RegistryKey actionSettingsKey = Registry.CurrentUser.OpenSubKey(actionSettingsPath, true);

        /// <summary>
        /// A square screen counts as portrait, because the test is height &gt;= width.
        /// </summary>
        public static bool IsPortrait() {
            Rectangle bounds = Screen.PrimaryScreen.Bounds;
            return (bounds.Height >= bounds.Width);
        }

        /// <summary>
        /// Signals a change by incrementing the SettingsChanged counter rather than writing a fixed
        /// flag, so each call leaves a value different from the one before.
        /// </summary>
        public static void ActionSettingsChanged() {
            if (BCLog.LogDebug) {
                BCLog.Debug("BCActions.ActionSettingsChanged()");
            }
            SetActionSettingsKeyValue("SettingsChanged");
        }

        public static void Exit() {
            if (BCLog.LogDebug) {
                BCLog.Debug("BCActions.Exit()");
            }
            Application.Exit();
        }

        /// <summary>
        /// Logs even when BCLog.LogDebug is off, unlike the other methods here, and then blocks on
        /// a modal message box.
        /// </summary>
        public static void Error(string msg) {
            BCLog.Debug(msg);
            MessageBox.Show(msg);
        }

        // If culture resource file nl is available, then remove all other resource files
        // other than en.
        public static void CheckLocalizationResources() {
            // pre: nothing.
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
            string resFile = dir + @"\BattConfig.resources.dll";
            // The Dutch file serves as the marker: without it nothing is copied or deleted.
            if (!File.Exists(resFile + "_nl")) {
                return;
            }
            CultureInfo info = CultureInfo.CurrentCulture;
            string name = info.Name;
            BCLog.Debug("CurrentCulture: " + name + " " + info.EnglishName);
            if (!File.Exists(resFile + "_" + name)) {
                // Falls back from the full culture name to a language name. Chinese uses the
                // parent culture's name, and any other culture keeps the part before the first
                // hyphen, so "de-AT" becomes "de".
                if (info.TwoLetterISOLanguageName.Equals("zh")) {
                    // Fix Simplified Chinese country lookup
                    name = info.Parent.Name;
                } else {
                    string[] names = name.Split(new char[] {'-'});
                    if (names.Length > 0) {
                        name = names[0];
                    }
                }
                BCLog.Debug("Parent Culture: " + name + 
                    " (" + info.Parent.Name + ")=" + info.Parent.EnglishName);
            }
            if (File.Exists(resFile + "_" + name)) {
                // directory and file must exist, before "renaming" it
                if (!Directory.Exists(dir + @"\" + name)) {
                    Directory.CreateDirectory(dir + @"\" + name);
                }
                string source = resFile + "_" + name;
                string dest = dir + @"\" + name + @"\BattConfig.resources.dll";
                BCLog.Debug("File.Copy: " +
                    source + "-> [" + dest + "]");
                File.Copy(source, dest, true);
            }
            // now remove all unnecessary language ressource .dll's
            string[] resources = Directory.GetFiles(dir, @"BattConfig.resources.dll_*");
            foreach (string res in resources) {
                BCLog.Debug("File.Delete: " + res);
                File.Delete(res);
            }
        }

        private static void SetActionSettingsKeyValue(string name) {
            if (actionSettingsKey == null) {
                return;
            }
            // The counter must already exist as an integer value for the cast to int to succeed;
            // one more than it is written back.
            int value = (int) actionSettingsKey.GetValue(name);
            value = value + 1;
            if (BCLog.LogDebug) {
                BCLog.Debug("BCActions.SetActionSettingsKeyValue(" +
                        name + ", " + value + ")");
            }
            actionSettingsKey.SetValue(name, value);
        }
    }
}
