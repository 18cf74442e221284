/*
 * Runs one settings page for the clock. Init reads the active mode from the BattConfig.BCSettings
 * clock width and reads the lock options from Settings. Checking one of the three mode boxes
 * clears the other two, writes fixed geometry and colours into BCSettings, and saves both stores.
 * The lock indicator, clickable and active-time controls reach Settings only through AutoSave,
 * which the static initialized flag holds back until Init has run. The Previous, Next and
 * BattConfig buttons save, pass this form's Owner to the next page and hide this one, so
 * GetInstance can reuse it later.
 */
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using SmartControl;

namespace TouchLockAction
{
	public class ClockSettingsForm : Form, BattConfig.BCIForm	{
		/// <summary>
		/// Null until the first GetInstance call, and null again after the shared form is closed.
		/// </summary>
		static ClockSettingsForm instance;
		/// <summary>
		/// Static and never set back to false here, so a form built after Closed is not held back
		/// from saving while its own Init loads the controls.
		/// </summary>
		static bool initialized = false;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox checkBoxBattClock;
		private System.Windows.Forms.CheckBox checkBoxBattStripe;
		private System.Windows.Forms.CheckBox checkBoxStealthMode;
		private System.Windows.Forms.Label labelClockLockActiveTime;
		private System.Windows.Forms.CheckBox checkBoxLockIndicator;
		private System.Windows.Forms.CheckBox checkBoxClockClickable;
		private System.Windows.Forms.NumericUpDown numericUpDownClockLockActiveTime;
		private InputPanel inputPanel1;
		private MainMenu mainMenu1;
		private MenuItem menuItemPrevious;
		private MenuItem menuItemNext;
		private Label labelCaption;
		private SmartButton buttonBattConfig;

		public ClockSettingsForm()
		{
			// The controls must exist before Init assigns their values and before the Click
			// handlers below are attached.
			InitializeComponent();

			Init();

			// These are wired to Click rather than CheckedChanged, so the Checked assignments in
			// Init and inside these handlers do not run them again or trigger saves.
			checkBoxStealthMode.Click += new System.EventHandler(OnCheckBoxStealthModeClicked);
			checkBoxBattStripe.Click += new System.EventHandler(OnCheckBoxBattStripeClicked);
			checkBoxBattClock.Click += new System.EventHandler(OnCheckBoxBattClockClicked);
		}

		/// <summary>
		/// Reloads every control from the saved stores. It runs from the constructor and again from
		/// InitAndShow, so a hidden form shown again reflects what is saved now. If a line throws,
		/// the error is reported and the controls after it keep their old values.
		/// </summary>
		void Init(){
			try{
				// The saved clock width tells which mode is active. A width of 1 means stealth,
				// and a width above 100 means the stripe, whose width is the screen height (for
				// example 640). Any other width, such as the 48 set by battery-clock mode, means
				// the battery clock.
				checkBoxStealthMode.Checked = checkBoxBattStripe.Checked = checkBoxBattClock.Checked = false;
				// The width must be exactly 1 for stealth. A width of exactly 100, 0 or a negative
				// width all fall to the battery clock branch.
				if(BattConfig.BCSettings.ClockWidth == 1){
					checkBoxStealthMode.Checked = true;
				}
				else if(BattConfig.BCSettings.ClockWidth > 100){
					checkBoxBattStripe.Checked = true;
				}
				else{
					checkBoxBattClock.Checked = true;
				}

				checkBoxLockIndicator.Checked = Settings.LockIndicator;
				checkBoxClockClickable.Checked = Settings.ClockClickable;
				numericUpDownClockLockActiveTime.Text = Settings.Int2String(Settings.ClockLockActiveTime);
			}
			catch(System.Exception ex){
				Actions.Error("Error in Init Form: " + ex.Message);
			}

			// This is set even when loading failed, so later edits still save.
			initialized = true;
		}

