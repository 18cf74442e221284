/*
 * Static helpers that drive the lock feature mainly through two registry keys under the current
 * user: on/off flags go into the lock-settings key, while the action-settings key holds a command
 * string and integer counters that are bumped to signal a change. The power and exit actions first
 * clear the active flag and bump the change counter, then hand off to PowerState or Application.
 * One routine installs the satellite resource assembly for the current culture, and another forces
 * memory pressure and then runs garbage collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TouchLockAction
{
  public static class Actions
  {
    /// <summary>
    /// Both keys are opened writable once, when the class is first used; if a key is absent the
    /// field stays null and the setters below quietly do nothing.
    /// </summary>
    private static RegistryKey lockSettingsKey = Registry.CurrentUser.OpenSubKey("Software\\VelvoTec\\LockSettings", true);
    private static RegistryKey actionSettingsKey = Registry.CurrentUser.OpenSubKey("Software\\VelvoTec\\ActionSettings", true);
    private const string actionSettingsPath = "Software\\VelvoTec\\ActionSettings";

    [DllImport("aygshell.dll")]
    public static extern IntPtr SHDeviceLockAndPrompt();

    public static void CheckLocalizationResources()
    {
      string applicationPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
      string rsrcPath = applicationPath + "\\TouchLockAction.resources.dll";

      // The whole installation block runs only while a "_nl" resource file is present; the staged
      // files are deleted at the end, so later calls skip it.
      if (File.Exists(rsrcPath + "_nl"))
      {
        // Windows Mobile version
        File.Copy(applicationPath + "\\TLA.exe", "\\Windows\\TouchLockAction.exe", true);

        CultureInfo ci = CultureInfo.CurrentCulture;
        string cultureName = ci.Name;
        Log.Debug("CurrentCulture: " + cultureName + " " + ci.EnglishName);

        // Falls back from a specific culture to its neutral language, e.g. "fr-FR" with no
        // "_fr-FR" file becomes "fr".
        if (!File.Exists(rsrcPath + "_" + cultureName))
        {
          if (ci.TwoLetterISOLanguageName.Equals("zh"))
          {
            // kludge for zh-CHS/zh-CHT
            cultureName = ci.Parent.Name;
          }
          else
          {
            string[] list = cultureName.Split('-');

            if (list.Length > 0)
            {
              cultureName = list[0];
            }
          }

          Log.Debug("Parent Culture: " + cultureName + " (" + ci.Parent.Name + ")=" + ci.Parent.EnglishName);
        }

        if (File.Exists(rsrcPath + "_" + cultureName))
        {
          // The chosen file is copied to "<app>\<culture>\TouchLockAction.resources.dll", the
          // subfolder layout where .NET looks for satellite resource assemblies.
          string directory = applicationPath + "\\" + cultureName;

          if (!Directory.Exists(directory))
          {
            Directory.CreateDirectory(directory);
          }

          string path1 = rsrcPath + "_" + cultureName;
          string path2 = applicationPath + "\\" + cultureName + "\\TouchLockAction.resources.dll";
          Log.Debug("File.Copy: " + path1 + "-> [" + path2 + "]");
          File.Copy(path1, path2, true);
        }

        // delete any others
        string[] extantResources = Directory.GetFiles(applicationPath, "TouchLockAction.resources.dll_*");

        foreach (string extantResource in extantResources)
        {
          Log.Debug("File.Delete: " + extantResource);
          File.Delete(extantResource);
        }
      }
    }


    public static void TouchLockActionActive(bool active)
    {
      if (Log.LogDebug)
      {
        Log.Debug("TouchLockActionActive() " + active);
      }
      // The flag is written as 1 or 0 before the counter is bumped, so a listener reacting to the
      // counter reads the new state.
      SetValue(actionSettingsKey, "TouchLockAction", active); // set current value triggers
      ActionSettingsChanged(); // trigger registry change
    }

    public static void ActionTLPCommand(string command)
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.ActionTLPCommand(" + command + ")");
      }
      if (!String.IsNullOrEmpty(command))
      {
        // Commands are stored upper-cased; a null or empty command leaves the registry untouched.
        SetActionSettingsKeyValue("Command", command.ToUpper());
      }
    }

    public static void ActionSettingsChanged()
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.ActionSettingsChanged()");
      }
      SetActionSettingsKeyValue("SettingsChanged");
    }

    public static void SettingSuspendOnBacklightOff(bool enable)
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.SettingSuspendOnBacklightOff(" + enable + ")");
      }
      SetLockSettingsKeyValue("SuspendOnBacklightOff", enable);
    }

    public static void SettingUnlockOnLightSensorTime(bool enable)
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.SettingUnlockOnLightSensorTime(" + enable + ")");
      }
      SetLockSettingsKeyValue("UnlockOnLightSensorTime", enable);
    }

    public static void SettingLockTouchPanelOnly(bool enable)
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.SettingLockTouchPanelOnly(" + enable + ")");
      }
      SetLockSettingsKeyValue("LockTouchPanelOnly", enable);
    }

    public static void SettingAutoLockOnPowerOn(bool enable)
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.SettingAutoLockOnPowerOn(" + enable + ")");
      }
      SetLockSettingsKeyValue("AutoLockOnPowerOn", enable);
    }

    /// <summary>
    /// Allocates up to 512 int arrays of 262144 elements (about 1 MB each) until memory runs out,
    /// holds them for ten seconds, then drops them and collects twice.
    /// </summary>
    public static int FreeMemory()
    {
      object[] o = null;
      int dummyInts = 0;

      try
      {
        const int BLOCKS = 512;
        o = new object[BLOCKS];
        for (int i = 0; i < BLOCKS; i++)
        {
          //allocate approx 1Mb if ints
          int[] data = new int[256 * 1024]; // Approx 1 Mb  = 262144*4 Bytes
          data[i] = i;
          o[i] = data;
          // The sum of i over the successful blocks is returned; if all 512 succeed it is
          // 0+1+…+511 = 130816.
          dummyInts += data[i];  //  Dummy reference to prevent compiler optimization.
        }
      }
      catch (OutOfMemoryException)
      {
      }
      // Dummy reference to prevent compiler optimization.
      int[] data2 = (int[])o[1];
      // Element 2 of block 1 was never written, so this adds 0.
      if (data2 != null) dummyInts += data2[2];
      Thread.Sleep(10000);
      o = null;
      GC.Collect();
      GC.GetTotalMemory(false);
      GC.Collect();

      return dummyInts;
    }

    public static void BackLightOff()
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.BackLightOff()");
      }
      PowerState.BacklightOff();
    }

    public static void Suspend()
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.Suspend()");
      }
      // The active flag is cleared before the device state changes, as in the other power and exit
      // actions below.
      TouchLockActionActive(false);
      PowerState.Suspend();
    }

    public static void PowerOff()
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.PowerOff()");
      }
      TouchLockActionActive(false);
      PowerState.PowerOff();
    }

    public static void SoftReset()
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.SoftReset()");
      }
      TouchLockActionActive(false);
      PowerState.SoftReset();
    }

    public static void Exit()
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.Exit()");
      }
      TouchLockActionActive(false);
      Application.Exit();
    }

    public static void Error(String msg)
    {
      Log.Debug(msg);
      MessageBox.Show(msg);
    }

    private static void SetLockSettingsKeyValue(string name, bool enable)
    {
      if (Log.LogDebug)
      {
        Log.Debug("Actions.SetLockSettingsKeyValue(" + name + ", " + enable + ")");
      }
      SetValue(lockSettingsKey, name, enable);
    }

    /// <summary>
    /// Treats the named value as a change counter: it is read as a boxed int, so it must already be
    /// stored as a DWORD, and each call raises it by one, e.g. 5 becomes 6.
    /// </summary>
    private static void SetActionSettingsKeyValue(string name)
    {
      if (actionSettingsKey == null)
      {
        return;
      }
      int value = (int) actionSettingsKey.GetValue(name);
      value++;
      if (Log.LogDebug)
      {
        Log.Debug("Actions.SetActionSettingsKeyValue(" + name + ", " + value + ")");
      }
      actionSettingsKey.SetValue(name, value);
    }

    private static void SetActionSettingsKeyValue(string name, string value)
    {
      if (actionSettingsKey == null)
      {
        return;
      }
      if (Log.LogDebug)
      {
        Log.Debug("Actions.SetActionSettingsKeyValue(" + name + ", " + value + ")");
      }
      actionSettingsKey.SetValue(name, value);
    }

    private static void SetValue(RegistryKey key, string name, bool enable)
    {
      if (key == null)
      {
        return;
      }
      // Booleans are stored as integers 1 or 0.
      key.SetValue(name, enable ? 1 : 0);
    }

  }
}
