/*
 * Shows the stylus and lock options stored in Settings as three check boxes and a numeric field,
 * and reports the stylus position live. Init copies the stored values into the controls and
 * switches on a 300 ms timer; each tick reads StylusOutStatus from the current user's
 * ControlPanel\Keybd key and shows the matching text. Changes are written back by AutoSave only
 * when a menu item moves to the index or orientation form, which then replaces this one on screen.
 * GetInstance keeps a single form alive until it closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TouchLockAction
{
	/// <summary>
	/// Settings screen for stylus and lock options, with a timer that polls the registry to show
	/// whether the stylus is in or out.
	/// </summary>
	public class StylusForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns the timer, so disposing the form through Dispose also disposes the timer.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemPrevious;
		private System.Windows.Forms.MenuItem menuItemNext;
		private System.Windows.Forms.CheckBox checkBoxStylusOutDisablesLockMode;
		private System.Windows.Forms.CheckBox checkBoxSuspendOnStylusIn;
		private System.Windows.Forms.CheckBox checkBoxUseStylus;
		private System.Windows.Forms.NumericUpDown numericUpDownStylusOutInToggleTime;
		private System.Windows.Forms.Label labelStylusOutInToggleTime;
		private System.Windows.Forms.Label labelCaption;
		private System.Windows.Forms.Label labelStylusPosition;
		private System.Windows.Forms.Timer timerStylusSensor;
		private System.Windows.Forms.Label labelUnknown;
		private System.Windows.Forms.Label labelIn;
		private System.Windows.Forms.Label labelOut;
	
		#region Instance Variables

		/// <summary>
		/// The single form returned by GetInstance; cleared when it closes.
		/// </summary>
		private static StylusForm instance = null;

		/// <summary>
		/// Opened writable once per process and shared by all instances; can be null if the key is
		/// missing, which the timer checks.
		/// </summary>
		private static RegistryKey stylusKey = Registry.CurrentUser.OpenSubKey("ControlPanel\\Keybd", true);

		/// <summary>
		/// Starts at -2, a value the read never returns (missing value gives -1), so the first tick
		/// always updates the label.
		/// </summary>
		private int prevStylusOut = -2; // Previous StylusOut value;
		#endregion

		/// <summary>
		/// Calling Init here means the timer starts as soon as the form is built, before it is
		/// shown.
		/// </summary>
		public StylusForm()
		{
			InitializeComponent();
			Init();
		}
		#region CustomActions


		private void Init()
		{			
			try
			{
				checkBoxUseStylus.Checked = Settings.UseStylus;
				checkBoxSuspendOnStylusIn.Checked = Settings.SuspendOnStylusIn;
				checkBoxStylusOutDisablesLockMode.Checked = Settings.StylusOutDisablesLockMode;
				// Set through Text rather than Value; a value outside 0 to 99999999 or the 500
				// step is left to the control.
				numericUpDownStylusOutInToggleTime.Text = Settings.Int2String(Settings.StylusOutInToggleTime);
				// Polling starts only after Init; an exception above leaves the timer off.
				timerStylusSensor.Enabled = true;
			}
			catch (Exception ex)
			{
				Actions.Error("Error in Init Form: " + ex.Message);
			}
		}

		/// <summary>
		/// Init runs again on every show so the controls match the stored values again; re-enabling
		/// an already running timer has no further effect.
		/// </summary>
		public void InitAndShow()
		{
			Init();
			this.Show();
		}

		public static StylusForm GetInstance()
		{
			// Singleton pattern, use this instead of invoking the constructor :)
			if (instance == null)
			{
				instance = new StylusForm();
				instance.Closed += new EventHandler(OnFormInstanceClosed);       
			}
			return instance;
		}

		private static void OnFormInstanceClosed(object sender, EventArgs args)
		{
			instance = null;
		}

		#endregion


		private void checkBox3_CheckStateChanged(object sender, System.EventArgs e)
		{
		
		}

		#region AutoSave
		/// <summary>
		/// Writes every option each time, not just the changed one.
		/// </summary>
		private void AutoSave()
		{
			Log.Debug("AutoSave()");
			try
			{
				Settings.UseStylus = checkBoxUseStylus.Checked;
				Settings.SuspendOnStylusIn = checkBoxSuspendOnStylusIn.Checked;
				Settings.StylusOutDisablesLockMode = checkBoxStylusOutDisablesLockMode.Checked;
				Settings.StylusOutInToggleTime = Settings.NumericUpDown2Int(numericUpDownStylusOutInToggleTime);
				// Called once, after all four fields are set.
				Settings.AutoSave();
			}
			catch (Exception ex)
			{
				// A failure here is reported, and the menu handler still moves on to the next
				// form.
				Actions.Error("Error in AutoSave: " + ex.Message);
			}
		}
		#endregion

		#region Button Actions
		private void menuItemPrevious_Click(System.Object sender, System.EventArgs e)
		{
			AutoSave();
			IndexForm indexForm = IndexForm.GetInstance();
			indexForm.Owner = this.Owner;
			indexForm.InitAndShow();
			// Hide keeps the instance, and a Windows Forms timer keeps ticking while its form is
			// hidden, so polling goes on in the background.
			this.Hide();
		}

		private void menuItemNext_Click(System.Object sender, System.EventArgs e)
		{
			AutoSave();
			OrientationForm orientationForm = OrientationForm.GetInstance();
			orientationForm.Owner = this.Owner;
			orientationForm.InitAndShow();
			this.Hide();
		}

		private void timerStylusSensor_Tick(object sender, System.EventArgs e)
		{
			// Without the key no registry read happens and the label keeps its resource text.
			if (stylusKey == null) return;
			// A missing value reads as -1 and shows as unknown; a value that is not an int makes
			// the cast throw inside the tick.
			int stylusOut = (int) stylusKey.GetValue("StylusOutStatus",-1);
			// Updates the label only on change, so a steady position costs one registry read per
			// 300 ms tick.
			if (stylusOut == prevStylusOut) return;
			prevStylusOut = stylusOut;
			// 0 means the stylus is in and 1 means out; any other value, including the -1 default,
			// shows the unknown text.
			if (stylusOut == 0) labelStylusPosition.Text = labelIn.Text;
			else if (stylusOut == 1) labelStylusPosition.Text = labelOut.Text;
			else labelStylusPosition.Text = labelUnknown.Text;
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Sets the toggle time field to steps of 500 from 0 to 99999999 with 1000 as its starting
		/// value, which Init then overwrites with the stored time; the timer is created in
		/// components with a 300 ms interval but stays off until Init.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StylusForm));
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemPrevious = new System.Windows.Forms.MenuItem();
			this.menuItemNext = new System.Windows.Forms.MenuItem();
			this.checkBoxStylusOutDisablesLockMode = new System.Windows.Forms.CheckBox();
			this.checkBoxSuspendOnStylusIn = new System.Windows.Forms.CheckBox();
			this.checkBoxUseStylus = new System.Windows.Forms.CheckBox();
			this.numericUpDownStylusOutInToggleTime = new System.Windows.Forms.NumericUpDown();
			this.labelStylusOutInToggleTime = new System.Windows.Forms.Label();
			this.labelCaption = new System.Windows.Forms.Label();
			this.labelStylusPosition = new System.Windows.Forms.Label();
			this.timerStylusSensor = new System.Windows.Forms.Timer(this.components);
			this.labelUnknown = new System.Windows.Forms.Label();
			this.labelIn = new System.Windows.Forms.Label();
			this.labelOut = new System.Windows.Forms.Label();
			this.SuspendLayout();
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
			// checkBoxStylusOutDisablesLockMode
			// 
			resources.ApplyResources(this.checkBoxStylusOutDisablesLockMode, "checkBoxStylusOutDisablesLockMode");
			this.checkBoxStylusOutDisablesLockMode.BackColor = System.Drawing.Color.Black;
			this.checkBoxStylusOutDisablesLockMode.ForeColor = System.Drawing.Color.White;
			this.checkBoxStylusOutDisablesLockMode.Name = "checkBoxStylusOutDisablesLockMode";
			// 
			// checkBoxSuspendOnStylusIn
			// 
			resources.ApplyResources(this.checkBoxSuspendOnStylusIn, "checkBoxSuspendOnStylusIn");
			this.checkBoxSuspendOnStylusIn.BackColor = System.Drawing.Color.Black;
			this.checkBoxSuspendOnStylusIn.ForeColor = System.Drawing.Color.White;
			this.checkBoxSuspendOnStylusIn.Name = "checkBoxSuspendOnStylusIn";
			// 
			// checkBoxUseStylus
			// 
			resources.ApplyResources(this.checkBoxUseStylus, "checkBoxUseStylus");
			this.checkBoxUseStylus.BackColor = System.Drawing.Color.Black;
			this.checkBoxUseStylus.ForeColor = System.Drawing.Color.White;
			this.checkBoxUseStylus.Name = "checkBoxUseStylus";
			// 
			// numericUpDownStylusOutInToggleTime
			// 
			resources.ApplyResources(this.numericUpDownStylusOutInToggleTime, "numericUpDownStylusOutInToggleTime");
			this.numericUpDownStylusOutInToggleTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.numericUpDownStylusOutInToggleTime.ForeColor = System.Drawing.Color.White;
			this.numericUpDownStylusOutInToggleTime.Increment = new System.Decimal(new int[] {
																								 500,
																								 0,
																								 0,
																								 0});
			this.numericUpDownStylusOutInToggleTime.Maximum = new System.Decimal(new int[] {
																							   99999999,
																							   0,
																							   0,
																							   0});
			this.numericUpDownStylusOutInToggleTime.Name = "numericUpDownStylusOutInToggleTime";
			this.numericUpDownStylusOutInToggleTime.Value = new System.Decimal(new int[] {
																							 1000,
																							 0,
																							 0,
																							 0});
			// 
			// labelStylusOutInToggleTime
			// 
			resources.ApplyResources(this.labelStylusOutInToggleTime, "labelStylusOutInToggleTime");
			this.labelStylusOutInToggleTime.BackColor = System.Drawing.Color.Black;
			this.labelStylusOutInToggleTime.ForeColor = System.Drawing.Color.White;
			this.labelStylusOutInToggleTime.Name = "labelStylusOutInToggleTime";
			// 
			// labelCaption
			// 
			resources.ApplyResources(this.labelCaption, "labelCaption");
			this.labelCaption.BackColor = System.Drawing.Color.Black;
			this.labelCaption.ForeColor = System.Drawing.Color.White;
			this.labelCaption.Name = "labelCaption";
			// 
			// labelStylusPosition
			// 
			resources.ApplyResources(this.labelStylusPosition, "labelStylusPosition");
			this.labelStylusPosition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.labelStylusPosition.ForeColor = System.Drawing.Color.White;
			this.labelStylusPosition.Name = "labelStylusPosition";
			// 
			// timerStylusSensor
			// 
			this.timerStylusSensor.Interval = 300;
			this.timerStylusSensor.Tick += new System.EventHandler(this.timerStylusSensor_Tick);
			// 
			// labelUnknown
			// 
			resources.ApplyResources(this.labelUnknown, "labelUnknown");
			this.labelUnknown.ForeColor = System.Drawing.Color.White;
			this.labelUnknown.Name = "labelUnknown";
			// 
			// labelIn
			// 
			resources.ApplyResources(this.labelIn, "labelIn");
			this.labelIn.ForeColor = System.Drawing.Color.White;
			this.labelIn.Name = "labelIn";
			// 
			// labelOut
			// 
			resources.ApplyResources(this.labelOut, "labelOut");
			this.labelOut.ForeColor = System.Drawing.Color.White;
			this.labelOut.Name = "labelOut";
			// 
			// StylusForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.Black;
			this.ControlBox = false;
			this.Controls.Add(this.labelOut);
			this.Controls.Add(this.labelIn);
			this.Controls.Add(this.labelUnknown);
			this.Controls.Add(this.labelStylusPosition);
			this.Controls.Add(this.labelCaption);
			this.Controls.Add(this.numericUpDownStylusOutInToggleTime);
			this.Controls.Add(this.labelStylusOutInToggleTime);
			this.Controls.Add(this.checkBoxStylusOutDisablesLockMode);
			this.Controls.Add(this.checkBoxSuspendOnStylusIn);
			this.Controls.Add(this.checkBoxUseStylus);
			this.Menu = this.mainMenu1;
			this.Name = "StylusForm";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
