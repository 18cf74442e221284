/*
 * Settings page that loads the capacitive-sensor options from Settings into its check boxes, two
 * number boxes and eight command text boxes, then copies them back and saves them when the user
 * leaves by the Previous or Next menu item. GetInstance keeps one shared form, and Previous and
 * Next hide it rather than close it. InitAndShow runs Init again before each showing, so the
 * controls are reloaded from Settings every time. Once Init succeeds, a timer polls a NavSensor
 * registry value and shows it as text through the static texts table, which Init fills from the
 * localized label texts. The navigation-sensor check box and the toggle-time box share one
 * setting: zero means off.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using SmartControl;

namespace TouchLockAction
{    
	/// <summary>
	/// Capacitive settings form.
	/// </summary>
	public class CapacitiveForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The nav-sensor timer is created with this container, so disposing the container in
		/// Dispose also disposes the timer.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu   mainMenu1;
		private System.Windows.Forms.Label      labelCapacitiveToggleTime;
		private System.Windows.Forms.NumericUpDown  numericUpDownCapacitiveToggleTime;
		private System.Windows.Forms.NumericUpDown  numericUpDownCapacitiveTouchesSequence;
		private System.Windows.Forms.TextBox    textBoxLeftLeft;
		private System.Windows.Forms.TextBox    textBoxLeftRight;
		private System.Windows.Forms.TextBox    textBoxLeftDown;
		private System.Windows.Forms.TextBox    textBoxLeftUp;
		private System.Windows.Forms.TextBox    textBoxRightUp;
		private System.Windows.Forms.TextBox    textBoxRightDown;
		private System.Windows.Forms.TextBox    textBoxRightRight;
		private System.Windows.Forms.TextBox    textBoxRightLeft;
		private System.Windows.Forms.Label      labelLeftUp;
		private System.Windows.Forms.Label      labelLeftLeft;
		private System.Windows.Forms.Label      labelLeftRight;
		private System.Windows.Forms.Label      labelLeftDown;
		private System.Windows.Forms.Label      labelRightUp;
		private System.Windows.Forms.Label      labelRightRight;
		private System.Windows.Forms.Label      labelRightLeft;
		private System.Windows.Forms.Label      labelRightDown;
		private System.Windows.Forms.CheckBox   checkBoxUseNavSensor;
		private System.Windows.Forms.MenuItem   menuItemPrevious;
		private System.Windows.Forms.MenuItem   menuItemNext;
		private System.Windows.Forms.Label      labelCaption;
		private System.Windows.Forms.CheckBox   checkBoxCapacitiveCommandsWhenUnlocked;
		private System.Windows.Forms.CheckBox   checkBoxTF3DWorkaround;
		private SmartControl.SmartButton        button1;
		private System.Windows.Forms.Label      labelNavSensorValue;
		private System.Windows.Forms.Timer      timerNavSensor;
		private System.Windows.Forms.Label      labelUnknownText;
		private System.Windows.Forms.Label      labelLeftRightText;
		private System.Windows.Forms.Label      labelLeftLeftText;
		private System.Windows.Forms.Label      labelLeftDownText;
		private System.Windows.Forms.Label      labelLeftUpText;
		private System.Windows.Forms.Label      labelRightUpText;
		private System.Windows.Forms.Label      labelRightDownText;
		private System.Windows.Forms.Label      labelRightLeftText;
		private System.Windows.Forms.Label      labelRightRightText;
		private System.Windows.Forms.Label      labelLeftTouchText;
		private System.Windows.Forms.Label      labelMiddleTouchText;
		private System.Windows.Forms.Label      labelRightTouchText;
		private System.Windows.Forms.CheckBox   checkBoxUseZoombar;
		/// <summary>
		/// Holds the single shared form between GetInstance calls. The Closed handler sets it back
		/// to null.
		/// </summary>
		private static CapacitiveForm           instance = null;
		/// <summary>
		/// The index matches the NavSensor registry value. Init replaces these defaults with the
		/// label texts from resources, and the array is static, so every instance shares it.
		/// </summary>
		private static string[] texts = { "Unknown",
											"Left Down",    "Left Up",      "Left Left",    "Left Right",   "Left Touch",  
											"Right Down",   "Right Up",     "Right Left",   "Right Right",  "Right Touch", 
											"Middle Touch"};
		/// <summary>
		/// This is opened once, with write access, for the whole type. It is null when the key does
		/// not exist, and then the timer shows nothing.
		/// </summary>
		private static RegistryKey statusKey = 
			Registry.CurrentUser.OpenSubKey(@"Software\VelvoTec\Status", true);
		/// <summary>
		/// Starts at -1 so the first tick repaints the label for any value the sensor can report
		/// from 0 up.
		/// </summary>
		private int prevValue = -1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the managed components are released, and only on an explicit dispose. A
			// finalizer-driven call passes false and leaves them alone.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Each decimal is built from four ints, with the value in the first one. For example,
		/// {500,0,0,0} is 500. The toggle-time box steps by 500, defaults to 3000 and tops out at
		/// 99999999, and keeps the default minimum of 0. The touch-sequence box runs from 1 to
		/// 44444444 and defaults to 444. ApplyResources supplies the remaining properties from the
		/// localized resources, and that is where the *Text labels get the strings that Init copies
		/// into texts.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager(typeof(CapacitiveForm));
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemPrevious = new System.Windows.Forms.MenuItem();
			this.menuItemNext = new System.Windows.Forms.MenuItem();
			this.labelCapacitiveToggleTime = new System.Windows.Forms.Label();
			this.numericUpDownCapacitiveToggleTime = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownCapacitiveTouchesSequence = new System.Windows.Forms.NumericUpDown();
			this.textBoxLeftLeft = new System.Windows.Forms.TextBox();
			this.textBoxLeftRight = new System.Windows.Forms.TextBox();
			this.textBoxLeftDown = new System.Windows.Forms.TextBox();
			this.textBoxLeftUp = new System.Windows.Forms.TextBox();
			this.textBoxRightUp = new System.Windows.Forms.TextBox();
			this.textBoxRightDown = new System.Windows.Forms.TextBox();
			this.textBoxRightRight = new System.Windows.Forms.TextBox();
			this.textBoxRightLeft = new System.Windows.Forms.TextBox();
			this.labelLeftUp = new System.Windows.Forms.Label();
			this.labelLeftLeft = new System.Windows.Forms.Label();
			this.labelLeftRight = new System.Windows.Forms.Label();
			this.labelLeftDown = new System.Windows.Forms.Label();
			this.labelRightUp = new System.Windows.Forms.Label();
			this.labelRightRight = new System.Windows.Forms.Label();
			this.labelRightLeft = new System.Windows.Forms.Label();
			this.labelRightDown = new System.Windows.Forms.Label();
			this.checkBoxUseNavSensor = new System.Windows.Forms.CheckBox();
			this.labelCaption = new System.Windows.Forms.Label();
			this.checkBoxCapacitiveCommandsWhenUnlocked = new System.Windows.Forms.CheckBox();
			this.checkBoxTF3DWorkaround = new System.Windows.Forms.CheckBox();
			this.button1 = new SmartControl.SmartButton();
			this.labelNavSensorValue = new System.Windows.Forms.Label();
			this.timerNavSensor = new System.Windows.Forms.Timer(this.components);
			this.labelUnknownText = new System.Windows.Forms.Label();
			this.labelLeftRightText = new System.Windows.Forms.Label();
			this.labelLeftLeftText = new System.Windows.Forms.Label();
			this.labelLeftDownText = new System.Windows.Forms.Label();
			this.labelLeftUpText = new System.Windows.Forms.Label();
			this.labelRightUpText = new System.Windows.Forms.Label();
			this.labelRightDownText = new System.Windows.Forms.Label();
			this.labelRightLeftText = new System.Windows.Forms.Label();
			this.labelRightRightText = new System.Windows.Forms.Label();
			this.labelLeftTouchText = new System.Windows.Forms.Label();
			this.labelMiddleTouchText = new System.Windows.Forms.Label();
			this.labelRightTouchText = new System.Windows.Forms.Label();
			this.checkBoxUseZoombar = new System.Windows.Forms.CheckBox();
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
			// labelCapacitiveToggleTime
			// 
			this.labelCapacitiveToggleTime.BackColor = System.Drawing.Color.Black;
			this.labelCapacitiveToggleTime.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelCapacitiveToggleTime, "labelCapacitiveToggleTime");
			this.labelCapacitiveToggleTime.Name = "labelCapacitiveToggleTime";
			// 
			// numericUpDownCapacitiveToggleTime
			// 
			this.numericUpDownCapacitiveToggleTime.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.numericUpDownCapacitiveToggleTime.ForeColor = System.Drawing.Color.White;
			this.numericUpDownCapacitiveToggleTime.Increment = new System.Decimal(new int[] {
																								500,
																								0,
																								0,
																								0});
			resources.ApplyResources(this.numericUpDownCapacitiveToggleTime, "numericUpDownCapacitiveToggleTime");
			this.numericUpDownCapacitiveToggleTime.Maximum = new System.Decimal(new int[] {
																							  99999999,
																							  0,
																							  0,
																							  0});
			this.numericUpDownCapacitiveToggleTime.Name = "numericUpDownCapacitiveToggleTime";
			this.numericUpDownCapacitiveToggleTime.Value = new System.Decimal(new int[] {
																							3000,
																							0,
																							0,
																							0});
			// 
			// numericUpDownCapacitiveTouchesSequence
			// 
			this.numericUpDownCapacitiveTouchesSequence.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.numericUpDownCapacitiveTouchesSequence.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.numericUpDownCapacitiveTouchesSequence, "numericUpDownCapacitiveTouchesSequence");
			this.numericUpDownCapacitiveTouchesSequence.Maximum = new System.Decimal(new int[] {
																								   44444444,
																								   0,
																								   0,
																								   0});
			this.numericUpDownCapacitiveTouchesSequence.Minimum = new System.Decimal(new int[] {
																								   1,
																								   0,
																								   0,
																								   0});
			this.numericUpDownCapacitiveTouchesSequence.Name = "numericUpDownCapacitiveTouchesSequence";
			this.numericUpDownCapacitiveTouchesSequence.Value = new System.Decimal(new int[] {
																								 444,
																								 0,
																								 0,
																								 0});
			// 
			// textBoxLeftLeft
			// 
			this.textBoxLeftLeft.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.textBoxLeftLeft.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.textBoxLeftLeft, "textBoxLeftLeft");
			this.textBoxLeftLeft.Name = "textBoxLeftLeft";
			// 
			// textBoxLeftRight
			// 
			this.textBoxLeftRight.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.textBoxLeftRight.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.textBoxLeftRight, "textBoxLeftRight");
			this.textBoxLeftRight.Name = "textBoxLeftRight";
			// 
			// textBoxLeftDown
			// 
			this.textBoxLeftDown.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.textBoxLeftDown.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.textBoxLeftDown, "textBoxLeftDown");
			this.textBoxLeftDown.Name = "textBoxLeftDown";
			// 
			// textBoxLeftUp
			// 
			this.textBoxLeftUp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.textBoxLeftUp.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.textBoxLeftUp, "textBoxLeftUp");
			this.textBoxLeftUp.Name = "textBoxLeftUp";
			// 
			// textBoxRightUp
			// 
			this.textBoxRightUp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.textBoxRightUp.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.textBoxRightUp, "textBoxRightUp");
			this.textBoxRightUp.Name = "textBoxRightUp";
			// 
			// textBoxRightDown
			// 
			this.textBoxRightDown.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.textBoxRightDown.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.textBoxRightDown, "textBoxRightDown");
			this.textBoxRightDown.Name = "textBoxRightDown";
			// 
			// textBoxRightRight
			// 
			this.textBoxRightRight.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.textBoxRightRight.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.textBoxRightRight, "textBoxRightRight");
			this.textBoxRightRight.Name = "textBoxRightRight";
			// 
			// textBoxRightLeft
			// 
			this.textBoxRightLeft.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.textBoxRightLeft.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.textBoxRightLeft, "textBoxRightLeft");
			this.textBoxRightLeft.Name = "textBoxRightLeft";
			// 
			// labelLeftUp
			// 
			this.labelLeftUp.BackColor = System.Drawing.Color.Black;
			this.labelLeftUp.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelLeftUp, "labelLeftUp");
			this.labelLeftUp.Name = "labelLeftUp";
			// 
			// labelLeftLeft
			// 
			this.labelLeftLeft.BackColor = System.Drawing.Color.Black;
			this.labelLeftLeft.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelLeftLeft, "labelLeftLeft");
			this.labelLeftLeft.Name = "labelLeftLeft";
			// 
			// labelLeftRight
			// 
			this.labelLeftRight.BackColor = System.Drawing.Color.Black;
			this.labelLeftRight.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelLeftRight, "labelLeftRight");
			this.labelLeftRight.Name = "labelLeftRight";
			// 
			// labelLeftDown
			// 
			this.labelLeftDown.BackColor = System.Drawing.Color.Black;
			this.labelLeftDown.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelLeftDown, "labelLeftDown");
			this.labelLeftDown.Name = "labelLeftDown";
			// 
			// labelRightUp
			// 
			this.labelRightUp.BackColor = System.Drawing.Color.Black;
			this.labelRightUp.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelRightUp, "labelRightUp");
			this.labelRightUp.Name = "labelRightUp";
			// 
			// labelRightRight
			// 
			this.labelRightRight.BackColor = System.Drawing.Color.Black;
			this.labelRightRight.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelRightRight, "labelRightRight");
			this.labelRightRight.Name = "labelRightRight";
			// 
			// labelRightLeft
			// 
			this.labelRightLeft.BackColor = System.Drawing.Color.Black;
			this.labelRightLeft.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelRightLeft, "labelRightLeft");
			this.labelRightLeft.Name = "labelRightLeft";
			// 
			// labelRightDown
			// 
			this.labelRightDown.BackColor = System.Drawing.Color.Black;
			this.labelRightDown.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelRightDown, "labelRightDown");
			this.labelRightDown.Name = "labelRightDown";
			// 
			// checkBoxUseNavSensor
			// 
			this.checkBoxUseNavSensor.BackColor = System.Drawing.Color.Black;
			this.checkBoxUseNavSensor.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.checkBoxUseNavSensor, "checkBoxUseNavSensor");
			this.checkBoxUseNavSensor.Name = "checkBoxUseNavSensor";
			// 
			// labelCaption
			// 
			this.labelCaption.BackColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.labelCaption, "labelCaption");
			this.labelCaption.ForeColor = System.Drawing.Color.White;
			this.labelCaption.Name = "labelCaption";
			// 
			// checkBoxCapacitiveCommandsWhenUnlocked
			// 
			this.checkBoxCapacitiveCommandsWhenUnlocked.BackColor = System.Drawing.Color.Black;
			this.checkBoxCapacitiveCommandsWhenUnlocked.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.checkBoxCapacitiveCommandsWhenUnlocked, "checkBoxCapacitiveCommandsWhenUnlocked");
			this.checkBoxCapacitiveCommandsWhenUnlocked.Name = "checkBoxCapacitiveCommandsWhenUnlocked";
			// 
			// checkBoxTF3DWorkaround
			// 
			this.checkBoxTF3DWorkaround.BackColor = System.Drawing.Color.Black;
			this.checkBoxTF3DWorkaround.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.checkBoxTF3DWorkaround, "checkBoxTF3DWorkaround");
			this.checkBoxTF3DWorkaround.Name = "checkBoxTF3DWorkaround";
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.button1.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			// 
			// labelNavSensorValue
			// 
			this.labelNavSensorValue.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.labelNavSensorValue.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelNavSensorValue, "labelNavSensorValue");
			this.labelNavSensorValue.Name = "labelNavSensorValue";
			// 
			// timerNavSensor
			// 
			this.timerNavSensor.Tick += new System.EventHandler(this.timerNavSensor_Tick);
			// 
			// labelUnknownText
			// 
			this.labelUnknownText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelUnknownText, "labelUnknownText");
			this.labelUnknownText.Name = "labelUnknownText";
			// 
			// labelLeftRightText
			// 
			this.labelLeftRightText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelLeftRightText, "labelLeftRightText");
			this.labelLeftRightText.Name = "labelLeftRightText";
			// 
			// labelLeftLeftText
			// 
			this.labelLeftLeftText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelLeftLeftText, "labelLeftLeftText");
			this.labelLeftLeftText.Name = "labelLeftLeftText";
			// 
			// labelLeftDownText
			// 
			this.labelLeftDownText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelLeftDownText, "labelLeftDownText");
			this.labelLeftDownText.Name = "labelLeftDownText";
			// 
			// labelLeftUpText
			// 
			this.labelLeftUpText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelLeftUpText, "labelLeftUpText");
			this.labelLeftUpText.Name = "labelLeftUpText";
			// 
			// labelRightUpText
			// 
			this.labelRightUpText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelRightUpText, "labelRightUpText");
			this.labelRightUpText.Name = "labelRightUpText";
			// 
			// labelRightDownText
			// 
			this.labelRightDownText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelRightDownText, "labelRightDownText");
			this.labelRightDownText.Name = "labelRightDownText";
			// 
			// labelRightLeftText
			// 
			this.labelRightLeftText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelRightLeftText, "labelRightLeftText");
			this.labelRightLeftText.Name = "labelRightLeftText";
			// 
			// labelRightRightText
			// 
			this.labelRightRightText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelRightRightText, "labelRightRightText");
			this.labelRightRightText.Name = "labelRightRightText";
			// 
			// labelLeftTouchText
			// 
			this.labelLeftTouchText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelLeftTouchText, "labelLeftTouchText");
			this.labelLeftTouchText.Name = "labelLeftTouchText";
			// 
			// labelMiddleTouchText
			// 
			this.labelMiddleTouchText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelMiddleTouchText, "labelMiddleTouchText");
			this.labelMiddleTouchText.Name = "labelMiddleTouchText";
			// 
			// labelRightTouchText
			// 
			this.labelRightTouchText.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelRightTouchText, "labelRightTouchText");
			this.labelRightTouchText.Name = "labelRightTouchText";
			// 
			// checkBoxUseZoombar
			// 
			this.checkBoxUseZoombar.BackColor = System.Drawing.Color.Black;
			this.checkBoxUseZoombar.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.checkBoxUseZoombar, "checkBoxUseZoombar");
			this.checkBoxUseZoombar.Name = "checkBoxUseZoombar";
			// 
			// CapacitiveForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.Black;
			this.ControlBox = false;
			this.Controls.Add(this.checkBoxUseZoombar);
			this.Controls.Add(this.labelRightTouchText);
			this.Controls.Add(this.labelMiddleTouchText);
			this.Controls.Add(this.labelLeftTouchText);
			this.Controls.Add(this.labelRightRightText);
			this.Controls.Add(this.labelRightLeftText);
			this.Controls.Add(this.labelRightDownText);
			this.Controls.Add(this.labelRightUpText);
			this.Controls.Add(this.labelLeftUpText);
			this.Controls.Add(this.labelLeftDownText);
			this.Controls.Add(this.labelLeftLeftText);
			this.Controls.Add(this.labelLeftRightText);
			this.Controls.Add(this.labelUnknownText);
			this.Controls.Add(this.labelNavSensorValue);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.checkBoxTF3DWorkaround);
			this.Controls.Add(this.checkBoxCapacitiveCommandsWhenUnlocked);
			this.Controls.Add(this.labelCaption);
			this.Controls.Add(this.checkBoxUseNavSensor);
			this.Controls.Add(this.labelRightDown);
			this.Controls.Add(this.labelRightLeft);
			this.Controls.Add(this.labelRightRight);
			this.Controls.Add(this.labelRightUp);
			this.Controls.Add(this.labelLeftDown);
			this.Controls.Add(this.labelLeftRight);
			this.Controls.Add(this.labelLeftLeft);
			this.Controls.Add(this.labelLeftUp);
			this.Controls.Add(this.textBoxRightLeft);
			this.Controls.Add(this.textBoxRightRight);
			this.Controls.Add(this.textBoxRightDown);
			this.Controls.Add(this.textBoxRightUp);
			this.Controls.Add(this.textBoxLeftUp);
			this.Controls.Add(this.textBoxLeftDown);
			this.Controls.Add(this.textBoxLeftRight);
			this.Controls.Add(this.textBoxLeftLeft);
			this.Controls.Add(this.numericUpDownCapacitiveTouchesSequence);
			this.Controls.Add(this.numericUpDownCapacitiveToggleTime);
			this.Controls.Add(this.labelCapacitiveToggleTime);
			this.ForeColor = System.Drawing.Color.White;
			this.Menu = this.mainMenu1;
			this.Name = "CapacitiveForm";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		public CapacitiveForm()
		{
			InitializeComponent();
			// Init runs before the CheckStateChanged handler is attached. Setting the check box
			// here therefore cannot overwrite the stored toggle time with 3000 or 0. Later Init
			// calls from InitAndShow run with the handler attached and put the saved time back.
			Init();
			checkBoxUseNavSensor.CheckStateChanged +=
				new System.EventHandler(checkBoxUseNavSensor_CheckStateChanged);
		}

		private void Init() 
		{
			// The order here fixes the mapping from a raw sensor value to text. For example, 1 is
			// Left Down, 6 is Right Down and 11 is Middle Touch. Reordering these lines changes
			// what the timer displays.
			texts[0]    = this.labelUnknownText.Text;
			texts[1]    = this.labelLeftDownText.Text;
			texts[2]    = this.labelLeftUpText.Text;
			texts[3]    = this.labelLeftLeftText.Text;
			texts[4]    = this.labelLeftRightText.Text;
			texts[5]    = this.labelLeftTouchText.Text;
			texts[6]    = this.labelRightDownText.Text;
			texts[7]    = this.labelRightUpText.Text;
			texts[8]    = this.labelRightLeftText.Text;
			texts[9]    = this.labelRightRightText.Text;
			texts[10]   = this.labelRightTouchText.Text;
			texts[11]   = this.labelMiddleTouchText.Text;

			try 
			{ 
				// A toggle time of zero means the navigation sensor is off. Setting the box can run
				// the change handler, so the saved time is put back.
				int time = Settings.CapacitiveToggleTime;
				checkBoxUseNavSensor.Checked                    
							= (time > 0);
				Settings.CapacitiveToggleTime = time;
				checkBoxUseZoombar.Checked                      
							= Settings.UseZoombar;
				checkBoxCapacitiveCommandsWhenUnlocked.Checked
							= Settings.CapacitiveCommandsWhenUnlocked;
				checkBoxTF3DWorkaround.Checked
							= Settings.TF3DWorkAround;
				// This reads the setting again after it was put back above, so the box shows the
				// stored time rather than the 3000 or 0 written by the check box handler.
				numericUpDownCapacitiveToggleTime.Text          
							= Settings.Int2String(Settings.CapacitiveToggleTime);
				numericUpDownCapacitiveTouchesSequence.Text     
							= Settings.Int2String(Settings.CapacitiveTouchesSequence);
				textBoxLeftUp.Text          
							= Settings.CmdLeftUp;
				textBoxLeftDown.Text        
							= Settings.CmdLeftDown;
				textBoxLeftRight.Text       
							= Settings.CmdLeftRight;
				textBoxLeftLeft.Text        
							= Settings.CmdLeftLeft;
				textBoxRightUp.Text         
							= Settings.CmdRightUp;
				textBoxRightDown.Text       
							= Settings.CmdRightDown;
				textBoxRightRight.Text      
							= Settings.CmdRightRight;
				textBoxRightLeft.Text       
							= Settings.CmdRightLeft;
				// The timer is enabled only if every field above loaded without an exception. If
				// the first Init fails, the sensor label is never updated.
				this.timerNavSensor.Enabled 
							= true;
			}
			catch(Exception e) 
			{
				// On error the form still appears, with whatever fields were filled before the
				// failure.
				Actions.Error("Error in Init Form: " + e.Message);
			}
		}

		/// <summary>
		/// Initialise and Show the CapacitiveForm.
		/// </summary>
		public void InitAndShow() 
		{
			// Init runs before Show, so the form never appears with values left over from an
			// earlier showing.
			Init();
			this.Show();
		}

		/// <summary>
		/// Get an instance to the CapacitiveForm.
		/// </summary>
		/// <returns>an instance of the CapacitiveForm</returns>
		public static CapacitiveForm GetInstance()
		{
			// The form is created lazily. The Closed handler resets the field, so the next call
			// builds a new form.
			if (instance == null) 
			{
				instance = new CapacitiveForm();
				// The handler is static, so the subscription keeps no reference to a form through
				// an instance delegate.
				instance.Closed += new System.EventHandler(OnFormInstanceClosed);
			}
			return instance;
		}

		private static void OnFormInstanceClosed(object sender, System.EventArgs args)
		{
			instance = null;
		}

		/// <summary>
		/// Copies every control back into Settings and then persists them. If any assignment
		/// throws, the error is reported, the fields after it are not copied, and Settings.AutoSave
		/// is skipped. Settings can then hold a partly updated state that is not yet saved.
		/// </summary>
		private void AutoSave()
		{
			Log.Debug("AutoSave()");
			try 
			{
				Settings.UseZoombar          = checkBoxUseZoombar.Checked;
				Settings.CapacitiveCommandsWhenUnlocked 
											 = checkBoxCapacitiveCommandsWhenUnlocked.Checked;
				Settings.TF3DWorkAround      = checkBoxTF3DWorkaround.Checked;
				// The number box, not the check box, decides the saved toggle time. The check box
				// only acts through the value it writes into the box.
				Settings.CapacitiveToggleTime       
					= Settings.NumericUpDown2Int(numericUpDownCapacitiveToggleTime);
				Settings.CapacitiveTouchesSequence  
					= Settings.NumericUpDown2Int(numericUpDownCapacitiveTouchesSequence);
				Settings.CmdLeftUp           = textBoxLeftUp.Text;
				Settings.CmdLeftDown         = textBoxLeftDown.Text;
				Settings.CmdLeftRight        = textBoxLeftRight.Text;
				Settings.CmdLeftLeft         = textBoxLeftLeft.Text;
				Settings.CmdRightUp          = textBoxRightUp.Text;
				Settings.CmdRightDown        = textBoxRightDown.Text;
				Settings.CmdRightRight       = textBoxRightRight.Text;
				Settings.CmdRightLeft        = textBoxRightLeft.Text;
				// This runs last, so it persists only after all the properties above have been
				// assigned.
				Settings.AutoSave();
			} 
			catch(Exception ex) 
			{
				Actions.Error("Error in AutoSave: " + ex.Message);
				return;
			}
		}

		private void menuItemPrevious_Click(object sender, System.EventArgs e)
		{
			// Saves before switching pages, so values entered here are kept when this form is
			// hidden.
			AutoSave();
			// The next page is given this form's owner, so every page in the chain shares the same
			// owner.
			IndexForm.GetInstance().Owner = Owner;
			IndexForm.GetInstance().InitAndShow();
			// Hide rather than Close keeps the singleton alive. Closing would clear it and build a
			// fresh form next time.
			this.Hide();
		}

		private void menuItemNext_Click(object sender, System.EventArgs e)
		{
			// This follows the same save, show and hide order as Previous, but moves to
			// ProximityForm.
			AutoSave();
			ProximityForm.GetInstance().Owner = Owner;
			ProximityForm.GetInstance().InitAndShow();
			this.Hide();
		}	

		/// <summary>
		/// This writes Settings immediately instead of waiting for AutoSave. It is attached only
		/// after the constructor's first Init, so it reacts to later changes only.
		/// </summary>
		private void checkBoxUseNavSensor_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (checkBoxUseNavSensor.Checked)
			{
				// Checking restores 3000, the same as the designer default value.
				Settings.CapacitiveToggleTime	= 3000;
			}
			else
			{
				// Any custom time is lost when the box is unchecked. For example, a saved 4500
				// becomes 0 on uncheck and 3000 on the next check, not 4500.
				Settings.CapacitiveToggleTime	= 0;
			}
			// Mirrors the new value into the box, so AutoSave stores it instead of the old number.
			numericUpDownCapacitiveToggleTime.Text  
				= Settings.Int2String(Settings.CapacitiveToggleTime);
		}

		private void timerNavSensor_Tick(object sender, System.EventArgs e)
		{
			if (statusKey == null) 
			{
				return;
			}

			// A missing value reads as 0, which shows entry 0, the Unknown text.
			int value = (int)statusKey.GetValue("NavSensor", 0);

			// Repaints only when the registry value changes.
			if (value == prevValue) 
			{
				return;
			}
			// The raw value is remembered before clamping, so an out-of-range value repaints once,
			// not on every tick.
			prevValue = value;
			// Anything outside 0..11 shows as entry 0. For example, a raw 15 displays "0: "
			// followed by the Unknown text.
			if (value >= texts.Length || value < 0) 
			{
				value = 0;
			}
			// For example, a raw value of 6 shows "6: " followed by the Right Down text.
			labelNavSensorValue.Text = value + ": " + texts[value];
		}
	}
}
