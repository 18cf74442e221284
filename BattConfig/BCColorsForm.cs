/*
 * A settings screen where the user edits battery and memory thresholds, seven packed colours and a
 * background image path; every change is saved through BCSettings at once. Init copies the stored
 * settings into the controls while the static initialized flag is off. Every later edit ends in
 * AutoSave, which reads the thresholds back from the controls, repaints the colour buttons and
 * calls BCSettings.AutoSave. One instance is kept in a static field that GetInstance fills and the
 * Closed handler clears. The menu items hand this form's Owner to another form, show it and hide
 * this one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BattConfig
{
	public class BCColorsForm : System.Windows.Forms.Form, BCIForm
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemIndex;
		private System.Windows.Forms.MenuItem menuItemSeparators;
		private System.ComponentModel.IContainer components;

		private SmartControl.SmartButton buttonMDown;
		private SmartControl.SmartButton buttonMUp;
		private SmartControl.SmartButton buttonLDown;
		private SmartControl.SmartButton buttonLUp;
		private SmartControl.SmartButton buttonBackImage;
		private System.Windows.Forms.NumericUpDown numericUpDownMedium;
		private System.Windows.Forms.NumericUpDown numericUpDownLow;
		private SmartControl.SmartButton buttonColourHigh;
		private SmartControl.SmartButton buttonColourMedium;
		private SmartControl.SmartButton buttonColourLow;
		private SmartControl.SmartButton buttonColorTime;
		private SmartControl.SmartButton buttonBackground;
		private SmartControl.SmartButton buttonColorDate;
		private SmartControl.SmartButton buttonSameLandscape;
		private SmartControl.SmartButton buttonColorCPU;

		/// <summary>
		/// The single shared form: null before the first GetInstance call and again after the form
		/// closes.
		/// </summary>
		private static BCColorsForm instance;
		private System.Windows.Forms.Label labelBattery;
		private System.Windows.Forms.Label labelMemory;
		private System.Windows.Forms.NumericUpDown numericUpDownLowMemory;
		private SmartControl.SmartButton buttonLMemoryUp;
		private SmartControl.SmartButton buttonLMemoryDown;
		private System.Windows.Forms.NumericUpDown numericUpDownMediumMemory;
		private SmartControl.SmartButton buttonMMemoryUp;
		private SmartControl.SmartButton buttonMMemoryDown;
		/// <summary>
		/// Static, so it is one flag for the class rather than one per form; it starts false and
		/// stays false until the end of the first Init.
		/// </summary>
		private static bool initialized = false; 

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows Form Designer generated code

        ///// <summary>
        ///// Required method for Designer support - do not modify
        ///// the contents of this method with the code editor.
        ///// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCColorsForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemIndex = new System.Windows.Forms.MenuItem();
            this.menuItemSeparators = new System.Windows.Forms.MenuItem();
            this.buttonMDown = new SmartControl.SmartButton();
            this.buttonMUp = new SmartControl.SmartButton();
            this.buttonLDown = new SmartControl.SmartButton();
            this.buttonLUp = new SmartControl.SmartButton();
            this.buttonBackImage = new SmartControl.SmartButton();
            this.numericUpDownMedium = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownLow = new System.Windows.Forms.NumericUpDown();
            this.buttonColourHigh = new SmartControl.SmartButton();
            this.buttonColourMedium = new SmartControl.SmartButton();
            this.buttonColourLow = new SmartControl.SmartButton();
            this.buttonColorTime = new SmartControl.SmartButton();
            this.buttonBackground = new SmartControl.SmartButton();
            this.buttonColorDate = new SmartControl.SmartButton();
            this.buttonSameLandscape = new SmartControl.SmartButton();
            this.buttonColorCPU = new SmartControl.SmartButton();
            this.labelBattery = new System.Windows.Forms.Label();
            this.labelMemory = new System.Windows.Forms.Label();
            this.numericUpDownLowMemory = new System.Windows.Forms.NumericUpDown();
            this.buttonLMemoryUp = new SmartControl.SmartButton();
            this.buttonLMemoryDown = new SmartControl.SmartButton();
            this.numericUpDownMediumMemory = new System.Windows.Forms.NumericUpDown();
            this.buttonMMemoryUp = new SmartControl.SmartButton();
            this.buttonMMemoryDown = new SmartControl.SmartButton();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemIndex);
            this.mainMenu1.MenuItems.Add(this.menuItemSeparators);
            //
            // menuItemIndex
            //
            resources.ApplyResources(this.menuItemIndex, "menuItemIndex");
            this.menuItemIndex.Click += new System.EventHandler(this.menuItemIndex_Click);
            // 
            // menuItemSeparators
            // 
            resources.ApplyResources(this.menuItemSeparators, "menuItemSeparators");
            this.menuItemSeparators.Click += new System.EventHandler(this.menuItemSeparators_Click);
            // 
            // buttonMDown
            // 
            resources.ApplyResources(this.buttonMDown, "buttonMDown");
            this.buttonMDown.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonMDown.ForeColor = System.Drawing.Color.White;
            this.buttonMDown.Name = "buttonMDown";
            this.buttonMDown.Click += new System.EventHandler(this.buttonMDown_Click);
            // 
            // buttonMUp
            // 
            resources.ApplyResources(this.buttonMUp, "buttonMUp");
            this.buttonMUp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonMUp.ForeColor = System.Drawing.Color.White;
            this.buttonMUp.Name = "buttonMUp";
            this.buttonMUp.Click += new System.EventHandler(this.buttonMUp_Click);
            // 
            // buttonLDown
            // 
            resources.ApplyResources(this.buttonLDown, "buttonLDown");
            this.buttonLDown.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonLDown.ForeColor = System.Drawing.Color.White;
            this.buttonLDown.Name = "buttonLDown";
            this.buttonLDown.Click += new System.EventHandler(this.buttonLDown_Click);
            // 
            // buttonLUp
            // 
            resources.ApplyResources(this.buttonLUp, "buttonLUp");
            this.buttonLUp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonLUp.ForeColor = System.Drawing.Color.White;
            this.buttonLUp.Name = "buttonLUp";
            this.buttonLUp.Click += new System.EventHandler(this.buttonLUp_Click);
            // 
            // buttonBackImage
            // 
            resources.ApplyResources(this.buttonBackImage, "buttonBackImage");
            this.buttonBackImage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonBackImage.ForeColor = System.Drawing.Color.White;
            this.buttonBackImage.Name = "buttonBackImage";
            this.buttonBackImage.Click += new System.EventHandler(this.buttonBackImage_Click);
            // 
            // numericUpDownMedium
            // 
            resources.ApplyResources(this.numericUpDownMedium, "numericUpDownMedium");
            this.numericUpDownMedium.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.numericUpDownMedium.ForeColor = System.Drawing.Color.White;
            this.numericUpDownMedium.Name = "numericUpDownMedium";
            this.numericUpDownMedium.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDownMedium.ValueChanged += new System.EventHandler(this.numericUpDownMedium_ValueChanged);
            // 
            // numericUpDownLow
            // 
            resources.ApplyResources(this.numericUpDownLow, "numericUpDownLow");
            this.numericUpDownLow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.numericUpDownLow.ForeColor = System.Drawing.Color.White;
            this.numericUpDownLow.Name = "numericUpDownLow";
            this.numericUpDownLow.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownLow.ValueChanged += new System.EventHandler(this.numericUpDownLow_ValueChanged);
            // 
            // buttonColourHigh
            // 
            resources.ApplyResources(this.buttonColourHigh, "buttonColourHigh");
            this.buttonColourHigh.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonColourHigh.ForeColor = System.Drawing.Color.White;
            this.buttonColourHigh.Name = "buttonColourHigh";
            this.buttonColourHigh.Click += new System.EventHandler(this.buttonColourHigh_Click);
            // 
            // buttonColourMedium
            // 
            resources.ApplyResources(this.buttonColourMedium, "buttonColourMedium");
            this.buttonColourMedium.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonColourMedium.ForeColor = System.Drawing.Color.White;
            this.buttonColourMedium.Name = "buttonColourMedium";
            this.buttonColourMedium.Click += new System.EventHandler(this.buttonColourMedium_Click);
            // 
            // buttonColourLow
            // 
            resources.ApplyResources(this.buttonColourLow, "buttonColourLow");
            this.buttonColourLow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonColourLow.ForeColor = System.Drawing.Color.White;
            this.buttonColourLow.Name = "buttonColourLow";
            this.buttonColourLow.Click += new System.EventHandler(this.buttonColourLow_Click);
            // 
            // buttonColorTime
            // 
            resources.ApplyResources(this.buttonColorTime, "buttonColorTime");
            this.buttonColorTime.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonColorTime.ForeColor = System.Drawing.Color.White;
            this.buttonColorTime.Name = "buttonColorTime";
            this.buttonColorTime.Click += new System.EventHandler(this.buttonColorTime_Click);
            // 
            // buttonBackground
            // 
            resources.ApplyResources(this.buttonBackground, "buttonBackground");
            this.buttonBackground.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonBackground.ForeColor = System.Drawing.Color.White;
            this.buttonBackground.Name = "buttonBackground";
            this.buttonBackground.Click += new System.EventHandler(this.buttonBackground_Click);
            // 
            // buttonColorDate
            // 
            resources.ApplyResources(this.buttonColorDate, "buttonColorDate");
            this.buttonColorDate.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonColorDate.ForeColor = System.Drawing.Color.White;
            this.buttonColorDate.Name = "buttonColorDate";
            this.buttonColorDate.Click += new System.EventHandler(this.buttonColorDate_Click);
            // 
            // buttonSameLandscape
            // 
            resources.ApplyResources(this.buttonSameLandscape, "buttonSameLandscape");
            this.buttonSameLandscape.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonSameLandscape.ForeColor = System.Drawing.Color.White;
            this.buttonSameLandscape.Name = "buttonSameLandscape";
            this.buttonSameLandscape.Click += new System.EventHandler(this.buttonSameLandscape_Click);
            // 
            // buttonColorCPU
            // 
            resources.ApplyResources(this.buttonColorCPU, "buttonColorCPU");
            this.buttonColorCPU.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonColorCPU.ForeColor = System.Drawing.Color.White;
            this.buttonColorCPU.Name = "buttonColorCPU";
            this.buttonColorCPU.Click += new System.EventHandler(this.buttonColorCPU_Click);
            // 
            // labelBattery
            // 
            resources.ApplyResources(this.labelBattery, "labelBattery");
            this.labelBattery.ForeColor = System.Drawing.Color.White;
            this.labelBattery.Name = "labelBattery";
            // 
            // labelMemory
            // 
            resources.ApplyResources(this.labelMemory, "labelMemory");
            this.labelMemory.ForeColor = System.Drawing.Color.White;
            this.labelMemory.Name = "labelMemory";
            // 
            // numericUpDownLowMemory
            // 
            resources.ApplyResources(this.numericUpDownLowMemory, "numericUpDownLowMemory");
            this.numericUpDownLowMemory.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.numericUpDownLowMemory.ForeColor = System.Drawing.Color.White;
            this.numericUpDownLowMemory.Name = "numericUpDownLowMemory";
            this.numericUpDownLowMemory.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numericUpDownLowMemory.ValueChanged += new System.EventHandler(this.numericUpDownLowMemory_ValueChanged);
            // 
            // buttonLMemoryUp
            // 
            resources.ApplyResources(this.buttonLMemoryUp, "buttonLMemoryUp");
            this.buttonLMemoryUp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonLMemoryUp.ForeColor = System.Drawing.Color.White;
            this.buttonLMemoryUp.Name = "buttonLMemoryUp";
            this.buttonLMemoryUp.Click += new System.EventHandler(this.buttonLMemoryUp_Click);
            // 
            // buttonLMemoryDown
            // 
            resources.ApplyResources(this.buttonLMemoryDown, "buttonLMemoryDown");
            this.buttonLMemoryDown.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonLMemoryDown.ForeColor = System.Drawing.Color.White;
            this.buttonLMemoryDown.Name = "buttonLMemoryDown";
            this.buttonLMemoryDown.Click += new System.EventHandler(this.buttonLMemoryDown_Click);
            // 
            // numericUpDownMediumMemory
            // 
            resources.ApplyResources(this.numericUpDownMediumMemory, "numericUpDownMediumMemory");
            this.numericUpDownMediumMemory.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.numericUpDownMediumMemory.ForeColor = System.Drawing.Color.White;
            this.numericUpDownMediumMemory.Name = "numericUpDownMediumMemory";
            this.numericUpDownMediumMemory.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numericUpDownMediumMemory.ValueChanged += new System.EventHandler(this.numericUpDownMediumMemory_ValueChanged);
            // 
            // buttonMMemoryUp
            // 
            resources.ApplyResources(this.buttonMMemoryUp, "buttonMMemoryUp");
            this.buttonMMemoryUp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonMMemoryUp.ForeColor = System.Drawing.Color.White;
            this.buttonMMemoryUp.Name = "buttonMMemoryUp";
            this.buttonMMemoryUp.Click += new System.EventHandler(this.buttonMMemoryUp_Click);
            // 
            // buttonMMemoryDown
            // 
            resources.ApplyResources(this.buttonMMemoryDown, "buttonMMemoryDown");
            this.buttonMMemoryDown.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            this.buttonMMemoryDown.ForeColor = System.Drawing.Color.White;
            this.buttonMMemoryDown.Name = "buttonMMemoryDown";
            this.buttonMMemoryDown.Click += new System.EventHandler(this.buttonMMemoryDown_Click);
            // 
            // BCColorsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Black;
            this.ControlBox = false;
            this.Controls.Add(this.buttonMMemoryDown);
            this.Controls.Add(this.buttonMMemoryUp);
            this.Controls.Add(this.numericUpDownMediumMemory);
            this.Controls.Add(this.buttonLMemoryDown);
            this.Controls.Add(this.buttonLMemoryUp);
            this.Controls.Add(this.numericUpDownLowMemory);
            this.Controls.Add(this.labelMemory);
            this.Controls.Add(this.labelBattery);
            this.Controls.Add(this.buttonColorCPU);
            this.Controls.Add(this.buttonSameLandscape);
            this.Controls.Add(this.buttonColorDate);
            this.Controls.Add(this.buttonMDown);
            this.Controls.Add(this.buttonMUp);
            this.Controls.Add(this.buttonLDown);
            this.Controls.Add(this.buttonLUp);
            this.Controls.Add(this.buttonBackImage);
            this.Controls.Add(this.numericUpDownMedium);
            this.Controls.Add(this.numericUpDownLow);
            this.Controls.Add(this.buttonColourHigh);
            this.Controls.Add(this.buttonColourMedium);
            this.Controls.Add(this.buttonColourLow);
            this.Controls.Add(this.buttonColorTime);
            this.Controls.Add(this.buttonBackground);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "BCColorsForm";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// One picker is reused for all seven colours; PickColor sets its starting colour before
		/// each use, so nothing from the previous pick carries over.
		/// </summary>
		private BCPicker bcPicker = new BCPicker();
	
		/// <summary>
		/// InitializeComponent must run first because Init writes into the controls it creates.
		/// </summary>
		public BCColorsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Init();
		}

		private void Init() 
		{
			try 
			{
				// Setting the thresholds' Text below fires their ValueChanged handlers, and
				// AutoSave skips its work while this flag is false. Without it, loading the form
				// would write the half-loaded controls back to the settings.
				initialized = false;
				this.numericUpDownLow.Text = BCSettings.Int2String(BCSettings.LowThreshold);
				this.numericUpDownMedium.Text = BCSettings.Int2String(BCSettings.MediumThreshold);
				this.numericUpDownLowMemory.Text = BCSettings.Int2String(BCSettings.LowThresholdMemory);
				this.numericUpDownMediumMemory.Text = BCSettings.Int2String(BCSettings.MediumThresholdMemory);
				// Six of the seven colours are shown as button text colours; the clock background
				// colour has no button showing it, so nothing here reflects it.
				this.buttonColorTime.ForeColor = Color.FromArgb(GetR(BCSettings.ClockForegroundTime), GetG(BCSettings.ClockForegroundTime), GetB(BCSettings.ClockForegroundTime));
				this.buttonColorDate.ForeColor = Color.FromArgb(GetR(BCSettings.ClockForegroundDate), GetG(BCSettings.ClockForegroundDate), GetB(BCSettings.ClockForegroundDate));
				this.buttonColorCPU.ForeColor = Color.FromArgb(GetR(BCSettings.ClockForegroundCPU), GetG(BCSettings.ClockForegroundCPU), GetB(BCSettings.ClockForegroundCPU));
				this.buttonColourLow.ForeColor = Color.FromArgb(GetR(BCSettings.LowColor), GetG(BCSettings.LowColor), GetB(BCSettings.LowColor));
				this.buttonColourMedium.ForeColor = Color.FromArgb(GetR(BCSettings.MediumColor), GetG(BCSettings.MediumColor), GetB(BCSettings.MediumColor));
				this.buttonColourHigh.ForeColor = Color.FromArgb(GetR(BCSettings.HighColor), GetG(BCSettings.HighColor), GetB(BCSettings.HighColor));
			} 
			catch (Exception e) 
			{
				// Controls set before the failing step keep the stored values, while the rest keep
				// whatever they held before, such as the designer defaults of 30 and 60.
				BCActions.Error("Error in Init Form: " + e.Message);
			}
			// This sits outside the try so the flag is set again even when loading fails;
			// otherwise every later change would be dropped without being saved.
			initialized = true;
		}

		public void InitAndShow()
		{
			// Init runs again on every show so that settings changed elsewhere while this form was
			// hidden are loaded into it.
			Init();
			// Showing after Init means the form never appears with values older than the current
			// settings.
			this.Show();
		}

		/// <summary>
		/// Only one form exists at a time. A new one is made on the first call and again after the
		/// form has been closed, because the Closed handler clears the reference.
		/// </summary>
		public static BCColorsForm GetInstance()
		{
			if (instance == null)
			{
				instance = new BCColorsForm();
				// The static handler is attached once per new instance, and it clears the shared
				// reference so the next GetInstance builds a fresh form.
				instance.Closed += new EventHandler(OnFormInstanceClosed);
			}

			return instance;
		}

		private static void OnFormInstanceClosed(object sender, EventArgs args)
		{
			instance = null;
		}

		private static int GetR(int color) 
		{
			// Colours are stored as one int with red in the low byte, green in the next and blue
			// in the third, so 0x0000FF is red here, not blue. Example: 0x204080 gives R=0x80,
			// G=0x40, B=0x20.
			return color & 0x0000FF;
		}

		private static int GetG(int color) 
		{
			// Masking before the shift leaves a value from 0 to 255, as Color.FromArgb requires.
			return (color & 0x00FF00) >> 8;
		}

		private static int GetB(int color) 
		{
			// Bits above the third byte are masked off, so any alpha or flag byte stored with the
			// colour is ignored when it is shown.
			return (color & 0xFF0000) >> 16;
		}

		private void AutoSave() 
		{
			// The call is logged before the flag check, so cancelled calls still show up in the
			// debug log.
			BCLog.Debug("AutoSave()");
			// AutoSave is reached from every ValueChanged handler, including those raised by
			// InitializeComponent and Init, before the controls hold the stored values.
			if (!initialized) 
			{
				BCLog.Debug("AutoSave cancelled, not yet initialized");
				return;
			}

			try 
			{
				// The controls are read back into the settings before BCSettings.AutoSave runs, so
				// the thresholds saved are whatever the controls show right now.
				BCSettings.LowThreshold = BCSettings.NumericUpDown2Int(this.numericUpDownLow);
				// All four thresholds are read back on each call, whichever control changed.
				BCSettings.MediumThreshold = BCSettings.NumericUpDown2Int(this.numericUpDownMedium);
				BCSettings.LowThresholdMemory = BCSettings.NumericUpDown2Int(this.numericUpDownLowMemory);
				BCSettings.MediumThresholdMemory = BCSettings.NumericUpDown2Int(this.numericUpDownMediumMemory);
				// The colour settings were already assigned by the click handlers; here only the
				// button text colours are refreshed to match them.
				this.buttonColorTime.ForeColor = Color.FromArgb(GetR(BCSettings.ClockForegroundTime), GetG(BCSettings.ClockForegroundTime), GetB(BCSettings.ClockForegroundTime));
				this.buttonColorDate.ForeColor = Color.FromArgb(GetR(BCSettings.ClockForegroundDate), GetG(BCSettings.ClockForegroundDate), GetB(BCSettings.ClockForegroundDate));
				this.buttonColorCPU.ForeColor = Color.FromArgb(GetR(BCSettings.ClockForegroundCPU), GetG(BCSettings.ClockForegroundCPU), GetB(BCSettings.ClockForegroundCPU));
				this.buttonColourLow.ForeColor = Color.FromArgb(GetR(BCSettings.LowColor), GetG(BCSettings.LowColor), GetB(BCSettings.LowColor));
				this.buttonColourMedium.ForeColor = Color.FromArgb(GetR(BCSettings.MediumColor), GetG(BCSettings.MediumColor), GetB(BCSettings.MediumColor));
				this.buttonColourHigh.ForeColor = Color.FromArgb(GetR(BCSettings.HighColor), GetG(BCSettings.HighColor), GetB(BCSettings.HighColor));
				// This is the only persisting step; if any earlier step throws, it is skipped and
				// only the error is reported.
				BCSettings.AutoSave();
			} 
			catch (Exception e) 
			{
				BCActions.Error("Error in AutoSave: " + e.Message);
			}
		}

		private int PickColor(int color, int what) 
		{
			BCLog.Debug("PickColor: " + color);
			// Color.FromArgb with three arguments gives an opaque colour, so the picker always
			// starts from a fully opaque version of the stored value.
			this.bcPicker.BehindColor = Color.FromArgb(GetR(color), GetG(color), GetB(color));
			// The number passed tells the picker which colour is being edited; the click handlers
			// use 1 to 7, one per colour setting.
			this.bcPicker.SetInitialized(what);
			// The picker opens full screen, as every form on the phone, so that its back buffer,
			// resized with it, holds the palette; a visible form cannot be shown as a dialog.
			this.bcPicker.Size = Screen.PrimaryScreen.WorkingArea.Size;
			// This form is hidden while the modal picker runs and shown again afterwards, so only
			// one of the two is visible at a time.
			this.Hide();
			this.bcPicker.ShowDialog();
			this.Show();
			// Any result other than OK returns the colour passed in unchanged. On OK the colour is
			// packed back in the same order that GetR, GetG and GetB read it: R=0x80, G=0x40,
			// B=0x20 gives 128 + 64*256 + 32*65536 = 2113664, which is 0x204080. No bits above the
			// third byte survive a pick.
			if (this.bcPicker.DialogResult == DialogResult.OK) 
				color = this.bcPicker.BehindColor.R + this.bcPicker.BehindColor.G * 256 + this.bcPicker.BehindColor.B * 256 * 256;
			
			BCLog.Debug("PickColor picked: " + color);
			return color;
		}
		
		private void menuItemIndex_Click(object sender, System.EventArgs e)
		{
			// forward back to original sender does not work, so keep this one always OnTop, too
			AutoSave();
			// The next form takes over this form's owner before this one hides, so it stays tied
			// to the same parent window.
			BCIndexForm.GetInstance().Owner = this.Owner;
			// Saving before the switch matters because InitAndShow reloads the target form from
			// the settings, so it sees what was just entered here.
			BCIndexForm.GetInstance().InitAndShow();
			this.Hide();
		}

		private void menuItemSeparators_Click(object sender, System.EventArgs e)
		{
			AutoSave();
			// Same hand-over as the index menu item: save, pass on the owner, show the separators
			// form, then hide this one.
			BCSeparatorsForm.GetInstance().Owner = this.Owner;
			BCSeparatorsForm.GetInstance().InitAndShow();
			this.Hide();
		}


		private void buttonBackground_Click(object sender, System.EventArgs e)
		{
			// Each colour handler assigns the result and then calls AutoSave. The save runs even
			// after a cancelled pick, which just writes the old value again.
			BCSettings.ClockBackground = PickColor(BCSettings.ClockBackground, 1);
			AutoSave();
		}

		private void buttonColorTime_Click(object sender, System.EventArgs e)
		{
			BCSettings.ClockForegroundTime = PickColor(BCSettings.ClockForegroundTime, 2);
			AutoSave();
		}

		private void buttonColorDate_Click(object sender, System.EventArgs e)
		{
			BCSettings.ClockForegroundDate = PickColor(BCSettings.ClockForegroundDate, 6);
			AutoSave();
		}

		private void buttonColorCPU_Click(object sender, System.EventArgs e)
		{
			BCSettings.ClockForegroundCPU = PickColor(BCSettings.ClockForegroundCPU, 7);
			AutoSave();
		}

		private void buttonColourLow_Click(object sender, System.EventArgs e)
		{
			BCSettings.LowColor = PickColor(BCSettings.LowColor, 3);
			AutoSave();
		}

		private void buttonColourMedium_Click(object sender, System.EventArgs e)
		{
			BCSettings.MediumColor = PickColor(BCSettings.MediumColor, 4);
			AutoSave();
		}

		private void buttonColourHigh_Click(object sender, System.EventArgs e)
		{
			BCSettings.HighColor = PickColor(BCSettings.HighColor, 5);
			AutoSave();
		}

		private void buttonBackImage_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// The dialog starts in the root folder of the file system.
				OpenFileDialog o = new OpenFileDialog();
				o.InitialDirectory = @"\";
				DialogResult res = o.ShowDialog();
				// This form is shown again right after the dialog closes, whatever the user chose.
				this.Show();

				// The orientation at the time of the pick decides which setting is written, the
				// portrait image or the landscape image.
				bool isPortrait = BCActions.IsPortrait();

				if (res == DialogResult.OK)
				{
					if (isPortrait)
						BCSettings.ClockBackImage = o.FileName;
					else
						BCSettings.ClockBackImageLandscape = o.FileName;
				} 
				else
				{
					// Cancelling the file dialog does not leave the image as it was: it clears the
					// image for the current orientation.
					if (isPortrait)
						BCSettings.ClockBackImage = "";
					else
						BCSettings.ClockBackImageLandscape = "";
				}
				// Dispose and AutoSave are reached only when nothing above throws. A failure here
				// is written only to the debug log, unlike Init and AutoSave, which report through
				// BCActions.Error.
				o.Dispose();
				AutoSave();
			} 
			catch (Exception ex) 
			{
				BCLog.Debug("Error in OpenFileDialog() " + ex + ", " + ex.StackTrace);
			} 
		}

		private void numericUpDownLow_ValueChanged(object sender, System.EventArgs e)
		{
			// During Init the flag is off, so loading the stored values into the four threshold
			// controls does not save anything.
			AutoSave();
		}

		private void numericUpDownMedium_ValueChanged(object sender, System.EventArgs e)
		{
			AutoSave();
		}

		private void numericUpDownLowMemory_ValueChanged(object sender, System.EventArgs e)
		{
			AutoSave();
		}

		private void numericUpDownMediumMemory_ValueChanged(object sender, System.EventArgs e)
		{
			AutoSave();
		}

		private void buttonLUp_Click(object sender, System.EventArgs e)
		{
			// The Up and Down buttons only change the control; the control's ValueChanged handler
			// is what saves the new value.
			BCSettings.numericUp(this.numericUpDownLow);
		}

		private void buttonMUp_Click(object sender, System.EventArgs e)
		{
			// Same as the other Up and Down buttons: the change reaches the settings only through
			// the control's ValueChanged handler.
			BCSettings.numericUp(this.numericUpDownMedium);
		}

		private void buttonLDown_Click(object sender, System.EventArgs e)
		{
			BCSettings.numericDown(this.numericUpDownLow);
		}

		private void buttonMDown_Click(object sender, System.EventArgs e)
		{
			BCSettings.numericDown(this.numericUpDownMedium);
		}

		private void buttonLMemoryUp_Click(object sender, System.EventArgs e)
		{
			BCSettings.numericUp(this.numericUpDownLowMemory);
		}

		private void buttonMMemoryUp_Click(object sender, System.EventArgs e)
		{
			BCSettings.numericUp(this.numericUpDownMediumMemory);
		}

		private void buttonLMemoryDown_Click(object sender, System.EventArgs e)
		{
			BCSettings.numericDown(this.numericUpDownLowMemory);
		}

		private void buttonMMemoryDown_Click(object sender, System.EventArgs e)
		{
			BCSettings.numericDown(this.numericUpDownMediumMemory);
		}

		private void buttonSameLandscape_Click(object sender, System.EventArgs e)
		{
			// This copies only the portrait image path; the colours have no separate landscape
			// value.
			BCSettings.ClockBackImageLandscape = BCSettings.ClockBackImage;
			// When no portrait image is set, the copy also clears the landscape image, and the
			// orientation is not checked here.
			AutoSave();
		}
	}
}
