// Stand-in for the lock tool, the host program that owns the registry keys TouchLockAction and
// BattConfig write, reads the commands and settings they send, and publishes the sensor readings
// their screens poll. It does no locking: it creates the keys, shows what was sent, and sets a
// value, the way to feed a reading.
//   LockTool init                      creates what is missing, keeping what exists
//   LockTool show                      prints the values under ActionSettings and LockSettings
//   LockTool set <key> <name> <value>  sets a DWORD (a number) or a string
using System;
using Microsoft.Win32;

namespace LockTool
{
    static class Program
    {
        const string VelvoTec = "Software\\VelvoTec\\";

        static RegistryKey Open(string key)
        {
            switch (key)
            {
                case "Keybd": return Registry.CurrentUser.CreateSubKey("ControlPanel\\Keybd");
                case "Keypad": return Registry.LocalMachine.CreateSubKey("System\\CurrentControlSet\\Keypad");
                default: return Registry.CurrentUser.CreateSubKey(VelvoTec + key);
            }
        }

        static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : "";
            if (command == "init" && args.Length == 1)
            {
                foreach (string key in new[] { "LockSettings", "Status", "Keybd", "Keypad" })
                {
                    Open(key).Close();
                }
                using (RegistryKey actions = Open("ActionSettings"))
                {
                    if (actions.GetValue("SettingsChanged") == null)
                    {
                        actions.SetValue("SettingsChanged", 0, RegistryValueKind.DWord);
                    }
                }
                return 0;
            }
            if (command == "show" && args.Length == 1)
            {
                foreach (string key in new[] { "ActionSettings", "LockSettings" })
                {
                    Console.WriteLine("[" + key + "]");
                    using (RegistryKey k = Open(key))
                    {
                        foreach (string name in k.GetValueNames())
                        {
                            Console.WriteLine(name + " = " + k.GetValue(name));
                        }
                    }
                }
                return 0;
            }
            if (command == "set" && args.Length == 4)
            {
                using (RegistryKey k = Open(args[1]))
                {
                    int number;
                    if (int.TryParse(args[3], out number))
                    {
                        k.SetValue(args[2], number, RegistryValueKind.DWord);
                    }
                    else
                    {
                        k.SetValue(args[2], args[3], RegistryValueKind.String);
                    }
                }
                return 0;
            }
            Console.Error.WriteLine("usage: LockTool init | show | set <key> <name> <value>");
            Console.Error.WriteLine("  key: LockSettings, ActionSettings, Status, Keybd (HKCU\\ControlPanel\\Keybd) or Keypad (HKLM\\System\\CurrentControlSet\\Keypad)");
            return 2;
        }
    }
}