		public void InitAndShow(){
			// Reloads before showing, so values saved while the form was hidden appear here.
			Init();

			Show();
		}

		/// <summary>
		/// There is one shared form. Hide keeps it for reuse, and Closed drops it so the next call
		/// builds a new one.
		/// </summary>
		public static ClockSettingsForm GetInstance(){
			// The Closed handler is attached once, when the instance is created, and it clears the
			// field that this check reads.
			if(instance == null){
				instance = new ClockSettingsForm();
				instance.Closed += new System.EventHandler(OnClockSettingsFormInstanceClosed);
			}
			return instance;
		}

		static void OnClockSettingsFormInstanceClosed(object sender, System.EventArgs args){
			instance = null;
		}

		/// <summary>
		/// Each mode handler acts only when its box is checked, and unchecking leaves the saved
		/// geometry unchanged. Checking one box clears the other two and applies fixed geometry and
		/// colours for both portrait and landscape.
		/// </summary>
		void OnCheckBoxStealthModeClicked(object sender, System.EventArgs args){
			if(checkBoxStealthMode.Checked){
				checkBoxBattClock.Checked = false;
				checkBoxBattStripe.Checked = false;
				// These Checked assignments do not raise Click, so no other mode handler runs. The
				// new lock values reach Settings only through the AutoSave call below.
				checkBoxLockIndicator.Checked = true;
				checkBoxClockClickable.Checked = false;

				// Stealth is a 1 by 1 clock at the origin in both orientations, with colour 0,
				// empty info slots and no back images.
				BattConfig.BCSettings.ClockX = 0;
				BattConfig.BCSettings.ClockY = 0;
				BattConfig.BCSettings.ClockHeight = 1;
				BattConfig.BCSettings.ClockWidth = 1;

				BattConfig.BCSettings.ClockXLandscape = 0;
				BattConfig.BCSettings.ClockYLandscape = 0;
				BattConfig.BCSettings.ClockHeightLandscape = 1;
				BattConfig.BCSettings.ClockWidthLandscape = 1;

				BattConfig.BCSettings.ClockBackground = 0;
				BattConfig.BCSettings.ClockForegroundDate = 0;
				BattConfig.BCSettings.ClockForegroundTime = 0;
				BattConfig.BCSettings.BattClockInfo1 = (int)BattConfig.BCSettings.EClockInfo.CLOCKINFO_EMPTY;
				BattConfig.BCSettings.BattClockInfo2 = (int)BattConfig.BCSettings.EClockInfo.CLOCKINFO_EMPTY;
				BattConfig.BCSettings.BattClockInfo3 = (int)BattConfig.BCSettings.EClockInfo.CLOCKINFO_EMPTY;
				BattConfig.BCSettings.ClockBackImage = "";
				BattConfig.BCSettings.ClockBackImageLandscape = "";

				// Both stores are saved because this mode changes the form's settings and the
				// BattConfig settings.
				AutoSave();
				BattConfig.BCSettings.AutoSave();
			}
		}

