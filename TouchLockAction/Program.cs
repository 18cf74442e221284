/*
 * Runs the device's lock actions either through a form or as a one-shot command-line tool. With no
 * arguments, it checks for the localization resources, puts the app in unlock mode and runs the
 * form's message loop. With arguments, it matches each one case-insensitively against the action
 * names and passes it on to Actions, mostly as a "!"-prefixed command string. Setting toggles are
 * followed by ActionSettingsChanged, and Exec takes the next argument as its command. After the
 * last argument it calls Actions.Exit.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Diagnostics;

namespace TouchLockAction
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main(String[] args) 
        {
            // The debug flag is copied from Settings before the first log call, so the Debug line
            // below already follows the setting.
            Log.LogDebug = Settings.LogDebug;
            Log.Debug("Main() [" + String.Join(" ", args) + "]");
            // A null or empty argument array both mean an interactive start.
            if (args == null || args.Length == 0) {
                Actions.CheckLocalizationResources(); // check if resource dlls are present, else fail
                // Unlock runs before the form is created, so the form opens in the unlocked state.
                Actions.ActionTLPCommand("!UNLOCK"); // start app in unlock mode
                Application.Run(new TouchLockActionForm());
            } else {           
                // The length is read once, and the loop index can be moved forward inside the body
                // when Exec takes its command argument.
                int l = args.Length;
                for (int i = 0; i < l; i++) {               
                    // The flag is reset for each argument, so ActionSettingsChanged runs once per
                    // setting argument. For example, "EnableLockTouchPanelOnly
                    // DisableAutoLockOnPowerOn" calls it twice.
                    bool settingsChanged = false;
                    String arg = args[i];                
                    if (Log.LogDebug) {
                        Log.Debug("Main argument: [" + arg + "]");
                    }

                    // This test comes before the named actions, so any "!"-prefixed argument is
                    // passed through unchanged. That makes "!LOCKSCREEN" and "LockScreen" issue
                    // the same command.
                    if (arg.StartsWith("!", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.ActionTLPCommand(arg);
                    } else if (arg.Equals("Unlock", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.ActionTLPCommand("!UNLOCK");
                    } else if (arg.Equals("LockScreen", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.ActionTLPCommand("!LOCKSCREEN");
                    } else if (arg.Equals("LockSuspend", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.ActionTLPCommand("!LOCKSUSPEND");
                    } else if (arg.Equals("Lock", StringComparison.InvariantCultureIgnoreCase)) { // synonym
                        // "Lock" sends the same command as "LockSuspend".
                        Actions.ActionTLPCommand("!LOCKSUSPEND");
                    } else if (arg.Equals("Suspend", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.ActionTLPCommand("!SUSPEND");
                    } else if (arg.Equals("BacklightOn", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.ActionTLPCommand("!BACKLIGHTON");
                    } else if (arg.Equals("BacklightOff", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.ActionTLPCommand("!BACKLIGHTOFF");
                    } else if (arg.Equals("EnableSuspendOnBacklightOff", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.SettingSuspendOnBacklightOff(true);
                        settingsChanged = true;
                    } else if (arg.Equals("DisableSuspendOnBacklightOff", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.SettingSuspendOnBacklightOff(false);
                        settingsChanged = true;
                    } else if (arg.Equals("EnableUnlockOnLightSensorTime", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.SettingUnlockOnLightSensorTime(true);
                        settingsChanged = true;
                    } else if (arg.Equals("DisableUnlockOnLightSensorTime", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.SettingUnlockOnLightSensorTime(false);
                        settingsChanged = true;
                    } else if (arg.Equals("EnableLockTouchPanelOnly", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.SettingLockTouchPanelOnly(true);
                        settingsChanged = true;
                    } else if (arg.Equals("DisableLockTouchPanelOnly", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.SettingLockTouchPanelOnly(false);
                        settingsChanged = true;
                    } else if (arg.Equals("EnableAutoLockOnPowerOn", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.SettingAutoLockOnPowerOn(true);
                        settingsChanged = true;
                    } else if (arg.Equals("DisableAutoLockOnPowerOn", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.SettingAutoLockOnPowerOn(false);
                        settingsChanged = true;
                    } else if (arg.Equals("FreeMemory", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.FreeMemory();
                    } else if (arg.Equals("PowerOff", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.PowerOff();
                    } else if (arg.Equals("SoftReset", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.SoftReset();
                    } else if (arg.Equals("Exit", StringComparison.InvariantCultureIgnoreCase)) {
                        Actions.Exit();
                    } else if (arg.Equals("Exec", StringComparison.InvariantCultureIgnoreCase)) {
                        // extract extra parameter
                        i++;
                        // Exec takes the next argument as the command; if Exec is last, the command
                        // is empty and its start fails with the error box below.
                        String cmdarg = i < l ? args[i] : "";
                        // Quote characters become spaces before trimming, so the argument
                        // "\"app.exe\"" becomes app.exe. Quotes inside the string are left as
                        // spaces.
                        cmdarg = cmdarg.Replace('"', ' ');
                        cmdarg = cmdarg.Trim();
                        String parameters = "";
                        // check for parameters
                        int indexSemiColon = cmdarg.IndexOf(';');
                        // Only the first semicolon splits the command from its parameters, and
                        // only when it is not the first character. "calc.exe;-x" gives command
                        // "calc.exe" and parameters "-x". ";-x" stays whole as the command and
                        // gets empty parameters.
                        if (indexSemiColon > 0) {
                            parameters = cmdarg.Substring(indexSemiColon+1);
                            cmdarg = cmdarg.Substring(0, indexSemiColon);
                        }
                        // execute
                        try {
                            // Process.Start is called with the command and the parameter string as
                            // separate arguments.
                            Process.Start(cmdarg, parameters);
                        } catch (Exception ex) {
                            // The exception is caught here and reported through Actions.Error,
                            // together with the command and parameters, instead of leaving Main.
                            Actions.Error("Error in executing\ncommand=[" + cmdarg + "]\nparameters=[" + parameters + "].\nException: " + ex.Message);
                        }
                    } else {
                        // A name that matches no action is reported through Actions.Error, showing
                        // the argument as it was given.
                        Actions.Error("Error: Unknown action: [" + arg + "]");
                    }

                    // This check runs after the action so the changed setting is already stored
                    // when ActionSettingsChanged is called.
                    if (settingsChanged) { // an action changed a setting
                        Actions.ActionSettingsChanged();
                    }
                }
                // Exit is called once every argument has been handled, so command-line mode never
                // reaches the form's message loop.
                Actions.Exit();
            }
        }
    }
}
