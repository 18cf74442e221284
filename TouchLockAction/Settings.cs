namespace TouchLockAction
{
    using System;
    using Microsoft.Win32;
    using System.Windows.Forms;

    /// <summary>
    /// Settings class.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// [SW]: Registry Version (>= 1.4.0).
        /// </summary>
        private static readonly RegistryKey lockSettingsKey = Registry.CurrentUser.OpenSubKey("Software\\VelvoTec\\LockSettings", true);

        /// <summary>
        /// SettingsChanged (without using the Registry).
        /// </summary>
        private static bool settingsChanged = false;

        #region Stored values
        /// <summary>
        /// Static fields are initialized in textual order, so lockSettingsKey above is already open
        /// when these run. Each field passes its own not-yet-assigned value as the fallback, so a
        /// missing registry entry yields 0, false or null.
        /// </summary>
        private static string version = GetRegValue("Version", version);
        private static int phoneType = GetRegValue("PhoneType", phoneType);
        private static bool lockTouchPanelOnly = GetRegValue("LockTouchPanelOnly", lockTouchPanelOnly);
        private static int vibratesLock = GetRegValue("VibratesLock", vibratesLock);
        private static int vibratesUnlock = GetRegValue("VibratesUnlock", vibratesUnlock);
        private static int beepsLock = GetRegValue("BeepsLock", beepsLock);
        private static int beepsUnlock = GetRegValue("BeepsUnlock", beepsUnlock);
        private static bool lockIndicator = GetRegValue("LockIndicator", lockIndicator);
        private static bool suspendOnBacklightOff = GetRegValue("SuspendOnBacklightOff", suspendOnBacklightOff);
        private static bool unlockOnACPower = GetRegValue("UnlockOnACPower", unlockOnACPower);
        private static bool unlockOnLightSensor = GetRegValue("UnlockOnLightSensor", unlockOnLightSensor);
        private static int unlockOnLightSensorTime = GetRegValue("UnlockOnLightSensorTime", unlockOnLightSensorTime);
        private static int unlockOnLightMinimumValue = GetRegValue("UnlockOnLightMinimumValue", unlockOnLightMinimumValue);
        private static int cmdOrientationTime = GetRegValue("CmdOrientationTime", cmdOrientationTime);
        private static bool cmdOrientationWhenUnlocked = GetRegValue("CmdOrientationWhenUnlocked", cmdOrientationWhenUnlocked);
        private static int cmdOrientationSequence1 = GetRegValue("CmdOrientationSequence1", cmdOrientationSequence1);
        private static int cmdOrientationSequence2 = GetRegValue("CmdOrientationSequence2", cmdOrientationSequence2);
        private static int cmdOrientationSequence3 = GetRegValue("CmdOrientationSequence3", cmdOrientationSequence3);
        private static int cmdOrientationSequence4 = GetRegValue("CmdOrientationSequence4", cmdOrientationSequence4);
        /// <summary>
        /// String settings with no registry entry stay null, not empty, so callers reading them
        /// must allow for null.
        /// </summary>
        private static string cmdOrientation1 = GetRegValue("CmdOrientation1", cmdOrientation1);
        private static string cmdOrientation2 = GetRegValue("CmdOrientation2", cmdOrientation2);
        private static string cmdOrientation3 = GetRegValue("CmdOrientation3", cmdOrientation3);
        private static string cmdOrientation4 = GetRegValue("CmdOrientation4", cmdOrientation4);
        private static bool useZoombar = GetRegValue("UseZoombar", useZoombar);
        private static int capacitiveToggleTime = GetRegValue("CapacitiveToggleTime", capacitiveToggleTime);
        private static int capacitiveTouchesSequence = GetRegValue("CapacitiveTouchesSequence", capacitiveTouchesSequence);
        private static bool capacitiveCommandsWhenUnlocked = GetRegValue("CapacitiveCommandsWhenUnlocked", capacitiveCommandsWhenUnlocked);
        private static bool tf3dWorkaround = GetRegValue("TF3DWorkaround", tf3dWorkaround);
        private static string cmdLeftUp = GetRegValue("CmdLeftUp", cmdLeftUp);
        private static string cmdLeftDown = GetRegValue("CmdLeftDown", cmdLeftDown);
        private static string cmdLeftRight = GetRegValue("CmdLeftRight", cmdLeftRight);
        private static string cmdLeftLeft = GetRegValue("CmdLeftLeft", cmdLeftLeft);
        private static string cmdRightUp = GetRegValue("CmdRightUp", cmdRightUp);
        private static string cmdRightDown = GetRegValue("CmdRightDown", cmdRightDown);
        private static string cmdRightRight = GetRegValue("CmdRightRight", cmdRightRight);
        private static string cmdRightLeft = GetRegValue("CmdRightLeft", cmdRightLeft);
        private static string sipStylusOut = GetRegValue("SipStylusOut", sipStylusOut);
        private static string sipKeyboardOut = GetRegValue("SipKeyboardOut", sipKeyboardOut);
        private static string sipStylusKeyboardOut = GetRegValue("SipStylusKeyboardOut", sipStylusKeyboardOut);
        private static string sipStylusKeyboardIn = GetRegValue("SipStylusKeyboardIn", sipStylusKeyboardIn);
        private static bool autoLockOnPowerOn = GetRegValue("AutoLockOnPowerOn", autoLockOnPowerOn);
        private static int stylusOutInToggleTime = GetRegValue("StylusOutInToggleTime", stylusOutInToggleTime);
        private static bool clockClickable = GetRegValue("ClockClickable", clockClickable);
        private static int clockLockActiveTime = GetRegValue("ClockLockActiveTime", clockLockActiveTime);
        private static bool unlockWhenConnected = GetRegValue("UnlockWhenConnected", unlockWhenConnected);
        private static bool inCallTweak = GetRegValue("InCallTweak", inCallTweak);
        private static bool enableInputAtSuspend = GetRegValue("EnableInputAtSuspend", enableInputAtSuspend);
        private static int ledNumber = GetRegValue("LEDNumber", ledNumber);
        private static bool useTAPI = GetRegValue("UseTAPI", useTAPI);
        private static bool detectBluetooth = GetRegValue("DetectBluetooth", detectBluetooth);
        private static bool detectBluetoothLightUnlock = GetRegValue("DetectBluetoothLightUnlock", detectBluetoothLightUnlock);
        private static bool htcLockAPIWhenBluetoothActive = GetRegValue("HTCLockAPIWhenBluetoothActive", htcLockAPIWhenBluetoothActive);
        private static bool useStylus = GetRegValue("UseStylus", useStylus);
        private static bool stylusOutDisablesLockMode = GetRegValue("StylusOutDisablesLockMode", stylusOutDisablesLockMode);
        private static bool suspendOnStylusIn = GetRegValue("SuspendOnStylusIn", suspendOnStylusIn);
        private static bool useProximity = GetRegValue("UseProximity", useProximity);
        private static int proximitySensorTime = GetRegValue("ProximitySensorTime", proximitySensorTime);
        private static string cmdProximityNear = GetRegValue("CmdProximityNear", cmdProximityNear);
        private static string cmdProximityNotNear = GetRegValue("CmdProximityNotNear", cmdProximityNotNear);
        private static string cmdProximityOnBluetooth = GetRegValue("CmdProximityOnBluetooth", cmdProximityOnBluetooth);
        private static string cmdLock = GetRegValue("CmdLock", cmdLock);
        private static string cmdUnlockCall = GetRegValue("CmdUnlockCall", cmdUnlockCall);
        private static string cmdUnlockNoCall = GetRegValue("CmdUnlockNoCall", cmdUnlockNoCall);
        private static bool useSlider = GetRegValue("UseSlider", useSlider);
        private static bool sliderOutDisablesLockMode = GetRegValue("SliderOutDisablesLockMode", sliderOutDisablesLockMode);
        private static bool suspendOnSliderIn = GetRegValue("SuspendOnSliderIn", suspendOnSliderIn);
        private static bool htcLockAPI = GetRegValue("HTCLockAPI", htcLockAPI);
        private static bool doubleTouchPanelLock = GetRegValue("DoubleTouchPanelLock", doubleTouchPanelLock);
        private static bool keepAliveAlways = GetRegValue("KeepAliveAlways", keepAliveAlways);
        private static string unlockedKeys = GetRegValue("UnlockedKeys", unlockedKeys);
        private static string unlockKeySequence = GetRegValue("UnlockKeySequence", unlockKeySequence);
        private static int suspendTimeOutPowerOn = GetRegValue("SuspendTimeOutPowerOn", suspendTimeOutPowerOn);
        private static bool lockWhenIncoming = GetRegValue("LockWhenIncoming", lockWhenIncoming);
        private static bool lockWhenIncomingKeysOnly = GetRegValue("LockWhenIncomingKeysOnly", lockWhenIncomingKeysOnly);
        private static string commandCallIncoming = GetRegValue("CommandCallIncoming", commandCallIncoming);
        private static string commandCallConnected = GetRegValue("CommandCallConnected", commandCallConnected);
        private static string commandCallEnded = GetRegValue("CommandCallEnded", commandCallEnded);
        private static bool logdebug = GetRegValue("LogDebug", logdebug);
        #endregion

        /// <summary>
        /// Gets or sets [SU] Version.
        /// </summary>
        public static string Version
        {
            get
            {
                Log.Debug("version=" + version);
                return version;
            }

            set
            {
                version = SetRegValue("Version", value, version);
            }
        }

        /// <summary>
        /// Gets or sets the phone type.
        /// </summary>
        public static int PhoneType
        {
            get
            {
                Log.Debug("phoneType=" + phoneType);
                // An out-of-range stored type, including the 0 a missing entry gives, is replaced
                // with 1. It is assigned through the property, so the getter itself writes to the
                // registry and raises settingsChanged.
                if (phoneType < 1 || phoneType > 8)
                {
                    // This goes through the setter, not the field, so the corrected value is
                    // persisted and flagged for the next AutoSave.
                    PhoneType = 1;
                }

                return phoneType;
            }

            set
            {
                if (value < 1 || value > 8)
                {
                    value = 1;
                }
                // An out-of-range value is stored as 1.
                phoneType = SetRegValue("PhoneType", value, phoneType);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [SU] lock touchpanel only, so not VGA output etc as well.
        /// Flag (true/false = 1/0) that indicate the touch panel should be locked whenever the
        /// event is launched.
        /// </summary>
        
        public static bool LockTouchPanelOnly
        {
            get
            {
                Log.Debug("lockTouchPanelOnly=" + lockTouchPanelOnly);
                return lockTouchPanelOnly;
            }

            set
            {
                lockTouchPanelOnly = SetRegValue("LockTouchPanelOnly", value, lockTouchPanelOnly);
            }
        }

        /// <summary>
        /// Gets or sets Vibrates the lock.
        /// </summary>
        /// <value>
        /// The vibrates lock.
        /// </value>
        public static int VibratesLock 
        { 
            get 
            {
                Log.Debug("vibratesLock=" + vibratesLock);
                return vibratesLock;
            }

            set 
            {
                // Every setter follows the same pattern. The field receives whatever SetRegValue
                // returns, which is always the new value, and the old field value is used only to
                // decide whether to flag a change.
                vibratesLock = SetRegValue("VibratesLock", value, vibratesLock);
            } 
        }

        /// <summary>
        /// Gets or sets the vibrates unlock.
        /// </summary>
        public static int VibratesUnlock
        { 
            get 
            {
                Log.Debug("vibratesUnlock=" + vibratesUnlock);
                return vibratesUnlock;
            }

            set 
            {
                vibratesUnlock = SetRegValue("VibratesUnlock", value, vibratesUnlock);
            } 
        }

        /// <summary>
        /// Gets or sets the beeps lock.
        /// </summary>
        public static int BeepsLock
        { 
            get 
            {
                Log.Debug("beepsLock=" + beepsLock);
                return beepsLock;
            }

            set 
            {
                beepsLock = SetRegValue("BeepsLock", value, beepsLock);
            } 
        }

        /// <summary>
        /// Gets or sets the beeps unlock.
        /// </summary>
        public static int BeepsUnlock
        { 
            get 
            {
                Log.Debug("beepsUnlock=" + beepsUnlock);
                return beepsUnlock;
            }

            set 
            {
                beepsUnlock = SetRegValue("BeepsUnlock", value, beepsUnlock);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [SU] [lock indicator s blink].
        /// </summary>
        /// <value><c>true</c> if [lock indicator s blink]; otherwise, <c>false</c>.</value>
        public static bool LockIndicator
        {
            get
            {
                Log.Debug("lockIndicator=" + lockIndicator);
                return lockIndicator;
            }

            set
            {
                lockIndicator = SetRegValue("LockIndicator", value, lockIndicator);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [SU] [suspend on backlight off].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [suspend on backlight off]; otherwise, <c>false</c>.
        /// </value>
        public static bool SuspendOnBacklightOff
        {
            get
            {
                Log.Debug("suspendOnBacklightOff=" + suspendOnBacklightOff);
                return suspendOnBacklightOff;
            }

            set
            {
                suspendOnBacklightOff = SetRegValue("SuspendOnBacklightOff", value, suspendOnBacklightOff);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [unlock on AC power].
        /// Flag (true/false = 1/0) that indicates to unlock the touch panel  
        /// when switching on AC power.
        /// </summary>
        /// <value><c>true</c> if [unlock on AC power]; otherwise, <c>false</c>.</value>
        public static bool UnlockOnACPower
        {
            get
            {
                Log.Debug("unlockOnACPower=" + unlockOnACPower);
                return unlockOnACPower;
            }

            set
            {
                unlockOnACPower = SetRegValue("UnlockOnACPower", value, unlockOnACPower);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [SU] [unlock on light sensor].
        /// Flag (true/false = 1/0) that indicates to unlock the light  
        /// when something is happening in the light sensor.
        /// </summary>
        public static bool UnlockOnLightSensor
        {
            get
            {
                Log.Debug("unlockOnLightSensor=" + unlockOnLightSensor);
                return unlockOnLightSensor;
            }

            set
            {
                unlockOnLightSensor = SetRegValue("UnlockOnLightSensor", value, unlockOnLightSensor);
            }
        }

        /// <summary>
        /// Gets or sets the unlock on light sensor time.
        /// Time in seconds for which to unlock on light sensor.
        /// </summary>
        public static int UnlockOnLightSensorTime 
        { 
            get 
            {
                Log.Debug("unlockOnLightSensorTime=" + unlockOnLightSensorTime);
                return unlockOnLightSensorTime;
            }

            set 
            {
                // The value is stored as given. No range is checked here, so limits described in
                // the summaries are up to the callers.
                unlockOnLightSensorTime = SetRegValue("UnlockOnLightSensorTime", value, unlockOnLightSensorTime);
            } 
        }

        /// <summary>
        /// Gets or sets the unlock on light minimum value.
        /// Min. value of light sensor needed for unlocking, 0-255. 
        /// </summary>
        public static int UnlockOnLightMinimumValue 
        { 
            get 
            {
                Log.Debug("unlockOnLightMinimumValue=" + unlockOnLightMinimumValue);
                return unlockOnLightMinimumValue;
            }

            set 
            {
                // The value is stored as given. The 0-255 range in the summary is not enforced
                // here.
                unlockOnLightMinimumValue = SetRegValue("UnlockOnLightMinimumValue", value, unlockOnLightMinimumValue);
            } 
        }

        /// <summary>
        /// Gets or sets the cmd orientation time. The sequence time out.
        /// </summary>
        public static int CmdOrientationTime 
        { 
            get 
            {
                Log.Debug("cmdOrientationTime=" + cmdOrientationTime);
                return cmdOrientationTime;
            }

            set 
            {
                cmdOrientationTime = SetRegValue("CmdOrientationTime", value, cmdOrientationTime);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [cmd orientation when unlocked].
        /// </summary>
        public static bool CmdOrientationWhenUnlocked 
        { 
            get 
            {
                Log.Debug("cmdOrientationWhenUnlocked=" + cmdOrientationWhenUnlocked);
                return cmdOrientationWhenUnlocked;
            }

            set 
            {
                cmdOrientationWhenUnlocked = SetRegValue("CmdOrientationWhenUnlocked", value, cmdOrientationWhenUnlocked);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the first command sequence for orientation 
        /// change, 0-4; 0 means don't use.
        /// </summary>
        public static int CmdOrientationSequence1 
        { 
            get 
            {
                Log.Debug("cmdOrientationSequence1=" + cmdOrientationSequence1);
                return cmdOrientationSequence1;
            }

            set 
            {
                // The value is stored as given. The 0-4 range in the summary is not enforced here.
                cmdOrientationSequence1 = SetRegValue("CmdOrientationSequence1", value, cmdOrientationSequence1);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the second command sequence for orientation 
        /// change, 0-4; 0 means don't use.
        /// </summary>
        public static int CmdOrientationSequence2 
        { 
            get 
            {
                Log.Debug("cmdOrientationSequence2=" + cmdOrientationSequence2);
                return cmdOrientationSequence2;
            }

            set 
            {
                cmdOrientationSequence2 = SetRegValue("CmdOrientationSequence2", value, cmdOrientationSequence2);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the third command sequence for orientation 
        /// change, 0-4; 0 means don't use.
        /// v1.7.0: use 4 command sequences for orientation change.
        /// </summary>
        public static int CmdOrientationSequence3 
        { 
            get 
            {
                Log.Debug("cmdOrientationSequence3=" + cmdOrientationSequence3);
                return cmdOrientationSequence3;
            }

            set 
            {
                cmdOrientationSequence3 = SetRegValue("CmdOrientationSequence3", value, cmdOrientationSequence3);
            } 
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether to use the fourth command sequence for orientation 
        /// change, 0-4; 0 means don't use.
        /// v1.7.0: use 4 command sequences for orientation change.
        /// </summary>
        public static int CmdOrientationSequence4 
        { 
            get 
            {
                Log.Debug("cmdOrientationSequence4=" + cmdOrientationSequence4);
                return cmdOrientationSequence4;
            }

            set 
            {
                cmdOrientationSequence4 = SetRegValue("CmdOrientationSequence4", value, cmdOrientationSequence4);
            } 
        }

        /// <summary>
        /// Gets or sets the commands for doing the first orientation
        /// sequence.
        /// </summary>
        public static string CmdOrientation1 
        { 
            get 
            {
                Log.Debug("cmdOrientation1=" + cmdOrientation1);
                return cmdOrientation1;
            }

            set 
            {
                cmdOrientation1 = SetRegValue("CmdOrientation1", value, cmdOrientation1);
            } 
        }

        /// <summary>
        /// Gets or sets the commands for doing the second orientation
        /// sequence.
        /// </summary>
        public static string CmdOrientation2 
        { 
            get 
            {
                Log.Debug("cmdOrientation2=" + cmdOrientation2);
                return cmdOrientation2;
            }

            set 
            {
                cmdOrientation2 = SetRegValue("CmdOrientation2", value, cmdOrientation2);
            } 
        }

        /// <summary>
        /// Gets or sets the commands for doing the third orientation
        /// sequence (if set to 0, entry is not used).
        /// v1.7.0: use 4 command sequences for orientation change.
        /// </summary>
        public static string CmdOrientation3 
        { 
            get 
            {
                Log.Debug("cmdOrientation3=" + cmdOrientation3);
                return cmdOrientation3;
            }

            set 
            {
                cmdOrientation3 = SetRegValue("CmdOrientation3", value, cmdOrientation3);
            } 
        }
        /// <summary>
        /// Gets or sets the commands for doing the fourth orientation
        /// sequence (if set to 0, entry is not used).
        /// v1.7.0: use 4 command sequences for orientation change.
        /// </summary>
        public static string CmdOrientation4 
        { 
            get 
            {
                Log.Debug("cmdOrientation4=" + cmdOrientation4);
                return cmdOrientation4;
            }

            set 
            {
                cmdOrientation4 = SetRegValue("CmdOrientation4", value, cmdOrientation4);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [SU] [use zoombar]. 
        /// </summary>
        /// <value><c>true</c> if [use zoombar]; otherwise, <c>false</c>.</value>
        public static bool UseZoombar
        {
            get
            {
                Log.Debug("useZoombar=" + useZoombar);
                return useZoombar;
            }

            set
            {
                useZoombar = SetRegValue("UseZoombar", value, useZoombar);
            }
        }

        /// <summary>
        /// Gets or sets the capacitive toggle time.
        /// </summary>
        public static int CapacitiveToggleTime 
        { 
            get 
            {
                Log.Debug("capacitiveToggleTime=" + capacitiveToggleTime);
                return capacitiveToggleTime;
            }

            set 
            {
                capacitiveToggleTime = SetRegValue("CapacitiveToggleTime", value, capacitiveToggleTime);
            } 
        }

        /// <summary>
        /// Gets or sets the capacitive touches sequence.
        /// </summary>
        public static int CapacitiveTouchesSequence 
        { 
            get 
            {
                Log.Debug("capacitiveTouchesSequence=" + capacitiveTouchesSequence);
                return capacitiveTouchesSequence;
            }

            set 
            {
                capacitiveTouchesSequence = SetRegValue("CapacitiveTouchesSequence", value, capacitiveTouchesSequence);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [capacitive commands when unlocked].
        /// </summary>
        public static bool CapacitiveCommandsWhenUnlocked 
        { 
            get 
            {
                Log.Debug("capacitiveCommandsWhenUnlocked=" + capacitiveCommandsWhenUnlocked);
                return capacitiveCommandsWhenUnlocked;
            }

            set 
            {
                capacitiveCommandsWhenUnlocked = SetRegValue("CapacitiveCommandsWhenUnlocked", value, capacitiveCommandsWhenUnlocked);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [SU] [TF3D work around].
        /// </summary>
        public static bool TF3DWorkAround 
        { 
            get 
            {
                Log.Debug("tf3dWorkaround=" + tf3dWorkaround);
                return tf3dWorkaround;
            }

            set 
            {
                tf3dWorkaround = SetRegValue("TF3DWorkaround", value, tf3dWorkaround);
            } 
        }

        /// <summary>
        /// Gets or sets the cmd left up.
        /// </summary>
        public static string CmdLeftUp 
        { 
            get 
            {
                Log.Debug("cmdLeftUp=" + cmdLeftUp);
                return cmdLeftUp;
            }

            set 
            {
                cmdLeftUp = SetRegValue("CmdLeftUp", value, cmdLeftUp);
            } 
        }

        /// <summary>
        /// Gets or sets the cmd left down.
        /// </summary>
        public static string CmdLeftDown 
        { 
            get 
            {
                Log.Debug("cmdLeftDown=" + cmdLeftDown);
                return cmdLeftDown;
            }

            set 
            {
                cmdLeftDown = SetRegValue("CmdLeftDown", value, cmdLeftDown);
            } 
        }

        /// <summary>
        /// Gets or sets the cmd left right.
        /// </summary>
        public static string CmdLeftRight 
        { 
            get 
            {
                Log.Debug("cmdLeftRight=" + cmdLeftRight);
                return cmdLeftRight;
            }

            set 
            {
                cmdLeftRight = SetRegValue("CmdLeftRight", value, cmdLeftRight);
            } 
        }

        /// <summary>
        /// Gets or sets the cmd left left.
        /// </summary>
        public static string CmdLeftLeft 
        { 
            get 
            {
                Log.Debug("cmdLeftLeft=" + cmdLeftLeft);
                return cmdLeftLeft;
            }

            set 
            {
                cmdLeftLeft = SetRegValue("CmdLeftLeft", value, cmdLeftLeft);
            } 
        }


        /// <summary>
        /// Gets or sets the cmd right up.
        /// </summary>
        public static string CmdRightUp 
        { 
            get 
            {
                Log.Debug("cmdRightUp=" + cmdRightUp);
                return cmdRightUp;
            }

            set 
            {
                cmdRightUp = SetRegValue("CmdRightUp", value, cmdRightUp);
            } 
        }

        /// <summary>
        /// Gets or sets the cmd right down.
        /// </summary>
        public static string CmdRightDown 
        { 
            get 
            {
                Log.Debug("cmdRightDown=" + cmdRightDown);
                return cmdRightDown;
            }

            set 
            {
                cmdRightDown = SetRegValue("CmdRightDown", value, cmdRightDown);
            } 
        }

        /// <summary>
        /// Gets or sets the cmd right right.
        /// </summary>
        public static string CmdRightRight 
        { 
            get 
            {
                Log.Debug("cmdRightRight=" + cmdRightRight);
                return cmdRightRight;
            }

            set 
            {
                cmdRightRight = SetRegValue("CmdRightRight", value, cmdRightRight);
            } 
        }

        /// <summary>
        /// Gets or sets the cmd right left.
        /// </summary>
        public static string CmdRightLeft 
        { 
            get 
            {
                Log.Debug("cmdRightLeft=" + cmdRightLeft);
                return cmdRightLeft;
            }

            set 
            {
                cmdRightLeft = SetRegValue("CmdRightLeft", value, cmdRightLeft);
            } 
        }

        /// <summary>
        /// Gets or sets the SIP stylus out.
        /// </summary>
        public static string SipStylusOut 
        { 
            get 
            {
                Log.Debug("SipStylusOut=" + sipStylusOut);
                return sipStylusOut;
            }

            set 
            {
                sipStylusOut = SetRegValue("SipStylusOut", value, sipStylusOut);
            } 
        }

        /// <summary>
        /// Gets or sets the SIP keyboard out.
        /// </summary>
        public static string SipKeyboardOut 
        { 
            get 
            {
                Log.Debug("SipKeyboardOut=" + sipKeyboardOut);
                return sipKeyboardOut;
            }

            set 
            {
                sipKeyboardOut = SetRegValue("SipKeyboardOut", value, sipKeyboardOut);
            } 
        }

        /// <summary>
        /// Gets or sets the SIP stylus keyboard out.
        /// </summary>
        public static string SipStylusKeyboardOut 
        { 
            get 
            {
                Log.Debug("SipStylusKeyboardOut=" + sipStylusKeyboardOut);
                return sipStylusKeyboardOut;
            }

            set 
            {
                sipStylusKeyboardOut = SetRegValue("SipStylusKeyboardOut", value, sipStylusKeyboardOut);
            } 
        }

        /// <summary>
        /// Gets or sets the SIP stylus keyboard in.
        /// </summary>
        public static string SipStylusKeyboardIn 
        { 
            get 
            {
                Log.Debug("SipStylusKeyboardIn=" + sipStylusKeyboardIn);
                return sipStylusKeyboardIn;
            }

            set 
            {
                sipStylusKeyboardIn = SetRegValue("SipStylusKeyboardIn", value, sipStylusKeyboardIn);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto lock on power on].
        /// </summary>
        public static bool AutoLockOnPowerOn 
        { 
            get 
            {
                Log.Debug("autoLockOnPowerOn=" + autoLockOnPowerOn);
                return autoLockOnPowerOn;
            }

            set 
            {
                autoLockOnPowerOn = SetRegValue("AutoLockOnPowerOn", value, autoLockOnPowerOn);
            } 
        }

        /// <summary>
        /// Gets or sets the stylus out in toggle time, time between toggling stylus out and in.
        /// </summary>
        public static int StylusOutInToggleTime 
        { 
            get 
            {
                Log.Debug("stylusOutInToggleTime=" + stylusOutInToggleTime);
                return stylusOutInToggleTime;
            }

            set 
            {
                stylusOutInToggleTime = SetRegValue("StylusOutInToggleTime", value, stylusOutInToggleTime);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [clock clickable].
        /// </summary>
        public static bool ClockClickable
        { 
            get 
            {
                Log.Debug("clockClickable=" + clockClickable);
                return clockClickable;
            }

            set 
            {
                clockClickable = SetRegValue("ClockClickable", value, clockClickable);
            } 
        }

        /// <summary>
        /// Gets or sets the clock lock active time, time that lock is active
        /// after clicking the date/time
        /// </summary>
        public static int ClockLockActiveTime 
        { 
            get 
            {
                Log.Debug("clockLockActiveTime=" + clockLockActiveTime);
                return clockLockActiveTime;
            }

            set 
            {
                clockLockActiveTime = SetRegValue("ClockLockActiveTime", value, clockLockActiveTime);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether to unlock when unlocking the touch panel 
        /// when there is a ActiveSync/WMDC or SmartBaby connection.
        /// </summary>
        public static bool UnlockWhenConnected 
        { 
            get 
            {
                Log.Debug("unlockWhenConnected=" + unlockWhenConnected);
                return unlockWhenConnected;
            }

            set 
            {
                unlockWhenConnected = SetRegValue("UnlockWhenConnected", value, unlockWhenConnected);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [in call tweak].
        /// </summary>
        public static bool InCallTweak 
        { 
            get 
            {
                Log.Debug("inCallTweak=" + inCallTweak);
                return inCallTweak;
            }

            set 
            {
                inCallTweak = SetRegValue("InCallTweak", value, inCallTweak);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [lock when incoming call].
        /// </summary>
        public static bool LockWhenIncoming 
        { 
            get 
            {
                Log.Debug("lockWhenIncoming=" + lockWhenIncoming);
                return lockWhenIncoming;
            }

            set 
            {
                lockWhenIncoming = SetRegValue("LockWhenIncoming", value, lockWhenIncoming);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [lock when incoming call keys only].
        /// </summary>
        public static bool LockWhenIncomingKeysOnly 
        { 
            get 
            {
                Log.Debug("lockWhenIncomingKeysOnly=" + lockWhenIncomingKeysOnly);
                return lockWhenIncomingKeysOnly;
            }

            set 
            {
                lockWhenIncomingKeysOnly = SetRegValue("LockWhenIncomingKeysOnly", value, lockWhenIncomingKeysOnly);
            } 
        }

        /// <summary>
        /// Gets or sets the led number.
        /// </summary>
        public static int LedNumber
        {
            get
            {
                Log.Debug("ledNumber=" + ledNumber);
                return ledNumber;
            }

            set
            {
                ledNumber = SetRegValue("LEDNumber", value, ledNumber);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable input at suspend].
        /// </summary>
        public static bool EnableInputAtSuspend 
        { 
            get 
            {
                Log.Debug("enableInputAtSuspend=" + enableInputAtSuspend);
                return enableInputAtSuspend;
            }

            set 
            {
                enableInputAtSuspend = SetRegValue("EnableInputAtSuspend", value, enableInputAtSuspend);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use TAPI]. [SU]
        /// </summary>
        public static bool UseTAPI 
        { 
            get 
            {
                Log.Debug("useTAPI=" + useTAPI);
                return useTAPI;
            }

            set 
            {
                useTAPI = SetRegValue("UseTAPI", value, useTAPI);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [detect bluetooth]. [SU]
        /// </summary>
        /// <value><c>true</c> if [detect bluetooth]; otherwise, <c>false</c>.</value>
        public static bool DetectBluetooth
        {
            get
            {
                Log.Debug("detectBluetooth=" + detectBluetooth);
                return detectBluetooth;
            }

            set
            {
                detectBluetooth = SetRegValue("DetectBluetooth", value, detectBluetooth);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [detect bluetooth light unlock]. [SU]
        /// </summary>
        public static bool DetectBluetoothLightUnlock
        {
            get
            {
                Log.Debug("detectBluetoothLightUnlock=" + detectBluetoothLightUnlock);
                return detectBluetoothLightUnlock;
            }

            set
            {
                detectBluetoothLightUnlock = SetRegValue("DetectBluetoothLightUnlock", value, detectBluetoothLightUnlock);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use the HTC touch lock API when bluetooth is active.
        /// </summary>
        public static bool HTCLockAPIWhenBluetoothActive 
        { 
            get 
            {
                Log.Debug("htcLockAPIWhenBluetoothActive=" + htcLockAPIWhenBluetoothActive);
                return htcLockAPIWhenBluetoothActive;
            }

            set 
            {
                htcLockAPIWhenBluetoothActive = SetRegValue("HTCLockAPIWhenBluetoothActive", value, htcLockAPIWhenBluetoothActive);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use stylus] [SU].
        /// </summary>
        public static bool UseStylus
        {
            get
            {
                Log.Debug("useStylus=" + useStylus);
                return useStylus;
            }

            set
            {
                useStylus = SetRegValue("UseStylus", value, useStylus);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [stylus out disables lockmode].
        /// </summary>
        public static bool StylusOutDisablesLockMode
        {
            get
            {
                Log.Debug("stylusOutDisablesLockMode=" + stylusOutDisablesLockMode);
                return stylusOutDisablesLockMode;
            }

            set
            {
                stylusOutDisablesLockMode = SetRegValue("StylusOutDisablesLockMode", value, stylusOutDisablesLockMode);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [suspend on when stylus in] [SU].
        /// </summary>
        /// <value><c>true</c> if [suspend on when stylus in]; otherwise, <c>false</c>.</value>
        public static bool SuspendOnStylusIn
        {
            get
            {
                Log.Debug("suspendOnStylusIn=" + suspendOnStylusIn);
                return suspendOnStylusIn;
            }

            set
            {
                suspendOnStylusIn = SetRegValue("SuspendOnStylusIn", value, suspendOnStylusIn);
            }
        }        

        /// <summary>
        /// Gets or sets a value indicating whether [use proximity].
        /// </summary>
        public static bool UseProximity 
        { 
            get 
            {
                Log.Debug("useProximity=" + useProximity);
                return useProximity;
            }

            set 
            {
                useProximity = SetRegValue("UseProximity", value, useProximity);
            } 
        }

        /// <summary>
        /// Gets or sets the proximity sensor time (ms) to do nothing to see
        /// if sleep is possible.
        /// </summary>
        public static int ProximitySensorTime 
        { 
            get 
            {
                Log.Debug("proximitySensorTime=" + proximitySensorTime);
                return proximitySensorTime;
            }

            set 
            {
                proximitySensorTime = SetRegValue("ProximitySensorTime", value, proximitySensorTime);
            } 
        }

        /// <summary>
        /// Gets or sets the CMD proximity near.
        /// </summary>
        public static string CmdProximityNear 
        { 
            get 
            {
                Log.Debug("cmdProximityNear=" + cmdProximityNear);
                return cmdProximityNear;
            }

            set 
            {
                cmdProximityNear = SetRegValue("CmdProximityNear", value, cmdProximityNear);
            } 
        }

        /// <summary>
        /// Gets or sets the CMD proximity not near.
        /// </summary>
        public static string CmdProximityNotNear 
        { 
            get 
            {
                Log.Debug("cmdProximityNotNear=" + cmdProximityNotNear);
                return cmdProximityNotNear;
            }

            set 
            {
                cmdProximityNotNear = SetRegValue("CmdProximityNotNear", value, cmdProximityNotNear);
            } 
        }

        /// <summary>
        /// Gets or sets the CMD proximity when bluetooth.
        /// </summary>
        public static string CmdProximityOnBluetooth
        {
            get
            {
                Log.Debug("cmdProximityOnBluetooth=" + cmdProximityOnBluetooth);
                return cmdProximityOnBluetooth;
            }

            set
            {
                cmdProximityOnBluetooth = SetRegValue("CmdProximityOnBluetooth", value, cmdProximityOnBluetooth);
            }
        }

        /// <summary>
        /// Gets or sets the CMD on lock
        /// </summary>
        public static string CmdLock
        {
            get
            {
                Log.Debug("cmdLock=" + cmdLock);
                return cmdLock;
            }

            set
            {
                cmdLock = SetRegValue("CmdLock", value, cmdLock);
            }
        }
        /// <summary>
        /// This is read and written like the other command strings, and it is null when no entry is
        /// stored.
        /// </summary>
        public static string CmdUnlockCall
        {
            get
            {
                Log.Debug("cmdUnlockCall=" + cmdUnlockCall);
                return cmdUnlockCall;
            }

            set
            {
                cmdUnlockCall = SetRegValue("CmdUnlockCall", value, cmdUnlockCall);
            }
        }

        /// <summary>
        /// This is read and written like the other command strings, and it is null when no entry is
        /// stored.
        /// </summary>
        public static string CmdUnlockNoCall
        {
            get
            {
                Log.Debug("cmdUnlockNoCall=" + cmdUnlockNoCall);
                return cmdUnlockNoCall;
            }

            set
            {
                cmdUnlockNoCall = SetRegValue("CmdUnlockNoCall", value, cmdUnlockNoCall);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use slider].
        /// </summary>
        public static bool UseSlider 
        { 
            get 
            {
                Log.Debug("useSlider=" + useSlider);
                return useSlider;
            }

            set 
            {
                useSlider = SetRegValue("UseSlider", value, useSlider);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [slider out disables lockmode].
        /// </summary>
        public static bool SliderOutDisablesLockMode 
        { 
            get 
            {
                Log.Debug("sliderOutDisablesLockMode=" + sliderOutDisablesLockMode);
                return sliderOutDisablesLockMode;
            }

            set 
            {
                sliderOutDisablesLockMode = SetRegValue("SliderOutDisablesLockMode", value, sliderOutDisablesLockMode);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [suspend on when slider in].
        /// </summary>
        public static bool SuspendOnSliderIn 
        { 
            get 
            {
                Log.Debug("suspendOnSliderIn=" + suspendOnSliderIn);
                return suspendOnSliderIn;
            }

            set 
            {
                suspendOnSliderIn = SetRegValue("SuspendOnSliderIn", value, suspendOnSliderIn);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [HTC API].
        /// </summary>
        public static bool HTCLockAPI 
        { 
            get 
            {
                Log.Debug("htcLockAPI=" + htcLockAPI);
                return htcLockAPI;
            }

            set 
            {
                htcLockAPI = SetRegValue("HTCLockAPI", value, htcLockAPI);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether to double the touch panel lock time
        /// if the touch panel is already locked. Thus, to unlock you have
        /// to wait "Locking Movement Timeout" seconds which is doubled.
        /// </summary>
        public static bool DoubleTouchPanelLock 
        { 
            get 
            {
                Log.Debug("doubleTouchPanelLock=" + doubleTouchPanelLock);
                return doubleTouchPanelLock;
            }

            set 
            {
                doubleTouchPanelLock = SetRegValue("DoubleTouchPanelLock", value, doubleTouchPanelLock);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether to keep alive.
        /// </summary>
        public static bool KeepAliveAlways 
        { 
            get 
            {
                Log.Debug("keepAliveAlways=" + keepAliveAlways);
                return keepAliveAlways;
            }

            set 
            {
                keepAliveAlways = SetRegValue("KeepAliveAlways", value, keepAliveAlways);
            } 
        }

        /// <summary>
        /// Gets or sets which keys/buttons to use when the
        /// touch panel is unlocked. If not present, default
        /// value of 0x01020304080a1e1f2736 will be used (see
        /// version 1.5.11 documentation for explanation).
        /// Must be 18 hex digits, 0 hex digits are not allowed.
        /// </summary>
        public static string UnlockedKeys 
        { 
            get 
            {
                Log.Debug("unlockedKeys=" + unlockedKeys);
                return unlockedKeys;
            }

            set 
            {
                // The string is stored as given. The hex format in the summary is not checked
                // here.
                unlockedKeys = SetRegValue("UnlockedKeys", value, unlockedKeys);
            } 
        }

        /// <summary>
        /// Gets or sets the unlock key sequence. If not present, default
        /// value of 0x23010411031303 will be used. Must be 3-7 hex digits,
        /// where 0 hex digits are not allowed.
        /// </summary>
        public static string UnlockKeySequence 
        { 
            get 
            {
                Log.Debug("unlockKeySequence=" + unlockKeySequence);
                return unlockKeySequence;
            }

            set 
            {
                // The string is stored as given. The length and digit rules in the summary are not
                // checked here.
                unlockKeySequence = SetRegValue("UnlockKeySequence", value, unlockKeySequence);
            } 
        }

        /// <summary>
        /// Gets or sets the suspend time out, Suspend is entered after this time out. If 0
        /// no suspension is entered.
        /// </summary>
        public static int SuspendTimeOutPowerOn 
        { 
            get 
            {
                Log.Debug("suspendTimeOutPowerOn=" + suspendTimeOutPowerOn);
                return suspendTimeOutPowerOn;
            }

            set 
            {
                // The value is stored as given, and 0 is kept as 0.
                suspendTimeOutPowerOn = SetRegValue("SuspendTimeOutPowerOn", value, suspendTimeOutPowerOn);
            } 
        }

        /// <summary>
        /// Call incoming command.
        /// </summary>
        public static string CommandCallIncoming 
        { 
            get 
            {
                Log.Debug("commandCallIncoming=" + commandCallIncoming);
                return commandCallIncoming;
            }

            set 
            {
                commandCallIncoming = SetRegValue("CommandCallIncoming", value, commandCallIncoming);
            } 
        }

        /// <summary>
        /// Connected command.
        /// </summary>
        public static string CommandCallConnected 
        { 
            get 
            {
                Log.Debug("commandCallConnected=" + commandCallConnected);
                return commandCallConnected;
            }

            set 
            {
                commandCallConnected = SetRegValue("CommandCallConnected", value, commandCallConnected);
            } 
        }

        /// <summary>
        /// Call ended command.
        /// </summary>
        public static string CommandCallEnded 
        { 
            get 
            {
                Log.Debug("commandCallEnded=" + commandCallEnded);
                return commandCallEnded;
            }

            set 
            {
                commandCallEnded = SetRegValue("CommandCallEnded", value, commandCallEnded);
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether [log debug].
        /// </summary>
        /// <value><c>true</c> if [log debug]; otherwise, <c>false</c>.</value>
        public static bool LogDebug
        {
            get
            {
                // The getter does not call Log.Debug, unlike the other getters here.
                return logdebug;
            }

            set
            {
                logdebug = SetRegValue("LogDebug", value, logdebug);
                // Keeps the logger's switch in step with the stored setting, so debug output turns
                // on or off as soon as this is set.
                Log.LogDebug = logdebug;
            }
        }

        /// <summary>
        /// NumericUpDown2Int.
        /// </summary>
        /// <param name="numericUpDown">NumericUpDown.</param>
        /// <returns>int value.</returns>
        public static int NumericUpDown2Int(NumericUpDown numericUpDown)
        {
            // The check skips building the message string when debug logging is off.
            if (Log.LogDebug)
            {
                Log.Debug("NumericUpDown2Int: [" + numericUpDown.Text + "]");
            }

            // Returned when parsing fails, so empty or non-numeric text in the control reads as 0
            // after the error is reported.
            int result = 0;
            try
            {
                // This parses the displayed text, not the control's Value, so it reflects what the
                // user typed. For example, "15" gives 15, and "" or "1,5" gives 0.
                result = int.Parse(numericUpDown.Text);
            }
            catch (Exception e)
            {
                // The error is reported and the method carries on. It never throws to the caller.
                Actions.Error("Exception: " + e.Message + " of " + numericUpDown.Text);
            }

            if (Log.LogDebug)
            {
                Log.Debug("Result: [" + result + "]");
            }

            return result;
        }

        /// <summary>
        /// Converts int to String.
        /// </summary>
        /// <param name="number">the number.</param>
        /// <returns>String value.</returns>
        public static string Int2String(int number)
        {
            if (Log.LogDebug)
            {
                Log.Debug("Int2String: [" + number + "]");
            }

            // This would be returned only if ToString failed. For example, 30 gives "30" and -1
            // gives "-1".
            string result = "";
            try
            {
                result = number.ToString();
            }
            catch (Exception e)
            {
                Actions.Error("Exception: " + e.Message + " of " + number);
            }

            if (Log.LogDebug)
            {
                Log.Debug("Result: [" + result + "]");
            }

            return result;
        }

        /// <summary>
        /// AutoSave.
        /// </summary>
        public static void AutoSave()
        {
            // This logs on every call, including when nothing has changed.
            Log.Debug("AutoSave");
            // Settings are applied only when some setter actually changed a value since the last
            // save. The flag is cleared after the apply call, so a call that throws leaves it set.
            if (settingsChanged)
            {
                Actions.ActionSettingsChanged();
                settingsChanged = false;
            }
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public static void Reset()
        {
            Log.Debug("Reset");
            // A null key means the subkey was never opened, so there is nothing to delete.
            if (lockSettingsKey != null)
            {
                // Every value under the key is removed, so the next start reads every setting back
                // as 0, false or null. The in-memory fields keep their current values until then.
                foreach (var name in lockSettingsKey.GetValueNames())
                {
                    lockSettingsKey.DeleteValue(name);
                }
            }

            // This is always called, whether or not the key exists, and settingsChanged is left as
            // it was.
            Actions.ActionSettingsChanged();
        }

        #region Register value handling
        /// <summary>
        /// SetRegValue.
        /// </summary>
        /// <param name="name">name.</param>
        /// <param name="value">value.</param>
        /// <param name="currentValue">currentValue.</param>
        /// <returns>set value.</returns>
        private static bool SetRegValue(string name, bool value, bool currentValue)
        {
            // The change flag is raised only on a real difference, but the value is written to the
            // registry either way.
            if (value != currentValue)
            {
                // Once set, this stays true until AutoSave runs, so several edits are applied
                // together in one ActionSettingsChanged call.
                settingsChanged = true;
                if (Log.LogDebug)
                {
                    Log.Debug("Settings.SetRegValue(" + name + ", " + value + ")");
                }
            }

            // With no key the value is still returned, so the field updates and settingsChanged is
            // raised even though nothing reaches the registry.
            if (lockSettingsKey == null)
            {
                return value;
            }

            // Booleans are stored as DWORD 1 or 0, the same form GetRegValue expects when reading
            // back.
            lockSettingsKey.SetValue(name, value ? 1 : 0);
            return value;
        }


        /// <summary>
        /// SetRegValue.
        /// </summary>
        /// <param name="name">name.</param>
        /// <param name="value">value.</param>
        /// <param name="currentValue">currentValue.</param>
        /// <returns>set value.</returns>
        private static int SetRegValue(string name, int value, int currentValue)
        {
            // Same rule as the bool overload: the flag is raised only on a real change, but the
            // value is written every time.
            if (value != currentValue)
            {
                settingsChanged = true;
                if (Log.LogDebug)
                {
                    Log.Debug("Settings.SetRegValue(" + name + ", " + value + ")");
                }
            }

            // With no key, the int is kept only in the field.
            if (lockSettingsKey == null)
            {
                return value;
            }

            // Stored as a DWORD, matching the (int) cast in the int GetRegValue.
            lockSettingsKey.SetValue(name, value);
            return value;
        }

        /// <summary>
        /// SetRegValue.
        /// </summary>
        /// <param name="name">name.</param>
        /// <param name="value">value.</param>
        /// <param name="currentValue">currentValue.</param>
        /// <returns>set value.</returns>
        private static string SetRegValue(string name, string value, string currentValue)
        {
            // String comparison is by value, so assigning an equal string does not raise the flag.
            // Going from null to "" does raise it.
            if (value != currentValue)
            {
                settingsChanged = true;
                if (Log.LogDebug)
                {
                    Log.Debug("Settings.SetRegValue(" + name + ", " + value + ")");
                }
            }

            // With no key, the string is kept only in the field.
            if (lockSettingsKey == null)
            {
                return value;
            }

            // A null value here is passed to RegistryKey.SetValue as-is. String settings that were
            // never stored hold null.
            lockSettingsKey.SetValue(name, value);
            return value;
        }


        /// <summary>
        /// GetRegValue.
        /// </summary>
        /// <param name="name">name.</param>
        /// <param name="value">value default value.</param>
        /// <returns>get value.</returns>
        private static bool GetRegValue(string name, bool value)
        {
            if (lockSettingsKey == null)
            {
                // With no key, the default comes straight back, which is false during static
                // initialization.
                return value;
            }

            // The default is passed as 1 or 0 so that a missing value goes through the same int
            // conversion as a stored one.
            var r = lockSettingsKey.GetValue(name, value ? 1 : 0);
            // Any nonzero DWORD reads as true, so a stored 2 or -1 gives true and only 0 gives
            // false. The stored value must be a DWORD, because the cast to int fails for a string
            // or binary entry.
            value = (int)r != 0;
            if (Log.LogDebug)
            {
                Log.Debug("Settings.GetRegValue(" + name + ", " + value + ")");
            }

            return value;
        }

        /// <summary>
        /// GetValue.
        /// </summary>
        /// <param name="name">name.</param>
        /// <param name="value">value.</param>
        /// <returns>get value.</returns>
        private static int GetRegValue(string name, int value)
        {
            // With no key, the default comes straight back, which is 0 during static
            // initialization.
            if (lockSettingsKey == null)
            {
                return value;
            }

            // The stored entry must be a DWORD. Any other registry type makes this cast throw
            // while the static fields are being initialized.
            value = (int)lockSettingsKey.GetValue(name, value);
            if (Log.LogDebug)
            {
                Log.Debug("Settings.GetRegValue(" + name + ", " + value + ")");
            }

            return value;
        }

        /// <summary>
        /// GetValue.
        /// </summary>
        /// <param name="name">name.</param>
        /// <param name="value">value.</param>
        /// <returns>get value.</returns>
        private static string GetRegValue(string name, string value)
        {
            // With no key, the default comes straight back, which is null during static
            // initialization.
            if (lockSettingsKey == null)
            {
                return value;
            }

            // The stored entry must be a string value, and a missing one returns the fallback,
            // which is null during static initialization.
            value = (string)lockSettingsKey.GetValue(name, value);
            if (Log.LogDebug)
            {
                Log.Debug("Settings.GetRegValue(" + name + ", " + value + ")");
            }

            return value;
        }
        #endregion
    }
}
