/*
 * Tests each TouchLockAction settings screen. Each test opens it from the index singleton, checks
 * that it shows a setting, and checks that a live reading appears after the registry changes. It
 * also checks that an edit is stored when Next is clicked. Open finds the screen as the one
 * visible form other than the start form, so Next hides the following screen to keep that lookup
 * unambiguous for later tests. Reading writes a registry value and pumps messages so the screen's
 * refresh can show it in a label.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TouchLockAction.Tests
{
    /// <summary>TouchLockAction's screens, opened and left as the program does.</summary>
    public class ScreenTests
    {
        /// <summary>Opens a screen through IndexForm's button, as a user does.</summary>
        static Form Open(string button)
        {
            IndexForm index = IndexForm.GetInstance();
            index.InitAndShow();
            Ui.Click(index, button);
            // Single fails if any other screen was left visible, which is why the tests hide the
            // screens they reach.
            Form shown = Application.OpenForms.Cast<Form>().Single(f => f.Visible && !(f is TouchLockActionForm));
            Assert.False(index.Visible);
            return shown;
        }

        /// <summary>Leaves a screen by Next and returns the screen that follows.</summary>
        static T Next<T>(Form form) where T : Form
        {
            Ui.Click(form, "menuItemNext");
            Assert.False(form.Visible);
            T next = Application.OpenForms.OfType<T>().Single();
            Assert.True(next.Visible);
            // The following screen is hidden so that a later Open still finds only one visible
            // screen.
            next.Hide();
            return next;
        }

        /// <summary>
        /// Writes a value under HKCU by default, or under root when one is given, then returns the
        /// label's text. That lets a test compare the text with what the screen shows for that
        /// value.
        /// </summary>
        static string Reading(Form form, string label, string key, string name, object value, RegistryKey root = null)
        {
            // Left open: under Mono, closing a key drops the values that other open handles share.
            (root ?? Registry.CurrentUser).OpenSubKey(key, true).SetValue(name, value);
            // Pumps messages for 1.2 seconds, long enough for the screen to read the registry
            // again and update the label.
            Ui.Pump(1200);
            return Ui.Get<Label>(form, label).Text;
        }

        const string Status = "Software\\VelvoTec\\Status";

        [Fact]
        public void StartScreenIsTheRunningFormAndLeadsToTheIndex()
        {
            Ui.Run(() =>
            {
                TouchLockActionForm start = new TouchLockActionForm();
                // Creating the start form makes it the one GetInstance returns.
                Assert.Same(start, TouchLockActionForm.GetInstance());
                start.Show();
                Ui.Click(start, "menuItemNext");
                IndexForm index = IndexForm.GetInstance();
                Assert.True(index.Visible);
                // The index is owned by the start form, and Previous shows the start form again.
                Assert.Same(start, index.Owner);
                Assert.False(start.Visible);
                Ui.Click(index, "menuItemPrevious");
                Assert.True(start.Visible);
                start.Close();
            });
        }

        [Fact]
        public void AChangedPhoneTypeStoresItsDefaults()
        {
            Ui.Run(() =>
            {
                IndexForm index = IndexForm.GetInstance();
                index.InitAndShow();
                // The selected index is one below the stored phone type: index 7 is stored as
                // PhoneType 8.
                Ui.Get<DomainUpDown>(index, "domainUpDownPhoneType").SelectedIndex = 7;
                Ui.Click(index, "buttonProximitySensor");
                Assert.Equal(8, (int)Ui.Key("LockSettings").GetValue("PhoneType"));
                // Choosing that type also stores its defaults: proximity on, an orientation time
                // of 5000 and a capacitive toggle time of 0. The proximity screen then shows the
                // box checked.
                Assert.True(Settings.UseProximity);
                Assert.Equal(5000, Settings.CmdOrientationTime);
                Assert.Equal(0, Settings.CapacitiveToggleTime);
                ProximityForm proximity = ProximityForm.GetInstance();
                Assert.True(proximity.Visible);
                Assert.True(Ui.Get<CheckBox>(proximity, "checkBoxUseProximitySensor").Checked);
                proximity.Hide();

                index.InitAndShow();
                // Index 5 stores PhoneType 6 with slider, stylus and zoombar on, proximity off,
                // and a toggle time of 3000. These are stored when Next leads to About.
                Ui.Get<DomainUpDown>(index, "domainUpDownPhoneType").SelectedIndex = 5;
                Ui.Click(index, "menuItemNext");
                Assert.True(AboutBoxForm.GetInstance().Visible);
                AboutBoxForm.GetInstance().Hide();
                Assert.Equal(6, Settings.PhoneType);
                Assert.True(Settings.UseSlider && Settings.UseStylus && Settings.UseZoombar);
                Assert.False(Settings.UseProximity);
                Assert.Equal(3000, Settings.CapacitiveToggleTime);
            });
        }

        [Fact]
        public void LightSensorScreen()
        {
            Ui.Run(() =>
            {
                Settings.UnlockOnLightMinimumValue = 77;
                Form form = Open("buttonLightSensor");
                NumericUpDown minimum = Ui.Get<NumericUpDown>(form, "numericUpDownUnlockOnLightMinimumValue");
                Assert.Equal("77", minimum.Text);
                // A LightSensor value in the status key shows as plain digits.
                Assert.Equal("42", Reading(form, "labelLightSensorValue", Status, "LightSensor", 42));
                minimum.Value = 120;
                Next<StylusForm>(form);
                Assert.Equal(120, (int)Ui.Key("LockSettings").GetValue("UnlockOnLightMinimumValue"));
            });
        }

        [Fact]
        public void StylusScreen()
        {
            Ui.Run(() =>
            {
                Settings.StylusOutInToggleTime = 700;
                Form form = Open("buttonStylusSensor");
                Assert.Equal("700", Ui.Get<NumericUpDown>(form, "numericUpDownStylusOutInToggleTime").Text);
                // StylusOutStatus 1 reads as Stylus out and 0 as Stylus in.
                Assert.Equal("Stylus out", Reading(form, "labelStylusPosition", "ControlPanel\\Keybd", "StylusOutStatus", 1));
                Assert.Equal("Stylus in", Reading(form, "labelStylusPosition", "ControlPanel\\Keybd", "StylusOutStatus", 0));
                // The check box is set to the opposite of the current value, so the stored value
                // has to change whatever it was before.
                bool suspend = !Settings.SuspendOnStylusIn;
                Ui.Get<CheckBox>(form, "checkBoxSuspendOnStylusIn").Checked = suspend;
                Next<OrientationForm>(form);
                Assert.Equal(suspend ? 1 : 0, (int)Ui.Key("LockSettings").GetValue("SuspendOnStylusIn"));
            });
        }

        [Fact]
        public void OrientationScreen()
        {
            Ui.Run(() =>
            {
                Settings.CmdOrientation1 = "Lock";
                Form form = Open("buttonGSensor");
                Assert.Equal("Lock", Ui.Get<TextBox>(form, "textBoxCmdOrientation1").Text);
                Assert.Equal("x=1", Reading(form, "labelGSensorDebug", Status, "GSensorDebug", "x=1"));
                // A GSensor value is shown with its name, for example 3 as 3: Portrait.
                Assert.Equal("3: Portrait", Reading(form, "labelGSensorValue", Status, "GSensor", 3));
                Ui.Get<TextBox>(form, "textBoxCmdOrientation2").Text = "Unlock";
                Next<CapacitiveForm>(form);
                Assert.Equal("Unlock", Ui.Key("LockSettings").GetValue("CmdOrientation2"));
                // Closing the screen stops its reading.
                form.Close();
                // Closing the orientation screen disables its reading timer.
                Assert.False(Ui.Get<Timer>(form, "timerGSensor").Enabled);
            });
        }

        [Fact]
        public void CapacitiveScreen()
        {
            Ui.Run(() =>
            {
                Settings.CmdLeftDown = "Suspend";
                Form form = Open("buttonNavSensor");
                Assert.Equal("Suspend", Ui.Get<TextBox>(form, "textBoxLeftDown").Text);
                // A NavSensor value is shown with its name, for example 11 as 11: Middle touch.
                Assert.Equal("11: Middle touch", Reading(form, "labelNavSensorValue", Status, "NavSensor", 11));
                Ui.Get<TextBox>(form, "textBoxLeftUp").Text = "BacklightOff";
                Next<ProximityForm>(form);
                Assert.Equal("BacklightOff", Ui.Key("LockSettings").GetValue("CmdLeftUp"));
            });
        }

        [Fact]
        public void ProximityScreen()
        {
            Ui.Run(() =>
            {
                Settings.CmdProximityNear = "LockScreen";
                Form form = Open("buttonProximitySensor");
                Assert.Equal("LockScreen", Ui.Get<TextBox>(form, "textBoxCmdProximityNear").Text);
                Assert.Equal("5", Reading(form, "labelProximitySensorValue", Status, "ProximitySensor", 5));
                Ui.Get<TextBox>(form, "textBoxCmdLock").Text = "LockSuspend";
                Next<KeyboardForm>(form);
                Assert.Equal("LockSuspend", Ui.Key("LockSettings").GetValue("CmdLock"));
            });
        }

        [Fact]
        public void KeyboardScreen()
        {
            Ui.Run(() =>
            {
                Settings.UnlockKeySequence = "12";
                Form form = Open("buttonKeyboard");
                Assert.Equal("12", Ui.Get<TextBox>(form, "textBoxUnlockKeySequence").Text);
                // The slider position comes from HKLM, not HKCU, which is why root is passed.
                Assert.Equal("Slider out", Reading(form, "labelKeyboardPosition", "System\\CurrentControlSet\\Keypad", "IsSlideOut", 1, Registry.LocalMachine));
                Ui.Get<TextBox>(form, "textBoxUnlockedKeys").Text = "0x72";
                Next<ClockSettingsForm>(form);
                Assert.Equal("0x72", Ui.Key("LockSettings").GetValue("UnlockedKeys"));
            });
        }

        [Fact]
        public void ClockScreenPresetsAndItsWayToTheBatteryClock()
        {
            Ui.Run(() =>
            {
                Form form = Open("buttonClock");
                // Stealth mode sets the clock width to 1, turns on the lock indicator, and clears
                // the battery-clock box.
                Ui.Click(form, "checkBoxStealthMode");
                Assert.Equal(1, BattConfig.BCSettings.ClockWidth);
                Assert.True(Settings.LockIndicator);
                Assert.False(Ui.Get<CheckBox>(form, "checkBoxBattClock").Checked);
                Ui.Click(form, "checkBoxBattStripe");
                // The battery stripe makes the landscape clock width equal to the screen height.
                Assert.Equal(Screen.PrimaryScreen.Bounds.Height, BattConfig.BCSettings.ClockWidthLandscape);
                Ui.Click(form, "checkBoxBattClock");
                // The battery clock preset sets width 48 and stores 5 for row 2, and makes the
                // clock clickable.
                Assert.Equal(48, BattConfig.BCSettings.ClockWidth);
                Assert.Equal(5, (int)Ui.Key("LockSettings").GetValue("BattClockInfo2"));
                Assert.True(Settings.ClockClickable);

                // The battery clock's index comes back here with its left item, and goes on to Content.
                Ui.Click(form, "buttonBattConfig");
                BattConfig.BCIndexForm index = BattConfig.BCIndexForm.GetInstance();
                Assert.True(index.Visible);
                // Reached from here, the index's left item reads Previous and leads back to this
                // screen. Its right item leads on to the Content screen.
                Assert.Equal("Previous", Ui.Get<MenuItem>(index, "menuItemAbout").Text);
                Ui.Click(index, "menuItemAbout");
                Assert.True(form.Visible);
                Ui.Click(form, "buttonBattConfig");
                Ui.Click(index, "menuItemExit");
                Assert.True(BattConfig.BCContentForm.GetInstance().Visible);
                BattConfig.BCContentForm.GetInstance().Hide();

                // The clock screen is shown again because the trip to the battery clock left it
                // hidden.
                ClockSettingsForm.GetInstance().InitAndShow();
                Ui.Get<NumericUpDown>(form, "numericUpDownClockLockActiveTime").Value = 3;
                Next<TAPIForm>(form);
                Assert.Equal(3, Settings.ClockLockActiveTime);
            });
        }

        [Fact]
        public void PhoneCallScreen()
        {
            Ui.Run(() =>
            {
                Settings.CommandCallEnded = "Unlock";
                Form form = Open("buttonTAPI");
                Assert.Equal("Unlock", Ui.Get<TextBox>(form, "textBoxCommandCallEnded").Text);
                bool use = !Settings.UseTAPI;
                Ui.Get<CheckBox>(form, "checkBoxUseTAPI").Checked = use;
                Next<SIPForm>(form);
                Assert.Equal(use ? 1 : 0, (int)Ui.Key("LockSettings").GetValue("UseTAPI"));
            });
        }

        [Fact]
        public void InputPanelScreenOffersTheInputMethods()
        {
            Ui.Run(() =>
            {
                Form form = Open("buttonSIP");
                DomainUpDown stylusOut = Ui.Get<DomainUpDown>(form, "domainUpDownStylusOut");
                // The list starts with an empty entry, so index 4 is Transcriber.
                Assert.Equal(new object[] { "", "Keyboard", "Letter Recognizer", "Block Recognizer", "Transcriber" }, stylusOut.Items.Cast<object>());
                stylusOut.SelectedIndex = 4;
                Next<OtherSettingsForm>(form);
                Assert.Equal("Transcriber", Ui.Key("LockSettings").GetValue("SipStylusOut"));
                Form again = Open("buttonSIP");
                // Opening the screen again selects the stored method.
                Assert.Equal("Transcriber", Ui.Get<DomainUpDown>(again, "domainUpDownStylusOut").SelectedItem);
                again.Hide();
            });
        }

        [Fact]
        public void OtherSettingsScreenLeadsToAbout()
        {
            Ui.Run(() =>
            {
                Settings.BeepsLock = 2;
                Form form = Open("buttonOther");
                Assert.Equal("2", Ui.Get<NumericUpDown>(form, "numericUpDownBeepsLock").Text);
                bool onAc = !Settings.UnlockOnACPower;
                Ui.Get<CheckBox>(form, "checkBoxUnlockOnACPower").Checked = onAc;
                Next<AboutBoxForm>(form);
                Assert.Equal(onAc ? 1 : 0, (int)Ui.Key("LockSettings").GetValue("UnlockOnACPower"));
            });
        }

        [Fact]
        public void AboutResetRemovesTheLockSettings()
        {
            Ui.Run(() =>
            {
                Settings.Version = "1.4.0";
                AboutBoxForm about = AboutBoxForm.GetInstance();
                about.InitAndShow();
                Assert.Equal("1.4.0", Ui.Get<Label>(about, "labelVersion").Text);
                Ui.Click(about, "buttonResetSettings");
                // Reset removes every value under LockSettings.
                Assert.Empty(Ui.Key("LockSettings").GetValueNames());
            });
        }
    }
}
