using System.Runtime.InteropServices;

namespace TouchLockAction
{
  public static class PowerState
  {
    [DllImport("CoreDLL")]
    public static extern int SetSystemPowerState(string stateName, PowerStateFlags powerState, DevicePowerFlags flags);

    /// <summary>
    /// Turn the screen backlight off - useful after a touch lock.
    /// </summary>
    public static void BacklightOff()
    {
      if (Log.LogDebug) Log.Debug("PowerState.BacklightOff()");
      // Forcing the user-idle state turns off the backlight without suspending the device.
      SetSystemPowerState(null, PowerStateFlags.POWER_STATE_USERIDLE, DevicePowerFlags.POWER_FORCE);
    }
    /// <summary>
    /// Suspends opration by putting the unit into sleep mode.
    /// </summary>
    public static void Suspend()
    {
      if (Log.LogDebug) Log.Debug("PowerState.Suspend()");
      SetSystemPowerState(null, PowerStateFlags.POWER_STATE_SUSPEND , DevicePowerFlags.POWER_FORCE);
    }
    /// <summary>
    /// Stops the current operation and performs a soft reset (the unit is restarted).
    /// </summary>
    public static void SoftReset()
    {
      if (Log.LogDebug) Log.Debug("PowerState.SoftReset()");
      SetSystemPowerState(null, PowerStateFlags.POWER_STATE_RESET, DevicePowerFlags.POWER_FORCE);
    }

    /// <summary>
    /// Starts the power-off warning program, which powers off the WM device.
    /// </summary>
    public static void PowerOff()
    {
      if (Log.LogDebug) Log.Debug("PowerState.PowerOff()");
      // Power off is handed to an external program rather than going through SetSystemPowerState.
      System.Diagnostics.Process.Start("PowerOffWarning.exe", "PowerOff");
    }

    public enum PowerStateFlags
    {
      POWER_STATE_ON = 0x00010000,    // On
      POWER_STATE_OFF = 0x00020000,   // Off
      POWER_STATE_CRITICAL = 0x00040000,  // Critical; system is running, without battery, on external power
      POWER_STATE_BOOT = 0x00080000,  // Boot
      POWER_STATE_IDLE = 0x00100000,  // Idle; system is idle
      POWER_STATE_SUSPEND = 0x00200000,   // Suspend; system is suspended
      POWER_STATE_UNATTENDED = 0x00400000,    // Unattended mode (alarm only functional)
      POWER_STATE_RESET = 0x00800000, // Reset; is immediately rebooting, but no resume required
      POWER_STATE_USERIDLE = 0x01000000,  // Request immediate UserIdle state transition
      POWER_STATE_PASSWORD = 0x10000000,  // Enables password prompt on resume
    }
    public enum DevicePowerFlags
    {
      None = 0,
      POWER_NAME = 0x00000001,
      POWER_FORCE = 0x00001000,  // Perform the operation, even if applications do not allow it
      POWER_DUMPDW = 0x00002000,  // Allow a dump of devices that have rejected the device state PowerOff request
    }

  }
}
