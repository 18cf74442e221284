/*
 * Tests the battery-clock setup screens as the BattConfig library's types and as the separately
 * built BattConfig.exe. Most tests start at the index screen's singleton, click a button to reach
 * a screen, change a control, and then check BCSettings or the LockSettings registry values. Some
 * settings are stored as soon as a control changes, and others only when the screen is left. The
 * Landscape helper swaps the reported screen size so one test can cover both orientations.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BattConfig;
using Xunit;

namespace TouchLockAction.Tests
{
    /// <summary>The battery-clock screens, as TouchLockAction and BattConfig.exe open them.</summary>
    public class BattConfigTests
    {
        /// <summary>Opens a screen through BCIndexForm's button, as a user does.</summary>
        static T Open<T>(string button) where T : Form
        {
            // The index is a singleton, so each test reuses the same form and InitAndShow brings
            // it back to a fresh visible state.
            BCIndexForm index = BCIndexForm.GetInstance();
            index.InitAndShow();
            Ui.Click(index, button);
            // Going to a screen must hide the index. Single then requires exactly one open form of
            // type T, so a second instance would fail here.
            Assert.False(index.Visible);
            T form = Application.OpenForms.OfType<T>().Single();
            Assert.True(form.Visible);
            return form;
        }

        /// <summary>Runs an action with the screen turned to landscape.</summary>
        static void Landscape(Action action)
        {
            // Writes Screen's private bounds field directly. Screen.PrimaryScreen.Bounds then
            // reports the swapped size, for example 480×800 read as 800×480, and
            // BCActions.IsPortrait turns false.
            FieldInfo bounds = typeof(Screen).GetField("bounds", BindingFlags.NonPublic | BindingFlags.Instance);
            Rectangle portrait = Screen.PrimaryScreen.Bounds;
            bounds.SetValue(Screen.PrimaryScreen, new Rectangle(0, 0, portrait.Height, portrait.Width));
            // The finally block puts the portrait bounds back even if an assertion fails, so later
            // tests still see portrait.
            try { Assert.False(BCActions.IsPortrait()); action(); }
            finally { bounds.SetValue(Screen.PrimaryScreen, portrait); }
        }

        [Fact]
        public void BattConfigStartsWithItsIndexInItsOwnMode()
        {
            // BattConfig.exe holds its own copy of the battery-clock screens.
            Assembly battConfig = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../../BattConfig/bin/Debug/net48/BattConfig.exe"));
            // The exe is loaded as its own assembly, so its types differ from the referenced
            // BattConfig types and are reached only by reflection and by name.
            Type indexType = battConfig.GetType("BattConfig.BCIndexForm");
            Type aboutType = battConfig.GetType("BattConfig.BCAboutBoxForm");
            bool aboutShown = false;
            string left = null, right = null;
            Ui.Run(() =>
            {
                // The timer is started before Main is invoked, so its tick runs while Main is
                // still on the stack. The tick checks the screens and ends by clicking Exit on the
                // about screen.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 300;
                timer.Tick += delegate
                {
                    // Stopping the timer first makes the tick run only once.
                    timer.Stop();
                    // Reads the exe's own singleton through its member named instance, because the
                    // test's BCIndexForm type is a different type.
                    Form index = Ui.Get<Form>(indexType, "instance");
                    left = Ui.Get<MenuItem>(index, "menuItemAbout").Text;
                    right = Ui.Get<MenuItem>(index, "menuItemExit").Text;
                    Ui.Click(index, "menuItemAbout");
                    Form about = Ui.Get<Form>(aboutType, "instance");
                    // Opening About from the index must show the about screen and hide the index
                    // in the same step.
                    aboutShown = about.Visible && !index.Visible;
                    Ui.Click(about, "menuItemExit");
                };
                timer.Start();
                battConfig.GetType("BattConfig.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            });
            // In its own program the index's left and right items read About and Exit. ScreenTests
            // shows the left item reading Previous when the index is reached from the clock
            // screen.
            Assert.Equal("About", left);
            Assert.Equal("Exit", right);
            Assert.True(aboutShown);
        }

        [Fact]
        public void ContentStoresWhatEachRowShowsAndTheFontSizeOfTheOrientation()
        {
            Ui.Run(() =>
            {
                BCContentForm content = Open<BCContentForm>("buttonContent");
                DomainUpDown row1 = Ui.Get<DomainUpDown>(content, "domainUpDownRow1");
                // Row 1 offers 11 choices, and the selected index maps straight to the enum.
                Assert.Equal(11, row1.Items.Count);
                row1.SelectedIndex = (int)BCSettings.EClockInfo.CLOCKINFO_FREE_MEMORY;
                // A row choice is written to the registry the moment it is selected:
                // CLOCKINFO_FREE_MEMORY is stored as 10 under BattClockInfo1.
                Assert.Equal(10, (int)Ui.Key("LockSettings").GetValue("BattClockInfo1"));
                Assert.Equal("Free memory", row1.Text);
                // The font size is stored only when the screen is left, which is why Index is
                // clicked before BCSettings.FontSize2 is checked.
                Ui.Get<NumericUpDown>(content, "numericUpDownFontSize2").Text = "20";
                Ui.Click(content, "menuItemIndex");
                Assert.Equal(20, BCSettings.FontSize2);
                Landscape(() =>
                {
                    // In landscape the same control edits FontSizeLandscape2, so InitAndShow has
                    // to show 16 here.
                    BCSettings.FontSizeLandscape2 = 16;
                    content.InitAndShow();
                    Assert.Equal("16", Ui.Get<NumericUpDown>(content, "numericUpDownFontSize2").Text);
                    Ui.Get<NumericUpDown>(content, "numericUpDownFontSize2").Text = "12";
                    Ui.Click(content, "menuItemIndex");
                    Assert.Equal(12, BCSettings.FontSizeLandscape2);
                    // Editing in landscape leaves the portrait size of 20 untouched.
                    Assert.Equal(20, BCSettings.FontSize2);
                });
                content.InitAndShow();
                // Next on Content leads to the Location screen.
                Ui.Click(content, "menuItemNext");
                Assert.True(BCLocationForm.GetInstance().Visible);
            });
        }

        [Fact]
        public void LocationStoresTheCurrentOrientationAndCopiesPortraitToLandscape()
        {
            Ui.Run(() =>
            {
                BCLocationForm location = Open<BCLocationForm>("buttonLocation");
                NumericUpDown y = Ui.Get<NumericUpDown>(location, "numericUpDownClockY");
                y.Text = "33";
                // The up button adds one to the typed value: 33 becomes 34, and that value is
                // stored as ClockY.
                Ui.Click(location, "buttonYUp");
                Ui.Click(location, "menuItemNext");
                Assert.True(BCColorsForm.GetInstance().Visible);
                Assert.Equal(34, (int)Ui.Key("LockSettings").GetValue("ClockY"));
                Landscape(() =>
                {
                    // In landscape the control shows ClockYLandscape, here 99, instead of the
                    // portrait value.
                    BCSettings.ClockYLandscape = 99;
                    location.InitAndShow();
                    Assert.Equal("99", y.Text);
                    // Same-as-landscape copies the portrait 34 into ClockYLandscape and puts it
                    // back into the control.
                    Ui.Click(location, "buttonSameLandscape");
                    Assert.Equal(34, (int)Ui.Key("LockSettings").GetValue("ClockYLandscape"));
                    Assert.Equal("34", y.Text);
                });
            });
        }

        [Fact]
        public void ColorsStoreThresholdsAndTheBackgroundImage()
        {
            Ui.Run(() =>
            {
                BCColorsForm colors = Open<BCColorsForm>("buttonColors");
                // Sets an image name first so the test can see the dialog clear it.
                BCSettings.ClockBackImage = "old.png";
                string dialog = null;
                // The image button opens a modal dialog. Closing it without a choice leaves
                // ClockBackImage as an empty string.
                Ui.WithModal(() => Ui.Click(colors, "buttonBackImage"), d => { dialog = d.GetType().Name; d.Close(); });
                Assert.NotNull(dialog);
                Assert.Equal("", BCSettings.ClockBackImage);

                Ui.Get<NumericUpDown>(colors, "numericUpDownLow").Text = "24";
                // 24 plus one click up gives 25, which is stored as LowThreshold when the test
                // moves on to Separators.
                Ui.Click(colors, "buttonLUp");
                Ui.Click(colors, "menuItemSeparators");
                Assert.Equal(25, (int)Ui.Key("LockSettings").GetValue("LowThreshold"));
                Assert.True(BCSeparatorsForm.GetInstance().Visible);
            });
        }

        [Fact]
        public void ThePickerStoresEachPickUnderTheSettingBeingEdited()
        {
            Ui.Run(() =>
            {
                BCColorsForm colors = Open<BCColorsForm>("buttonColors");
                // Starts from 0 so that each captured value comes only from the picker.
                BCSettings.LowColor = 0;
                Color palette = Color.Empty;
                int byNumber = 0, byButton = 0, fromPalette = 0, fromSlider = 0;
                Ui.WithModal(() => Ui.Click(colors, "buttonColourLow"), picker =>
                {
                    Ui.Get<NumericUpDown>(picker, "RedNumericUpDown").Value = 200;
                    Ui.Get<NumericUpDown>(picker, "GreenNumericUpDown").Value = 100;
                    Ui.Get<NumericUpDown>(picker, "BlueNumericUpDown").Value = 98;
                    // Each control change is stored at once as red + green·256 + blue·65536. For
                    // 200, 100, 98 that is 200 + 25600 + 6422528.
                    byNumber = BCSettings.LowColor;
                    Ui.Click(picker, "buttonBlueUp");
                    // Two clicks up take blue from 98 to 100.
                    Ui.Click(picker, "buttonBlueUp");
                    Assert.Equal(100, Ui.Get<NumericUpDown>(picker, "BlueNumericUpDown").Value);
                    byButton = BCSettings.LowColor;
                    // The palette shows the pure hue of the colour: red for (200, 100, 100), whose hue is 0.
                    picker.Refresh();
                    // Reads the palette from the picker's back buffer after Refresh has redrawn
                    // it, at the point the next line clicks.
                    palette = Ui.Get<Bitmap>(picker, "m_backBuffer").GetPixel(150, 220);
                    // Clicking the red palette point stores pure red, which is 255 in this
                    // encoding.
                    Ui.MouseDown(picker, 150, 220);
                    fromPalette = BCSettings.LowColor;
                    // Clicking near the top of the slider stores white, 0xFFFFFF.
                    Ui.MouseDown(Ui.Get<Control>(picker, "sliderPictureBox"), 10, 10);
                    fromSlider = BCSettings.LowColor;
                    // Green is set to 64 on top of the white, so Ok keeps 255 + 64·256 +
                    // 255·65536.
                    Ui.Get<NumericUpDown>(picker, "GreenNumericUpDown").Value = 64;
                    Ui.Click(picker, "menuItemOk");
                });
                Assert.Equal(200 + 100 * 256 + 98 * 65536, byNumber);
                Assert.Equal(200 + 100 * 256 + 100 * 65536, byButton);
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), palette.ToArgb());
                Assert.Equal(255, fromPalette);
                Assert.Equal(0xFFFFFF, fromSlider);
                Assert.Equal(255 + 64 * 256 + 255 * 65536, BCSettings.LowColor);
                Assert.Equal(BCSettings.LowColor, (int)Ui.Key("LockSettings").GetValue("LowColor"));
            });
        }

        [Fact]
        public void SeparatorsAreStoredUnderTheRowChosenAndLeadToAbout()
        {
            Ui.Run(() =>
            {
                BCSeparatorsForm separators = Open<BCSeparatorsForm>("buttonSeparators");
                TextBox text = Ui.Get<TextBox>(separators, "textBox1");
                // The text box opens on the time separator.
                Assert.Equal(BCSettings.TimeSeparator, text.Text);
                Ui.Click(separators, "buttonRow1Up");
                // Two clicks up move row 1 to On battery. The same text box then edits
                // OnBatteryIndicator instead of the time separator.
                Ui.Click(separators, "buttonRow1Up");
                Assert.Equal("On battery", Ui.Get<DomainUpDown>(separators, "domainUpDownRow1").Text);
                text.Text = "b";
                // Typing writes the value straight to the registry, with no further click.
                Assert.Equal("b", Ui.Key("LockSettings").GetValue("OnBatteryIndicator"));
                Assert.NotEqual("b", BCSettings.TimeSeparator);
                Ui.Click(separators, "menuItemAbout");
                Assert.True(BCAboutBoxForm.GetInstance().Visible);
                // About is reached from Separators without going back through the index.
                Assert.False(BCIndexForm.GetInstance().Visible);
            });
        }

        [Fact]
        public void AboutExportsAndImportsTheSettings()
        {
            Ui.Run(() =>
            {
                BCSettings.DateSeparator = "/";
                BCAboutBoxForm about = BCAboutBoxForm.GetInstance();
                about.InitAndShow();
                // Export writes the settings as name = "value" lines to BattClock.reg.txt at the
                // root path, then returns to the index.
                Ui.Click(about, "buttonExport");
                Assert.True(BCIndexForm.GetInstance().Visible);
                Assert.Contains("DateSeparator = \"/\"", File.ReadAllLines("\\BattClock.reg.txt"));
                Ui.Key("LockSettings").SetValue("DateSeparator", ".");
                // The value is deleted to show that import recreates missing values as well as
                // overwriting changed ones; false stops the delete from throwing if the value is
                // already gone.
                Ui.Key("LockSettings").DeleteValue("LowThreshold", false);
                about.InitAndShow();
                Ui.Click(about, "buttonImport");
                Assert.Equal("/", Ui.Key("LockSettings").GetValue("DateSeparator"));
                // After import, LowThreshold exists again and matches BCSettings.LowThreshold.
                Assert.Equal(BCSettings.LowThreshold, (int)Ui.Key("LockSettings").GetValue("LowThreshold"));
            });
        }
    }
}
