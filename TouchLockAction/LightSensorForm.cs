/*
 * Provides the light-sensor unlock settings page: it loads the saved values into its controls,
 * writes them back to Settings when the user moves to the previous or next page, and shows the
 * live sensor reading. GetInstance hands out a single form per process, and closing the form lets
 * the next call build a fresh one. Switching pages hides this form instead of closing it.
 * InitAndShow then reloads the controls and restarts polling. While the timer runs, the latest
 * reading is fetched from the registry and shown.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TouchLockAction
{
	public class LightSensorForm : Form
	{
		private IContainer components;
		private MainMenu mainMenu1;
		private MenuItem menuItemPrevious;
		private MenuItem menuItemNext;
		private CheckBox checkBoxUnlockOnLightSensor;
		private NumericUpDown numericUpDownUnlockOnLightMinimumValue;
		private NumericUpDown numericUpDownUnlockOnLightSensorTime;
		private Label labelUnlockOnLightMinimumValue;
		private Label labelUnlockOnLightSensorTime;
		private Label labelCaption;
		private CheckBox checkBoxUseLightSensor;
		private Label labelLightSensorValue;
		/// <summary>
		/// Created into components, so disposing the form also disposes the timer. It stays off
		/// until Init enables it.
		/// </summary>
		private Timer timerLightSensor;

		private static LightSensorForm instance = null;
		/// <summary>
		/// Opened writable once for the whole process; null when the key is missing, which disables
		/// the live reading.
		/// </summary>
		private static RegistryKey statusKey = Registry.CurrentUser.OpenSubKey("Software\\VelvoTec\\Status", true);
		/// <summary>
		/// Kept per form, so a form recreated after closing shows the reading again.
		/// </summary>
		private int prevValue = -1;

		// Static method to create the light sensor form.
		public static LightSensorForm GetInstance()
		{
			// One form per process; the Closed handler clears the field so the next call builds a
			// new one.
			if (instance == null)
			{
				instance = new LightSensorForm();
				instance.Closed += new EventHandler(OnFormInstanceClosed);
			}

			return instance;
		}
		
		private static void OnFormInstanceClosed(object sender, EventArgs args)
		{
			instance = null;
		}

		// Constructor
		public LightSensorForm()
		{
			InitializeComponent();

			Init();

			// Subscribed after the first Init, so the initial load in the constructor cannot reset
			// the delay. Later Init calls made through InitAndShow do reach this handler.
			checkBoxUseLightSensor.CheckStateChanged += checkBoxUseLightSensor_CheckStateChanged;
		}

		private void Init()
		{
			try
			{
				// The "use" box is derived from a positive delay rather than stored on its own. Setting
				// it can run the change handler, so the saved delay is put back afterwards.
				int time = Settings.UnlockOnLightSensorTime;
				checkBoxUseLightSensor.Checked = (time > 0);
				Settings.UnlockOnLightSensorTime = time;
				checkBoxUnlockOnLightSensor.Checked = Settings.UnlockOnLightSensor;
				numericUpDownUnlockOnLightSensorTime.Text = Settings.Int2String(Settings.UnlockOnLightSensorTime);
				numericUpDownUnlockOnLightMinimumValue.Text = Settings.Int2String(Settings.UnlockOnLightMinimumValue);
				// The timer is enabled here rather than in the constructor, so reopening through
				// InitAndShow restarts polling.
				timerLightSensor.Enabled = true;
			}
			catch (Exception e)
			{
				Actions.Error("Error in Init Form: " + e.Message);
			}
		}

		public void InitAndShow()
		{
			Init();
			
			Show();
		}

		private void AutoSave()
		{
			Log.Debug("AutoSave()");
			try
			{
				Settings.UnlockOnLightSensor = checkBoxUnlockOnLightSensor.Checked;
				Settings.UnlockOnLightSensorTime = Settings.NumericUpDown2Int(numericUpDownUnlockOnLightSensorTime);
				Settings.UnlockOnLightMinimumValue = Settings.NumericUpDown2Int(numericUpDownUnlockOnLightMinimumValue);
				// Values are copied in order, so an exception while converting or saving skips the
				// remaining steps. The message is passed to Actions.Error instead of propagating.
				Settings.AutoSave();
			}
			catch (Exception e)
			{
				Actions.Error("Error in AutoSave: " + e.Message);
			}
		}

		private void menuItemPrevious_Click(object sender, EventArgs e)
		{
			// Saves before switching pages so edits survive when this form is only hidden.
			AutoSave();
			// The target page takes this form's Owner before it is shown, and only then is this
			// form hidden.
			IndexForm.GetInstance().Owner = Owner;
			IndexForm.GetInstance().InitAndShow();
			Hide();
		}

		private void menuItemNext_Click(object sender, EventArgs e)
		{
			AutoSave();
			StylusForm.GetInstance().Owner = Owner;
			StylusForm.GetInstance().InitAndShow();
			Hide();
		}

		private void checkBoxUseLightSensor_CheckStateChanged(object sender, EventArgs e)
		{
			// Checking the box sets a 1500 ms delay and unchecking sets 0, overwriting any value
			// typed into the delay field.
			if (checkBoxUseLightSensor.Checked)
			{
				Settings.UnlockOnLightSensorTime = 1500;
			}
			else
			{
				Settings.UnlockOnLightSensorTime = 0;
			}
			numericUpDownUnlockOnLightSensorTime.Text = Settings.Int2String(Settings.UnlockOnLightSensorTime);
		}

		private void timerLightSensor_Tick(object sender, EventArgs e)
		{
			int val;
			if (statusKey == null)
			{
				return;
			}
			
			// Missing value reads as -1; the label changes only when the reading differs from the
			// last one shown.
			val = (int) statusKey.GetValue("LightSensor", -1);
			if (val == prevValue)
			{
				return;
			}

			prevValue = val;
			labelLightSensorValue.Text = val.ToString();
		}

		protected override void Dispose(bool disposing)
		{
			// The timer is the only component placed in components here.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The minimum-light field accepts 1 to 255. The delay field steps by 500 up to 99999999.
		/// Their designer values are replaced by Init from Settings. The timer interval is 500 ms,
		/// so the reading label refreshes at most twice a second.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LightSensorForm));
			this.components = new Container();
			this.mainMenu1 = new MainMenu();
			this.menuItemPrevious = new MenuItem();
			this.menuItemNext = new MenuItem();
			this.checkBoxUnlockOnLightSensor = new CheckBox();
			this.numericUpDownUnlockOnLightMinimumValue = new NumericUpDown();
			this.numericUpDownUnlockOnLightSensorTime = new NumericUpDown();
			this.labelUnlockOnLightMinimumValue = new Label();
			this.labelUnlockOnLightSensorTime = new Label();
			this.labelCaption = new Label();
			this.checkBoxUseLightSensor = new CheckBox();
			this.labelLightSensorValue = new Label();
			this.timerLightSensor = new Timer(this.components);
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
			this.menuItemPrevious.Click += new EventHandler(this.menuItemPrevious_Click);
			// 
			// menuItemNext
			// 
			resources.ApplyResources(this.menuItemNext, "menuItemNext");
			this.menuItemNext.Click += new EventHandler(this.menuItemNext_Click);
			// 
			// checkBoxUnlockOnLightSensor
			// 
			resources.ApplyResources(this.checkBoxUnlockOnLightSensor, "checkBoxUnlockOnLightSensor");
			this.checkBoxUnlockOnLightSensor.BackColor = Color.Black;
			this.checkBoxUnlockOnLightSensor.ForeColor = Color.White;
			this.checkBoxUnlockOnLightSensor.Name = "checkBoxUnlockOnLightSensor";
			// 
			// numericUpDownUnlockOnLightMinimumValue
			// 
			resources.ApplyResources(this.numericUpDownUnlockOnLightMinimumValue, "numericUpDownUnlockOnLightMinimumValue");
			this.numericUpDownUnlockOnLightMinimumValue.BackColor = Color.FromArgb(64, 64, 64);
			this.numericUpDownUnlockOnLightMinimumValue.ForeColor = Color.White;
			this.numericUpDownUnlockOnLightMinimumValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.numericUpDownUnlockOnLightMinimumValue.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDownUnlockOnLightMinimumValue.Name = "numericUpDownUnlockOnLightMinimumValue";
			this.numericUpDownUnlockOnLightMinimumValue.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// numericUpDownUnlockOnLightSensorTime
			// 
			resources.ApplyResources(this.numericUpDownUnlockOnLightSensorTime, "numericUpDownUnlockOnLightSensorTime");
			this.numericUpDownUnlockOnLightSensorTime.BackColor = Color.FromArgb(64, 64, 64);
			this.numericUpDownUnlockOnLightSensorTime.ForeColor = Color.White;
			this.numericUpDownUnlockOnLightSensorTime.Increment = new decimal(new int[] { 500, 0, 0, 0 });
			this.numericUpDownUnlockOnLightSensorTime.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
			this.numericUpDownUnlockOnLightSensorTime.Name = "numericUpDownUnlockOnLightSensorTime";
			this.numericUpDownUnlockOnLightSensorTime.Value = new decimal(new int[] { 5000, 0, 0, 0 });
			// 
			// labelUnlockOnLightMinimumValue
			// 
			resources.ApplyResources(this.labelUnlockOnLightMinimumValue, "labelUnlockOnLightMinimumValue");
			this.labelUnlockOnLightMinimumValue.BackColor = Color.Black;
			this.labelUnlockOnLightMinimumValue.ForeColor = Color.White;
			this.labelUnlockOnLightMinimumValue.Name = "labelUnlockOnLightMinimumValue";
			// 
			// labelUnlockOnLightSensorTime
			// 
			resources.ApplyResources(this.labelUnlockOnLightSensorTime, "labelUnlockOnLightSensorTime");
			this.labelUnlockOnLightSensorTime.BackColor = Color.Black;
			this.labelUnlockOnLightSensorTime.ForeColor = Color.White;
			this.labelUnlockOnLightSensorTime.Name = "labelUnlockOnLightSensorTime";
			// 
			// labelCaption
			// 
			resources.ApplyResources(this.labelCaption, "labelCaption");
			this.labelCaption.BackColor = Color.Black;
			this.labelCaption.ForeColor = Color.White;
			this.labelCaption.Name = "labelCaption";
			// 
			// checkBoxUseLightSensor
			// 
			resources.ApplyResources(this.checkBoxUseLightSensor, "checkBoxUseLightSensor");
			this.checkBoxUseLightSensor.BackColor = Color.Black;
			this.checkBoxUseLightSensor.ForeColor = Color.White;
			this.checkBoxUseLightSensor.Name = "checkBoxUseLightSensor";
			// 
			// labelLightSensorValue
			// 
			resources.ApplyResources(this.labelLightSensorValue, "labelLightSensorValue");
			this.labelLightSensorValue.BackColor = Color.FromArgb(64, 64, 64);
			this.labelLightSensorValue.ForeColor = Color.White;
			this.labelLightSensorValue.Name = "labelLightSensorValue";
			// 
			// timerLightSensor
			// 
			this.timerLightSensor.Interval = 500;
			this.timerLightSensor.Tick += new EventHandler(this.timerLightSensor_Tick);
			// 
			// LightSensorForm
			// 
			this.AutoScaleDimensions = new SizeF(192F, 192F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = Color.Black;
			this.ControlBox = false;
			this.Controls.Add(this.labelLightSensorValue);
			this.Controls.Add(this.checkBoxUseLightSensor);
			this.Controls.Add(this.labelCaption);
			this.Controls.Add(this.numericUpDownUnlockOnLightMinimumValue);
			this.Controls.Add(this.numericUpDownUnlockOnLightSensorTime);
			this.Controls.Add(this.labelUnlockOnLightMinimumValue);
			this.Controls.Add(this.labelUnlockOnLightSensorTime);
			this.Controls.Add(this.checkBoxUnlockOnLightSensor);
			this.ForeColor = Color.White;
			this.Menu = this.mainMenu1;
			this.Name = "LightSensorForm";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