		void OnCheckBoxBattStripeClicked(object sender, System.EventArgs args){
			if(checkBoxBattStripe.Checked){
				checkBoxBattClock.Checked = false;
				checkBoxStealthMode.Checked = false;
				checkBoxLockIndicator.Checked = true;
				checkBoxClockClickable.Checked = false;

				BattConfig.BCSettings.ClockX = 0;
				BattConfig.BCSettings.ClockY = 0;
				// The stripe is 2 high and as wide as the screen height, with foregrounds of 255
				// and empty info slots.
				BattConfig.BCSettings.ClockHeight = 2;
				// The screen height keeps the width above the 100 that Init uses to recognise this
				// mode. Landscape reuses the same value.
				BattConfig.BCSettings.ClockWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

				BattConfig.BCSettings.ClockXLandscape = 0;
				BattConfig.BCSettings.ClockYLandscape = 0;
				BattConfig.BCSettings.ClockHeightLandscape = 2;
				BattConfig.BCSettings.ClockWidthLandscape = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

				BattConfig.BCSettings.ClockBackground = 0;
				BattConfig.BCSettings.ClockForegroundDate = 255;
				BattConfig.BCSettings.ClockForegroundTime = 255;
				BattConfig.BCSettings.BattClockInfo1 = (int)BattConfig.BCSettings.EClockInfo.CLOCKINFO_EMPTY;
				BattConfig.BCSettings.BattClockInfo2 = (int)BattConfig.BCSettings.EClockInfo.CLOCKINFO_EMPTY;
				BattConfig.BCSettings.BattClockInfo3 = (int)BattConfig.BCSettings.EClockInfo.CLOCKINFO_EMPTY;
				BattConfig.BCSettings.ClockBackImage = "";
				BattConfig.BCSettings.ClockBackImageLandscape = "";

				AutoSave();
				BattConfig.BCSettings.AutoSave();
			}
		}

		void OnCheckBoxBattClockClicked(object sender, System.EventArgs args){
			if(checkBoxBattClock.Checked){
				checkBoxBattStripe.Checked = false;
				checkBoxStealthMode.Checked = false;
				// This is the only mode that turns the clickable option on.
				checkBoxLockIndicator.Checked = true;
				checkBoxClockClickable.Checked = true;

				BattConfig.BCSettings.ClockX = -96;
				BattConfig.BCSettings.ClockY = 0;
				BattConfig.BCSettings.ClockHeight = 48;
				// This 48 is the width that Init later reads as the battery clock mode.
				BattConfig.BCSettings.ClockWidth = 48;

				BattConfig.BCSettings.ClockXLandscape = -96;
				BattConfig.BCSettings.ClockYLandscape = 0;
				BattConfig.BCSettings.ClockHeightLandscape = 48;
				BattConfig.BCSettings.ClockWidthLandscape = 48;

				BattConfig.BCSettings.ClockBackground = 0;
				// 16777215 is 0xFFFFFF.
				BattConfig.BCSettings.ClockForegroundDate = 16777215;
				BattConfig.BCSettings.ClockForegroundTime = 16777215;
				BattConfig.BCSettings.ClockBackImage = "";
				BattConfig.BCSettings.ClockBackImageLandscape = "";
				// This is the only mode that fills info slots: 24-hour time first, then battery,
				// then an empty third slot.
				BattConfig.BCSettings.BattClockInfo1 = (int)BattConfig.BCSettings.EClockInfo.CLOCKINFO_24HH_MM;
				BattConfig.BCSettings.BattClockInfo2 = (int)BattConfig.BCSettings.EClockInfo.CLOCKINFO_BATT;
				BattConfig.BCSettings.BattClockInfo3 = (int)BattConfig.BCSettings.EClockInfo.CLOCKINFO_EMPTY;

				AutoSave();
				BattConfig.BCSettings.AutoSave();
			}
		}

		/// <summary>
		/// Copies the lock indicator, clickable and active-time controls into Settings and saves
		/// them. It does nothing until Init has finished once, so values loaded into the controls
		/// (setting the numeric Text can raise ValueChanged) are not written straight back. Errors
		/// are reported, not thrown.
		/// </summary>
		void AutoSave(){
			Log.Debug("AutoSave()");
			if(!initialized){
				Log.Debug("AutoSave cancelled, not yet initialized");
				return;
			}
			try{
				Settings.LockIndicator  = checkBoxLockIndicator.Checked;
				Settings.ClockClickable = checkBoxClockClickable.Checked;
				// The control's range comes from the designer, with a maximum of 90000 and a start
				// value of 8000.
				Settings.ClockLockActiveTime = Settings.NumericUpDown2Int(numericUpDownClockLockActiveTime);

				// This is reached only when all three assignments succeed, because an exception
				// jumps to the catch and skips the save.
				Settings.AutoSave();
			}
			catch(System.Exception ex){
				Actions.Error("Error in AutoSave: " + ex.Message);
			}
		}

