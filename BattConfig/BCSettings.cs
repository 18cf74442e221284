/*
 * Keeps the clock display's settings as static fields: what each of three slots shows,
 * non-landscape and landscape position, size, font sizes and background image, colours, indicator
 * strings and low/medium thresholds. Each setting field starts from a GetRegValue overload during
 * type initialisation, and each property setter goes through the matching SetRegValue overload.
 * The setters raise settingsChanged on a real change, and AutoSave later turns that flag into one
 * BCActions.ActionSettingsChanged call. Reset, Export and Import work directly on the registry
 * values and bypass the fields. The remaining static helpers step DomainUpDown and NumericUpDown
 * controls and convert between ints and text.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;

namespace BattConfig
{
    /// <summary>
    /// Static settings store backed by one registry key under HKCU; every property reads its
    /// registry value once at type initialisation and writes through on every set, even when the
    /// value is unchanged.
    /// </summary>
    public static class BCSettings
    {
        /// <summary>
        /// Opened writable; if the key does not exist this is null, and every Get/SetRegValue then
        /// falls back to in-memory values only, while Reset, Export and Import would throw.
        /// </summary>
        private static RegistryKey lockSettingsKey = Registry.CurrentUser.OpenSubKey("Software\\VelvoTec\\LockSettings", true);
        /// <summary>
        /// Dirty flag shared by the three SetRegValue overloads, which set it, and AutoSave, which
        /// clears it; the LogDebug getter saves and restores it around its first load. It is
        /// declared before logdebug, so its false initialiser has already run when that load
        /// happens during type initialisation.
        /// </summary>
        private static bool settingsChanged = false;

        /// <summary>
        /// Reads LogDebug during static initialisation, which itself reads the registry through
        /// GetRegValue, so this field must stay declared after lockSettingsKey.
        /// </summary>
        private static bool logdebug = LogDebug;

        /// <summary>
        /// Values are stored as plain ints in BattClockInfo1..3, so the order of members is the
        /// stored format; inserting a member shifts the meaning of saved settings.
        /// </summary>
        public enum EClockInfo {
            /// <summary>
            /// Zero is the fallback of BattClockInfo3 when no stored value exists.
            /// </summary>
            CLOCKINFO_EMPTY=0,
            /// <summary>
            /// Members without an initialiser count up from 1, so this member is 1, the fallback of
            /// BattClockInfo1, and CLOCKINFO_BATT below is 5, the fallback of BattClockInfo2.
            /// </summary>
            CLOCKINFO_24HH_MM,
            CLOCKINFO_24H_MM,
            CLOCKINFO_12HH_MM,
            CLOCKINFO_12H_MM,
            CLOCKINFO_BATT,
            CLOCKINFO_DD_MM,
            CLOCKINFO_D_M,
            CLOCKINFO_MM_DD,
            CLOCKINFO_M_D,
            /// <summary>
            /// Last member, value 10; the BattClockInfo properties are plain ints with no range
            /// check, so stored values outside 0..10 are accepted as they are.
            /// </summary>
            CLOCKINFO_FREE_MEMORY
        };

        // vars

        private static string battClockVersion = GetRegValue("BattClockVersion", battClockVersion);
        /// <summary>
        /// Its field is initialised with itself as the fallback, and the field is still null at
        /// that point, so without a stored BattClockVersion value this property returns null.
        /// </summary>
        public static string BattClockVersion
        {
            get
            {
                BCLog.Debug("battClockVersion="+battClockVersion);
                return battClockVersion;
            }
            set
            {
                // The field takes SetRegValue's return, which is the passed value itself, so the
                // field updates even when lockSettingsKey is null and only the registry write is
                // skipped.
                battClockVersion = SetRegValue("BattClockVersion", value, battClockVersion);
            }
        }

        /// <summary>
        /// Falls back to 1 (CLOCKINFO_24HH_MM) when the key or the value is missing.
        /// </summary>
        private static int battClockInfo1 = GetRegValue("BattClockInfo1", (int)EClockInfo.CLOCKINFO_24HH_MM);
        public static int BattClockInfo1
        {
            get
            {
                BCLog.Debug("battClockInfo1="+battClockInfo1);
                return battClockInfo1;
            }
            set
            {
                battClockInfo1 = SetRegValue("BattClockInfo1", value, battClockInfo1);
            }
        }

        /// <summary>
        /// Falls back to 5 (CLOCKINFO_BATT) when nothing is stored.
        /// </summary>
        private static int battClockInfo2 = GetRegValue("BattClockInfo2", (int)EClockInfo.CLOCKINFO_BATT);
        public static int BattClockInfo2
        {
            get
            {
                BCLog.Debug("battClockInfo2="+battClockInfo2);
                return battClockInfo2;
            }
            set
            {
                battClockInfo2 = SetRegValue("BattClockInfo2", value, battClockInfo2);
            }
        }

        /// <summary>
        /// Falls back to 0 (CLOCKINFO_EMPTY) when nothing is stored.
        /// </summary>
        private static int battClockInfo3 = GetRegValue("BattClockInfo3", (int)EClockInfo.CLOCKINFO_EMPTY);
        public static int BattClockInfo3
        {
            get
            {
                BCLog.Debug("battClockInfo3="+battClockInfo3);
                return battClockInfo3;
            }
            set
            {
                battClockInfo3 = SetRegValue("BattClockInfo3", value, battClockInfo3);
            }
        }

        /// <summary>
        /// Read and written through the bool overloads, so the registry holds 0 or 1 and a missing
        /// value gives false.
        /// </summary>
        private static bool divideHorizontally = GetRegValue("DivideHorizontally", false);
        public static bool DivideHorizontally
        {
            get
            {
                BCLog.Debug("divideHorizontally="+divideHorizontally);
                return divideHorizontally;
            }
            set
            {
                divideHorizontally = SetRegValue("DivideHorizontally", value, divideHorizontally);
            }
        }

        /// <summary>
        /// Default of -96 is negative, unlike the other coordinates.
        /// </summary>
        private static int clockX = GetRegValue("ClockX", -96);
        /// <summary>
        /// Non-landscape X position; a stored value replaces the -96 default as it is, negative or
        /// not.
        /// </summary>
        public static int ClockX
        {
            get
            {
                BCLog.Debug("clockX="+clockX);
                return clockX;
            }
            set
            {
                clockX = SetRegValue("ClockX", value, clockX);
            }
        }

        /// <summary>
        /// Defaults to 0, the same as ClockYLandscape.
        /// </summary>
        private static int clockY = GetRegValue("ClockY", 0);
        public static int ClockY
        {
            get
            {
                BCLog.Debug("clockY="+clockY);
                return clockY;
            }
            set
            {
                clockY = SetRegValue("ClockY", value, clockY);
            }
        }

        /// <summary>
        /// Width and height both default to 48, as do their landscape counterparts; nothing here
        /// keeps them positive.
        /// </summary>
        private static int clockWidth = GetRegValue("ClockWidth", 48);
        public static int ClockWidth
        {
            get
            {
                BCLog.Debug("clockWidth="+clockWidth);
                return clockWidth;
            }
            set
            {
                clockWidth = SetRegValue("ClockWidth", value, clockWidth);
            }
        }

        private static int clockHeight = GetRegValue("ClockHeight", 48);
        public static int ClockHeight
        {
            get
            {
                BCLog.Debug("clockHeight="+clockHeight);
                return clockHeight;
            }
            set
            {
                clockHeight = SetRegValue("ClockHeight", value, clockHeight);
            }
        }

        /// <summary>
        /// FontSize, FontSize2 and FontSize3 all default to 16 and are stored under separate names.
        /// </summary>
        private static int fontSize = GetRegValue("FontSize", 16);
        public static int FontSize
        {
            get
            {
                BCLog.Debug("fontSize="+fontSize);
                return fontSize;
            }
            set
            {
                fontSize = SetRegValue("FontSize", value, fontSize);
            }
        }

        private static int fontSize2 = GetRegValue("FontSize2", 16);
        public static int FontSize2
        {
            get
            {
                BCLog.Debug("fontSize2="+fontSize2);
                return fontSize2;
            }
            set
            {
                fontSize2 = SetRegValue("FontSize2", value, fontSize2);
            }
        }

        private static int fontSize3 = GetRegValue("FontSize3", 16);
        public static int FontSize3
        {
            get
            {
                BCLog.Debug("fontSize3="+fontSize3);
                return fontSize3;
            }
            set
            {
                fontSize3 = SetRegValue("FontSize3", value, fontSize3);
            }
        }

        /// <summary>
        /// Defaults to the empty string when unset; because the fallback is a string, a missing
        /// value does not yield null here, unlike BattClockVersion.
        /// </summary>
        private static string clockBackImage = GetRegValue("ClockBackImage", "");
        public static string ClockBackImage
        {
            get
            {
                BCLog.Debug("clockBackImage="+clockBackImage);
                return clockBackImage;
            }
            set
            {
                clockBackImage = SetRegValue("ClockBackImage", value, clockBackImage);
            }
        }

        // landscape
        private static int clockXLandscape = GetRegValue("ClockXLandscape", -96);
        /// <summary>
        /// The landscape group repeats the non-landscape defaults (-96, 0, 48, 48, 16, 16, 16,
        /// empty image) under names ending in Landscape, so the two layouts are stored and changed
        /// independently.
        /// </summary>
        public static int ClockXLandscape
        {
            get
            {
                BCLog.Debug("clockXLandscape="+clockXLandscape);
                return clockXLandscape;
            }
            set
            {
                clockXLandscape = SetRegValue("ClockXLandscape", value, clockXLandscape);
            }
        }

        private static int clockYLandscape = GetRegValue("ClockYLandscape", 0);
        public static int ClockYLandscape
        {
            get
            {
                BCLog.Debug("clockYLandscape="+clockYLandscape);
                return clockYLandscape;
            }
            set
            {
                clockYLandscape = SetRegValue("ClockYLandscape", value, clockYLandscape);
            }
        }

        private static int clockWidthLandscape = GetRegValue("ClockWidthLandscape", 48);
        public static int ClockWidthLandscape
        {
            get
            {
                BCLog.Debug("clockWidthLandscape="+clockWidthLandscape);
                return clockWidthLandscape;
            }
            set
            {
                clockWidthLandscape = SetRegValue("ClockWidthLandscape", value, clockWidthLandscape);
            }
        }

        private static int clockHeightLandscape = GetRegValue("ClockHeightLandscape", 48);
        public static int ClockHeightLandscape
        {
            get
            {
                BCLog.Debug("clockHeightLandscape="+clockHeightLandscape);
                return clockHeightLandscape;
            }
            set
            {
                clockHeightLandscape = SetRegValue("ClockHeightLandscape", value, clockHeightLandscape);
            }
        }

        private static int fontSizeLandscape = GetRegValue("FontSizeLandscape", 16);
        public static int FontSizeLandscape
        {
            get
            {
                BCLog.Debug("fontSizeLandscape="+fontSizeLandscape);
                return fontSizeLandscape;
            }
            set
            {
                fontSizeLandscape = SetRegValue("FontSizeLandscape", value, fontSizeLandscape);
            }
        }

        private static int fontSizeLandscape2 = GetRegValue("FontSizeLandscape2", 16);
        public static int FontSizeLandscape2
        {
            get
            {
                BCLog.Debug("fontSizeLandscape2="+fontSizeLandscape2);
                return fontSizeLandscape2;
            }
            set
            {
                fontSizeLandscape2 = SetRegValue("FontSizeLandscape2", value, fontSizeLandscape2);
            }
        }

        private static int fontSizeLandscape3 = GetRegValue("FontSizeLandscape3", 16);
        public static int FontSizeLandscape3
        {
            get
            {
                BCLog.Debug("fontSizeLandscape3="+fontSizeLandscape3);
                return fontSizeLandscape3;
            }
            set
            {
                fontSizeLandscape3 = SetRegValue("FontSizeLandscape3", value, fontSizeLandscape3);
            }
        }

        private static string clockBackImageLandscape = GetRegValue("ClockBackImageLandscape", "");
        public static string ClockBackImageLandscape
        {
            get
            {
                BCLog.Debug("clockBackImageLandscape="+clockBackImageLandscape);
                return clockBackImageLandscape;
            }
            set
            {
                clockBackImageLandscape = SetRegValue("ClockBackImageLandscape", value, clockBackImageLandscape);
            }
        }

        /// <summary>
        /// Colours are stored as 0xRRGGBB-style ints; unchecked keeps the cast valid for values
        /// with the top bit set.
        /// </summary>
        private static int clockBackground = GetRegValue("ClockBackground", unchecked((int)0x000000));
        /// <summary>
        /// Defaults to 0x000000, which is 0; colours are read and written as ints with no range
        /// check, so any int, including a negative one, passes through unchanged.
        /// </summary>
        public static int ClockBackground
        {
            get
            {
                BCLog.Debug("clockBackground="+clockBackground);
                return clockBackground;
            }
            set
            {
                clockBackground = SetRegValue("ClockBackground", value, clockBackground);
            }
        }

        /// <summary>
        /// 0xFFFFFF is 16777215, which already fits in an int, so the unchecked cast does not alter
        /// this default.
        /// </summary>
        private static int clockForegroundTime = GetRegValue("ClockForegroundTime", unchecked((int)0xFFFFFF));
        public static int ClockForegroundTime
        {
            get
            {
                BCLog.Debug("clockForegroundTime="+clockForegroundTime);
                return clockForegroundTime;
            }
            set
            {
                clockForegroundTime = SetRegValue("ClockForegroundTime", value, clockForegroundTime);
            }
        }

        private static int clockForegroundDate = GetRegValue("ClockForegroundDate", unchecked((int)0xFFFFFF));
        public static int ClockForegroundDate
        {
            get
            {
                BCLog.Debug("clockForegroundDate="+clockForegroundDate);
                return clockForegroundDate;
            }
            set
            {
                clockForegroundDate = SetRegValue("ClockForegroundDate", value, clockForegroundDate);
            }
        }

        /// <summary>
        /// Same 0xffffff default as the time and date foregrounds.
        /// </summary>
        private static int clockForegroundCPU = GetRegValue("ClockForegroundCPU", unchecked((int)0xffffff));
        public static int ClockForegroundCPU
        {
            get
            {
                BCLog.Debug("clockForegroundCPU="+clockForegroundCPU);
                return clockForegroundCPU;
            }
            set
            {
                clockForegroundCPU = SetRegValue("ClockForegroundCPU", value, clockForegroundCPU);
            }
        }

        /// <summary>
        /// Defaults to ":"; an empty stored string comes back as empty, since only a missing value
        /// uses the default.
        /// </summary>
        private static string timeSeparator = GetRegValue("TimeSeparator", ":");
        public static string TimeSeparator
        {
            get
            {
                BCLog.Debug("timeSeparator="+timeSeparator);
                return timeSeparator;
            }
            set
            {
                timeSeparator = SetRegValue("TimeSeparator", value, timeSeparator);
            }
        }

        /// <summary>
        /// Defaults to "-" when nothing is stored.
        /// </summary>
        private static string dateSeparator = GetRegValue("DateSeparator", "-");
        public static string DateSeparator
        {
            get
            {
                BCLog.Debug("dateSeparator="+dateSeparator);
                return dateSeparator;
            }
            set
            {
                dateSeparator = SetRegValue("DateSeparator", value, dateSeparator);
            }
        }

        /// <summary>
        /// The power and battery indicators default to "~" and "%"; they are free strings, so
        /// multi-character values are stored as they are.
        /// </summary>
        private static string onPowerIndicator = GetRegValue("OnPowerIndicator", "~");
        public static string OnPowerIndicator
        {
            get
            {
                BCLog.Debug("onPowerIndicator="+onPowerIndicator);
                return onPowerIndicator;
            }
            set
            {
                onPowerIndicator = SetRegValue("OnPowerIndicator", value, onPowerIndicator);
            }
        }

        private static string onBatteryIndicator = GetRegValue("OnBatteryIndicator", "%");
        public static string OnBatteryIndicator
        {
            get
            {
                BCLog.Debug("onBatteryIndicator="+onBatteryIndicator);
                return onBatteryIndicator;
            }
            set
            {
                onBatteryIndicator = SetRegValue("OnBatteryIndicator", value, onBatteryIndicator);
            }
        }

        /// <summary>
        /// The non-ASCII default is kept as a registry string value and returned as such.
        /// </summary>
        private static string memoryIndicator = GetRegValue("MemoryIndicator", "«");
        public static string MemoryIndicator {
            get {
                BCLog.Debug("memoryIndicator="+memoryIndicator);
                return memoryIndicator;
            }
            set
            {
                memoryIndicator = SetRegValue("MemoryIndicator", value, memoryIndicator);
            }
        }

        /// <summary>
        /// Shares the "%" default with OnBatteryIndicator; its log line is labelled CPUIndicator
        /// rather than with the field name.
        /// </summary>
        private static string cpuIndicator = GetRegValue("CPUIndicator", "%");
        public static string CPUIndicator
        {
            get
            {
                BCLog.Debug("CPUIndicator="+cpuIndicator);
                return cpuIndicator;
            }
            set
            {
                cpuIndicator = SetRegValue("CPUIndicator", value, cpuIndicator);
            }
        }

        /// <summary>
        /// Defaults to "C" when nothing is stored.
        /// </summary>
        private static string batteryTemperatureIndicator = GetRegValue("BatteryTemperatureIndicator", "C");
        public static string BatteryTemperatureIndicator
        {
            get
            {
                BCLog.Debug("batteryTemperatureIndicator="+batteryTemperatureIndicator);
                return batteryTemperatureIndicator;
            }
            set
            {
                batteryTemperatureIndicator = SetRegValue("BatteryTemperatureIndicator", value, batteryTemperatureIndicator);
            }
        }

        /// <summary>
        /// Defaults to "mA" when nothing is stored.
        /// </summary>
        private static string batteryCurrentIndicator = GetRegValue("BatteryCurrentIndicator", "mA");
        public static string BatteryCurrentIndicator
        {
            get
            {
                BCLog.Debug("batteryCurrentIndicator="+batteryCurrentIndicator);
                return batteryCurrentIndicator;
            }
            set
            {
                batteryCurrentIndicator = SetRegValue("BatteryCurrentIndicator", value, batteryCurrentIndicator);
            }
        }

        /// <summary>
        /// Low and medium thresholds default to 30 and 60; nothing here enforces low below medium.
        /// </summary>
        private static int lowThreshold = GetRegValue("LowThreshold", 30);
        public static int LowThreshold
        {
            get
            {
                BCLog.Debug("lowThreshold="+lowThreshold);
                return lowThreshold;
            }
            set
            {
                lowThreshold = SetRegValue("LowThreshold", value, lowThreshold);
            }
        }

        /// <summary>
        /// Medium threshold of the battery pair; defaults to 60.
        /// </summary>
        private static int mediumThreshold = GetRegValue("MediumThreshold", 60);
        public static int MediumThreshold
        {
            get
            {
                BCLog.Debug("mediumThreshold="+mediumThreshold);
                return mediumThreshold;
            }
            set
            {
                mediumThreshold = SetRegValue("MediumThreshold", value, mediumThreshold);
            }
        }

        /// <summary>
        /// Memory has its own pair of thresholds, defaulting to the same 30 and 60 as the battery
        /// pair.
        /// </summary>
        private static int lowThresholdMemory = GetRegValue("LowThresholdMemory", 30);
        public static int LowThresholdMemory
        {
            get
            {
                BCLog.Debug("lowThresholdMemory="+lowThresholdMemory);
                return lowThresholdMemory;
            }
            set
            {
                lowThresholdMemory = SetRegValue("LowThresholdMemory", value, lowThresholdMemory);
            }
        }

        private static int mediumThresholdMemory = GetRegValue("MediumThresholdMemory", 60);
        public static int MediumThresholdMemory
        {
            get
            {
                BCLog.Debug("mediumThresholdMemory="+mediumThresholdMemory);
                return mediumThresholdMemory;
            }
            set
            {
                mediumThresholdMemory = SetRegValue("MediumThresholdMemory", value, mediumThresholdMemory);
            }
        }

        /// <summary>
        /// Low, medium and high colours all default to 0xFFFFFF, so until they are set all three
        /// levels hold the same colour.
        /// </summary>
        private static int lowColor = GetRegValue("LowColor", unchecked((int)0xFFFFFF));
        public static int LowColor
        {
            get
            {
                BCLog.Debug("lowColor="+lowColor);
                return lowColor;
            }
            set
            {
                lowColor = SetRegValue("LowColor", value, lowColor);
            }
        }

        private static int mediumColor = GetRegValue("MediumColor", unchecked((int)0xFFFFFF));
        public static int MediumColor
        {
            get
            {
                BCLog.Debug("mediumColor="+mediumColor);
                return mediumColor;
            }
            set
            {
                mediumColor = SetRegValue("MediumColor", value, mediumColor);
            }
        }

        private static int highColor = GetRegValue("HighColor", unchecked((int)0xFFFFFF));
        public static int HighColor {
            get
            {
                BCLog.Debug("highColor="+highColor);
                return highColor;
            }
            set
            {
                highColor = SetRegValue("HighColor", value, highColor);
            }
        }

        // methods

        private static bool logDebugInitialized = false;
        /// <summary>
        /// Loads LogDebug from the registry on first read and keeps BCLog.LogDebug in step with it.
        /// The first read happens during type initialisation, through the logdebug field
        /// initialiser, which comes before the other setting fields, so BCLog.LogDebug is already
        /// set when their GetRegValue calls decide whether to log.
        /// </summary>
        public static bool LogDebug
        {
            get
            {
                // The flag is set before assigning LogDebug so the setter call below does not
                // re-enter this branch.
                if (!logDebugInitialized) {
                    logDebugInitialized = true;
                    // Going through the setter also writes the value back to the registry and
                    // pushes it to BCLog.LogDebug; loading it is no change, so the flag is kept.
                    bool changed = settingsChanged;
                    // On that first read logdebug still holds its default false, so a missing
                    // LogDebug value loads as false; the setter then writes it back as 0 or 1.
                    LogDebug = GetRegValue("LogDebug", logdebug);
                    settingsChanged = changed;
                }
                return logdebug;
            }
            set
            {
                // Writes through even when the value is unchanged, and raises settingsChanged only
                // when it differs.
                logdebug = SetRegValue("LogDebug", value, logdebug);
                // Keeps BCLog's own flag in step, so code that checks BCLog.LogDebug directly,
                // such as NumericUpDown2Int and the GetRegValue overloads, follows this setting.
                BCLog.LogDebug = logdebug;
            }
        }

        /// <summary>
        /// Moves a DomainUpDown one item forward. With nothing selected (index -1) the first item
        /// gets selected, since 0 is below the count; on an empty list -1 is written back.
        /// </summary>
        public static void selectUp(DomainUpDown domainUpDown)
        {
            int currentIndex = domainUpDown.SelectedIndex;
            int itemsCount = domainUpDown.Items.Count;
            // Clamps at the last item instead of wrapping; with index 2 of 3 items it stays 2.
            int newIndex = currentIndex + 1 < itemsCount ? currentIndex + 1 : currentIndex;
            domainUpDown.SelectedIndex = newIndex;
        }

        /// <summary>
        /// Moves one item back; an index of -1 also stays -1.
        /// </summary>
        public static void selectDown(DomainUpDown domainUpDown)
        {
            int currentIndex = domainUpDown.SelectedIndex;
            // Clamps at the first item; index 0 stays 0.
            int newIndex = currentIndex > 0 ? currentIndex - 1 : currentIndex;
            domainUpDown.SelectedIndex = newIndex;
        }

        /// <summary>
        /// Works from Text rather than Value, so the number as typed is what gets stepped. Maximum
        /// is a decimal and the int is widened for the comparison; with Text "10" and Maximum 10,
        /// 11 &lt;= 10 fails and Value is left alone.
        /// </summary>
        public static void numericUp(NumericUpDown numericUpDown)
        {
            // Parses the displayed text, so a non-numeric entry throws FormatException here.
            int currentValue = int.Parse(numericUpDown.Text);
            // Compares against Maximum so a value at Maximum is not increased past it.
            if (currentValue + 1 <= numericUpDown.Maximum) {
                numericUpDown.Value = currentValue + 1;
            }
        }

        /// <summary>
        /// Mirrors numericUp against Minimum: with Text "0" and Minimum 0 nothing changes. Text is
        /// parsed the same way and throws the same on non-numeric input.
        /// </summary>
        public static void numericDown(NumericUpDown numericUpDown)
        {
            int currentValue = int.Parse(numericUpDown.Text);
            if (currentValue > numericUpDown.Minimum) {
                numericUpDown.Value = currentValue - 1;
            }
        }

        /// <summary>
        /// Converts a NumericUpDown's Text to an int; a parse failure is reported through
        /// BCActions.Error and yields 0, which callers cannot tell apart from a real 0.
        /// </summary>
        public static int NumericUpDown2Int(NumericUpDown numericUpDown)
        {
            if (BCLog.LogDebug) {
                BCLog.Debug("NumericUpDown2Int: [" + numericUpDown.Text + "]");
            }
            // Returns 0 when the text cannot be parsed, after reporting the error.
            int returnValue = 0;
            try {
                returnValue = int.Parse(numericUpDown.Text);
            } catch (Exception ex) {
                // The message carries the offending text, so an empty box reports the exception
                // message followed by " of " and nothing else.
                BCActions.Error("Exception: " + ex.Message + " of " + numericUpDown.Text);
            }
            if (BCLog.LogDebug) {
                BCLog.Debug("Result: [" + returnValue + "]");
            }
            return returnValue;
        }

        /// <summary>
        /// Converts an int to its decimal text, e.g. 42 to "42", logging input and result when
        /// BCLog.LogDebug is on; on an exception the empty string is returned after the error is
        /// reported.
        /// </summary>
        public static String Int2String(int number)
        {
            if (BCLog.LogDebug) {
                BCLog.Debug("Int2String: [" + number + "]");
            }
            string returnValue = "";
            try {
                returnValue = number.ToString();
            } catch (Exception ex) {
                BCActions.Error("Exception: " + ex.Message + " of " + number);
            }
            if (BCLog.LogDebug) {
                BCLog.Debug("Result: [" + returnValue + "]");
            }
            return returnValue;
        }

        /// <summary>
        /// Turns the dirty flag into one settings-changed notification; two setters that change
        /// values before one AutoSave give a single notification.
        /// </summary>
        public static void AutoSave()
        {
            BCLog.Debug("AutoSave");
            // Only notifies when some setter actually changed a value; the flag is cleared
            // afterwards so repeated calls do nothing.
            if (settingsChanged) {
                BCActions.ActionSettingsChanged();
                // Cleared only after the notification call returns; if that call throws, the flag
                // stays set and the next AutoSave notifies again.
                settingsChanged = false;
            }
        }

        /// <summary>
        /// Removes every value from the key and notifies once, whether or not any value existed.
        /// settingsChanged is left as it is, so a pending change still triggers a further
        /// notification at the next AutoSave.
        /// </summary>
        public static void Reset()
        {
            BCLog.Debug("Reset");
            // Deletes every value under the key; the in-memory fields keep their old values until
            // reloaded.
            foreach (string name in lockSettingsKey.GetValueNames()) {
                // The names are fetched once before deleting, so removing values inside the loop
                // does not disturb the array being walked.
                lockSettingsKey.DeleteValue(name);
            }
            BCActions.ActionSettingsChanged();
        }

        /// <summary>
        /// Writes one line per registry value, in the form Name = 5 for ints and Name = "text" for
        /// strings, which is the format Import reads back.
        /// </summary>
        public static void Export()
        {
            BCLog.Debug("Export");
            // Writes to the root of the device file system; an existing file is overwritten.
            using (StreamWriter sw = new StreamWriter("\\BattClock.reg.txt")) {
                string[] names = lockSettingsKey.GetValueNames();
                // Sorted so the exported file has a stable order by name.
                Array.Sort(names);
                foreach (string name in names) {
                    // Ints come back boxed and strings as string; any other type would be written
                    // with its ToString text and no quotes.
                    Object o = lockSettingsKey.GetValue(name);
                    string separator = " = ";
                    // Strings are wrapped in double quotes so Import can tell them from ints;
                    // bools are stored as 0/1 ints and export as numbers.
                    if (o is string) {
                        separator = " = \"";
                    }
                    // Quotes inside a string value are written as they are; Import strips only the
                    // outer pair, so such values still round-trip.
                    string line = name + separator + o;
                    if (o is string) {
                        line = line + '"';
                    }
                    BCLog.Debug(line);
                    sw.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Reads the file written by Export and stores each name/value pair in the registry key. A
        /// missing file throws from the StreamReader constructor, outside the per-line try, so the
        /// exception reaches the caller.
        /// </summary>
        public static void Import()
        {
            BCLog.Debug("Import");
            using (StreamReader sr = new StreamReader("\\BattClock.reg.txt")) {
                string line = sr.ReadLine();
                while (line != null) {
                    // Each line is handled on its own; a bad line is logged and skipped without
                    // stopping the import.
                    try {
                        line = line.Trim();
                        // Splits at the first '=', so for Name = "a=b" the name is Name and the
                        // value is "a=b" with its quotes.
                        int equalSign = line.IndexOf('=');
                        // Requires a non-empty name before the '=', so a line starting with '=' is
                        // ignored.
                        if (equalSign > 0) {
                            string name = line.Substring(0, equalSign);
                            string value = "";
                            // A line ending at '=' leaves the value empty; int.Parse of the empty
                            // string then throws and the line is skipped.
                            if (equalSign + 1 < line.Length) {
                                value = line.Substring(equalSign + 1);
                            }
                            name = name.Trim();
                            value = value.Trim();
                            Object o = null;
                            // A value ending in a quote is taken as a string and its first and
                            // last characters are dropped; for "\"abc\"" this gives abc.
                            if (value.EndsWith("\"")) {
                                // A lone quote as value gives a negative length here, which
                                // throws, so the line is skipped; two quotes give the empty
                                // string.
                                o = value.Substring(1, value.Length - 2);
                            } else {
                                // Anything else must parse as an int, otherwise the line is
                                // skipped.
                                o = int.Parse(value);
                            }

                            BCLog.Debug(name + " = " + o);
                            // Names are written as found in the file, so unknown names are added
                            // to the key too.
                            lockSettingsKey.SetValue(name, o);
                        }
                    } catch (Exception ex) {
                        BCLog.Debug("Exception: " + ex); // invalid line, skip
                    }
                    line = sr.ReadLine();
                }
            }
            // Imported values reach the registry only; the notification is sent once after the
            // whole file is read.
            BCActions.ActionSettingsChanged();
        }

        // private

        private static bool SetRegValue(string name, bool value, bool currentValue)
        {
            // Marks settings as changed only on a real change, but the registry is written either
            // way.
            if (value != currentValue) {
                // Set here but never cleared here; only AutoSave clears it.
                settingsChanged = true;
                // Logs only on a real change, so writes of an unchanged value stay silent.
                if (BCLog.LogDebug) {
                    BCLog.Debug("BCSettings.SetRegValue(" + name + ", " + value + ")");
                }
            }
            // Without the key the value is still returned, so the caller's field updates and
            // settingsChanged is still raised.
            if (lockSettingsKey == null) {
                return value;
            }
            // Bools are stored as 1 or 0 since the registry value is an int.
            lockSettingsKey.SetValue(name, value ? 1 : 0);
            return value;
        }

        /// <summary>
        /// Same steps as the bool overload, with the int stored directly.
        /// </summary>
        private static int SetRegValue(string name, int value, int currentValue)
        {
            if (value != currentValue) {
                settingsChanged = true;
                if (BCLog.LogDebug) {
                    BCLog.Debug("BCSettings.SetRegValue(" + name + ", " + value + ")");
                }
            }
            if (lockSettingsKey == null) {
                return value;
            }
            lockSettingsKey.SetValue(name, value);
            return value;
        }

        /// <summary>
        /// Same steps for strings, using Equals so the comparison is by content; an equal but
        /// distinct string instance is no change.
        /// </summary>
        private static string SetRegValue(string name, string value, string currentValue)
        {
            // A null value always counts as a change.
            if (value == null || !value.Equals(currentValue)) {
                settingsChanged = true;
                if (BCLog.LogDebug) {
                    BCLog.Debug("BCSettings.SetRegValue(" + name + ", " + value + ")");
                }
            }
            if (lockSettingsKey == null) {
                return value;
            }
            lockSettingsKey.SetValue(name, value);
            return value;
        }

        /// <summary>
        /// Reads a 0/1 int back as a bool; the fallback is converted to 1 or 0, so a missing value
        /// returns the fallback unchanged.
        /// </summary>
        private static bool GetRegValue(string name, bool value)
        {
            if (lockSettingsKey == null) {
                return value;
            }
            // Expects an int value; a stored value of another type makes the cast below throw.
            object o = lockSettingsKey.GetValue(name, value ? 1 : 0);
            // Any non-zero int reads as true.
            value = (int)o != 0;
            if (BCLog.LogDebug) {
                BCLog.Debug("BCSettings.GetRegValue(" + name + ", " + value + ")");
            }
            return value;
        }

        /// <summary>
        /// Returns the stored int, or value when the key or the name is missing.
        /// </summary>
        private static int GetRegValue(string name, int value)
        {
            if (lockSettingsKey == null) {
                return value;
            }
            // The cast throws if the stored value is not an int, e.g. after a string was imported
            // under this name.
            value = (int) lockSettingsKey.GetValue(name, value);
            if (BCLog.LogDebug) {
                BCLog.Debug("BCSettings.GetRegValue(" + name + ", " + value + ")");
            }
            return value;
        }

        /// <summary>
        /// Returns the stored string, or value when the key or the name is missing; a null fallback
        /// therefore comes back as null.
        /// </summary>
        private static string GetRegValue(string name, string value)
        {
            if (lockSettingsKey == null) {
                return value;
            }
            // The cast throws if the stored value is not a string.
            value = (string) lockSettingsKey.GetValue(name, value);
            if (BCLog.LogDebug) {
                BCLog.Debug("BCSettings.GetRegValue(" + name + ", " + value + ")");
            }
            return value;
        }
    }
}