		/// <summary>
		/// Saves before leaving. The next page takes this form's Owner, and this form is hidden,
		/// not closed.
		/// </summary>
		private void menuItemPrevious_Click(object sender, System.EventArgs e) {
			AutoSave();

			// The Owner is set before InitAndShow so the next page shows with the same owner as
			// this one.
			IndexForm.GetInstance().Owner = Owner;
			IndexForm.GetInstance().InitAndShow();

			Hide();
		}

		private void menuItemNext_Click(object sender, System.EventArgs e){
			AutoSave();

			// Same sequence as Previous, but it opens the TAPIForm page.
			TAPIForm.GetInstance().Owner = Owner;
			TAPIForm.GetInstance().InitAndShow();

			Hide();
		}

		private void numericUpDownClockLockActiveTime_ValueChanged(object sender, System.EventArgs e) {
			// Each change of the number is saved at once, so the page needs no separate save step.
			AutoSave();
		}

		private void buttonBattConfig_Click(object sender, System.EventArgs e) {
			AutoSave();

			BattConfig.BCIndexForm.GetInstance().Owner = Owner;
			// This form and the Previous item's text are passed to BCIndexForm along with the
			// shared Owner.
			BattConfig.BCIndexForm.GetInstance().InitAndShow(menuItemPrevious.Text, this);

			Hide();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			// The designer code here never assigns components, so this branch runs only if
			// components is set elsewhere.
			if ( disposing && components != null ){
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The ValueChanged handler is attached after Value is set to 8000, so the designer default
		/// does not call AutoSave. The mode boxes get their Click handlers in the constructor, not
		/// here.
		/// </summary>
		private void InitializeComponent(){
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClockSettingsForm));
			this.checkBoxBattClock = new System.Windows.Forms.CheckBox();
			this.checkBoxBattStripe = new System.Windows.Forms.CheckBox();
			this.checkBoxStealthMode = new System.Windows.Forms.CheckBox();
			this.labelClockLockActiveTime = new System.Windows.Forms.Label();
			this.checkBoxLockIndicator = new System.Windows.Forms.CheckBox();
			this.checkBoxClockClickable = new System.Windows.Forms.CheckBox();
			this.numericUpDownClockLockActiveTime = new System.Windows.Forms.NumericUpDown();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemPrevious = new System.Windows.Forms.MenuItem();
			this.menuItemNext = new System.Windows.Forms.MenuItem();
			this.labelCaption = new System.Windows.Forms.Label();
			this.buttonBattConfig = new SmartControl.SmartButton();
			this.SuspendLayout();
			// 
			// checkBoxBattClock
			// 
			resources.ApplyResources(this.checkBoxBattClock, "checkBoxBattClock");
			this.checkBoxBattClock.BackColor = System.Drawing.Color.Black;
			this.checkBoxBattClock.ForeColor = System.Drawing.Color.White;
			this.checkBoxBattClock.Name = "checkBoxBattClock";
			// 
			// checkBoxBattStripe
			// 
			resources.ApplyResources(this.checkBoxBattStripe, "checkBoxBattStripe");
			this.checkBoxBattStripe.BackColor = System.Drawing.Color.Black;
			this.checkBoxBattStripe.ForeColor = System.Drawing.Color.White;
			this.checkBoxBattStripe.Name = "checkBoxBattStripe";
			// 
			// checkBoxStealthMode
			// 
			resources.ApplyResources(this.checkBoxStealthMode, "checkBoxStealthMode");
			this.checkBoxStealthMode.BackColor = System.Drawing.Color.Black;
			this.checkBoxStealthMode.ForeColor = System.Drawing.Color.White;
			this.checkBoxStealthMode.Name = "checkBoxStealthMode";
			// 
			// labelClockLockActiveTime
			// 
			resources.ApplyResources(this.labelClockLockActiveTime, "labelClockLockActiveTime");
			this.labelClockLockActiveTime.BackColor = System.Drawing.Color.Black;
			this.labelClockLockActiveTime.ForeColor = System.Drawing.Color.White;
			this.labelClockLockActiveTime.Name = "labelClockLockActiveTime";
			// 
			// checkBoxLockIndicator
			// 
			resources.ApplyResources(this.checkBoxLockIndicator, "checkBoxLockIndicator");
			this.checkBoxLockIndicator.BackColor = System.Drawing.Color.Black;
			this.checkBoxLockIndicator.ForeColor = System.Drawing.Color.White;
			this.checkBoxLockIndicator.Name = "checkBoxLockIndicator";
			// 
			// checkBoxClockClickable
			// 
			resources.ApplyResources(this.checkBoxClockClickable, "checkBoxClockClickable");
			this.checkBoxClockClickable.BackColor = System.Drawing.Color.Black;
			this.checkBoxClockClickable.ForeColor = System.Drawing.Color.White;
			this.checkBoxClockClickable.Name = "checkBoxClockClickable";
			// 
			// numericUpDownClockLockActiveTime
			// 
			resources.ApplyResources(this.numericUpDownClockLockActiveTime, "numericUpDownClockLockActiveTime");
			this.numericUpDownClockLockActiveTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.numericUpDownClockLockActiveTime.ForeColor = System.Drawing.Color.White;
			this.numericUpDownClockLockActiveTime.Maximum = new decimal(new int[] {
            90000,
            0,
            0,
            0});
			this.numericUpDownClockLockActiveTime.Name = "numericUpDownClockLockActiveTime";
			this.numericUpDownClockLockActiveTime.Value = new decimal(new int[] {
            8000,
            0,
            0,
            0});
			this.numericUpDownClockLockActiveTime.ValueChanged += new System.EventHandler(this.numericUpDownClockLockActiveTime_ValueChanged);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemPrevious);
			this.mainMenu1.MenuItems.Add(this.menuItemNext);
			// 
			// menuItemPrevious
			// 
			resources.ApplyResources(this.menuItemPrevious, "menuItemPrevious");
			this.menuItemPrevious.Click += new System.EventHandler(this.menuItemPrevious_Click);
			// 
			// menuItemNext
			// 
			resources.ApplyResources(this.menuItemNext, "menuItemNext");
			this.menuItemNext.Click += new System.EventHandler(this.menuItemNext_Click);
			// 
			// labelCaption
			// 
			resources.ApplyResources(this.labelCaption, "labelCaption");
			this.labelCaption.BackColor = System.Drawing.Color.Black;
			this.labelCaption.ForeColor = System.Drawing.Color.White;
			this.labelCaption.Name = "labelCaption";
			// 
			// buttonBattConfig
			// 
			resources.ApplyResources(this.buttonBattConfig, "buttonBattConfig");
			this.buttonBattConfig.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.buttonBattConfig.ForeColor = System.Drawing.Color.White;
			this.buttonBattConfig.Name = "buttonBattConfig";
			this.buttonBattConfig.Click += new System.EventHandler(this.buttonBattConfig_Click);
			// 
			// ClockSettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.Black;
			this.ControlBox = false;
			this.Controls.Add(this.buttonBattConfig);
			this.Controls.Add(this.labelCaption);
			this.Controls.Add(this.numericUpDownClockLockActiveTime);
			this.Controls.Add(this.checkBoxClockClickable);
			this.Controls.Add(this.checkBoxLockIndicator);
			this.Controls.Add(this.labelClockLockActiveTime);
			this.Controls.Add(this.checkBoxStealthMode);
			this.Controls.Add(this.checkBoxBattStripe);
			this.Controls.Add(this.checkBoxBattClock);
			this.ForeColor = System.Drawing.Color.White;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "ClockSettingsForm";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
