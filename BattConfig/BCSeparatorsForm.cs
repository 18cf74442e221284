/*
 * Edits seven text settings through one text box: a DomainUpDown lists their names, taken from
 * label texts, and its selected index decides which BCSettings property is read or written. Init
 * copies the chosen property into the text box, and each text change runs AutoSave, which writes
 * the text back to the same property and then calls BCSettings.AutoSave. The static initialized
 * flag keeps the load in Init from being saved back. The constructor must run InitializeComponent,
 * FillRow and Init in that order, since FillRow needs the loaded label texts and Init needs a
 * selected index.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BattConfig
{
	/// <summary>
	/// Settings screen that edits one symbol at a time: the up/down list picks which setting, the
	/// text box holds its value, and every text change is saved at once.
	/// </summary>
	public class BCSeparatorsForm : System.Windows.Forms.Form, BCIForm
	{
		/// <summary>
		/// Never assigned in InitializeComponent here, so Dispose passes straight to base.Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemIndex;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.Label labelMemoryIndicator;
		private System.Windows.Forms.Label labelDateSeparator;
		private System.Windows.Forms.Label labelTimeSeparator;
		private System.Windows.Forms.Label labelOnPower;
		private System.Windows.Forms.Label labelOnBattery;
		private SmartControl.SmartButton buttonRow1Down;
		private SmartControl.SmartButton buttonRow1Up;
		private System.Windows.Forms.DomainUpDown domainUpDownRow1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label labelIndicatorSeparator;
		private System.Windows.Forms.Label labelBatteryCurrent;
		private System.Windows.Forms.Label labelBatteryTemperature;

		/// <summary>
		/// Holds the one live form handed out by GetInstance; reset to null when that form closes.
		/// </summary>
		private static BCSeparatorsForm instance = null;
		/// <summary>
		/// Static, so it is shared by every instance; false until the first Init finishes, and
		/// false again during each reload.
		/// </summary>
		private static bool initialized = false;

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Control texts and positions come from the resource file; the label texts set here are
		/// what FillRow later copies into the list.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCSeparatorsForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemIndex = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.labelMemoryIndicator = new System.Windows.Forms.Label();
			this.labelDateSeparator = new System.Windows.Forms.Label();
			this.labelTimeSeparator = new System.Windows.Forms.Label();
			this.labelOnPower = new System.Windows.Forms.Label();
			this.labelOnBattery = new System.Windows.Forms.Label();
			this.buttonRow1Down = new SmartControl.SmartButton();
			this.buttonRow1Up = new SmartControl.SmartButton();
			this.domainUpDownRow1 = new System.Windows.Forms.DomainUpDown();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.labelIndicatorSeparator = new System.Windows.Forms.Label();
			this.labelBatteryCurrent = new System.Windows.Forms.Label();
			this.labelBatteryTemperature = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemIndex);
			this.mainMenu1.MenuItems.Add(this.menuItemAbout);
			// 
			// menuItemIndex
			// 
			resources.ApplyResources(this.menuItemIndex, "menuItemIndex");
			this.menuItemIndex.Click += new System.EventHandler(this.menuItemIndex_Click);
			// 
			// menuItemAbout
			// 
			resources.ApplyResources(this.menuItemAbout, "menuItemAbout");
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// labelMemoryIndicator
			// 
			resources.ApplyResources(this.labelMemoryIndicator, "labelMemoryIndicator");
			this.labelMemoryIndicator.ForeColor = System.Drawing.Color.White;
			this.labelMemoryIndicator.Name = "labelMemoryIndicator";
			// 
			// labelDateSeparator
			// 
			resources.ApplyResources(this.labelDateSeparator, "labelDateSeparator");
			this.labelDateSeparator.ForeColor = System.Drawing.Color.White;
			this.labelDateSeparator.Name = "labelDateSeparator";
			// 
			// labelTimeSeparator
			// 
			resources.ApplyResources(this.labelTimeSeparator, "labelTimeSeparator");
			this.labelTimeSeparator.ForeColor = System.Drawing.Color.White;
			this.labelTimeSeparator.Name = "labelTimeSeparator";
			// 
			// labelOnPower
			// 
			resources.ApplyResources(this.labelOnPower, "labelOnPower");
			this.labelOnPower.ForeColor = System.Drawing.Color.White;
			this.labelOnPower.Name = "labelOnPower";
			// 
			// labelOnBattery
			// 
			resources.ApplyResources(this.labelOnBattery, "labelOnBattery");
			this.labelOnBattery.ForeColor = System.Drawing.Color.White;
			this.labelOnBattery.Name = "labelOnBattery";
			// 
			// buttonRow1Down
			// 
			resources.ApplyResources(this.buttonRow1Down, "buttonRow1Down");
			this.buttonRow1Down.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.buttonRow1Down.ForeColor = System.Drawing.Color.White;
			this.buttonRow1Down.Name = "buttonRow1Down";
			this.buttonRow1Down.Click += new System.EventHandler(this.buttonRow1Down_Click);
			// 
			// buttonRow1Up
			// 
			resources.ApplyResources(this.buttonRow1Up, "buttonRow1Up");
			this.buttonRow1Up.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.buttonRow1Up.ForeColor = System.Drawing.Color.White;
			this.buttonRow1Up.Name = "buttonRow1Up";
			this.buttonRow1Up.Click += new System.EventHandler(this.buttonRow1Up_Click);
			// 
			// domainUpDownRow1
			// 
			resources.ApplyResources(this.domainUpDownRow1, "domainUpDownRow1");
			this.domainUpDownRow1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.domainUpDownRow1.ForeColor = System.Drawing.Color.White;
			this.domainUpDownRow1.Name = "domainUpDownRow1";
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.textBox1.ForeColor = System.Drawing.Color.White;
			this.textBox1.Name = "textBox1";
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// labelIndicatorSeparator
			// 
			resources.ApplyResources(this.labelIndicatorSeparator, "labelIndicatorSeparator");
			this.labelIndicatorSeparator.ForeColor = System.Drawing.Color.White;
			this.labelIndicatorSeparator.Name = "labelIndicatorSeparator";
			// 
			// labelBatteryCurrent
			// 
			resources.ApplyResources(this.labelBatteryCurrent, "labelBatteryCurrent");
			this.labelBatteryCurrent.ForeColor = System.Drawing.Color.White;
			this.labelBatteryCurrent.Name = "labelBatteryCurrent";
			// 
			// labelBatteryTemperature
			// 
			resources.ApplyResources(this.labelBatteryTemperature, "labelBatteryTemperature");
			this.labelBatteryTemperature.ForeColor = System.Drawing.Color.White;
			this.labelBatteryTemperature.Name = "labelBatteryTemperature";
			// 
			// BCSeparatorsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.Black;
			this.ControlBox = false;
			this.Controls.Add(this.labelBatteryTemperature);
			this.Controls.Add(this.labelBatteryCurrent);
			this.Controls.Add(this.labelIndicatorSeparator);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.buttonRow1Down);
			this.Controls.Add(this.buttonRow1Up);
			this.Controls.Add(this.domainUpDownRow1);
			this.Controls.Add(this.labelMemoryIndicator);
			this.Controls.Add(this.labelDateSeparator);
			this.Controls.Add(this.labelTimeSeparator);
			this.Controls.Add(this.labelOnPower);
			this.Controls.Add(this.labelOnBattery);
			this.ForeColor = System.Drawing.Color.White;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "BCSeparatorsForm";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		public BCSeparatorsForm()
		{
			InitializeComponent();
			FillRow();
			Init();
		}

		private void FillRow()
		{
			// Item order must match the index checks in Init and AutoSave: 0 time, 1 date, 2 on
			// battery, 3 on power, 4 memory, 5 temperature, 6 current. Reordering here swaps which
			// setting gets written.
			this.domainUpDownRow1.Items.Add(labelTimeSeparator.Text);
			this.domainUpDownRow1.Items.Add(labelDateSeparator.Text);
			this.domainUpDownRow1.Items.Add(labelOnBattery.Text);
			this.domainUpDownRow1.Items.Add(labelOnPower.Text);
			this.domainUpDownRow1.Items.Add(labelMemoryIndicator.Text);
			this.domainUpDownRow1.Items.Add(labelBatteryTemperature.Text);
			this.domainUpDownRow1.Items.Add(labelBatteryCurrent.Text);
			// Starting at index 0 means Init always has a valid selection on first load.
			this.domainUpDownRow1.SelectedIndex = 0;
		}

		/// <summary>
		/// Loads the stored value of the setting at the list's current index; an index outside 0 to
		/// 6 leaves the text box as it was.
		/// </summary>
		private void Init()
		{
			try
			{
				// Setting textBox1.Text below raises TextChanged, which calls AutoSave; clearing
				// the flag makes AutoSave skip those writes so loading a value never saves it back
				// under the wrong index.
				initialized = false;
				int selectedIndex = domainUpDownRow1.SelectedIndex;
				if (selectedIndex == 0)
				{
					textBox1.Text = BCSettings.TimeSeparator;
				}
				else if (selectedIndex == 1)
				{
					textBox1.Text = BCSettings.DateSeparator;
				}
				else if (selectedIndex == 2)
				{
					textBox1.Text = BCSettings.OnBatteryIndicator;
				}
				else if (selectedIndex == 3)
				{
					textBox1.Text = BCSettings.OnPowerIndicator;
				}
				else if (selectedIndex == 4)
				{
					textBox1.Text = BCSettings.MemoryIndicator;
				}
				else if (selectedIndex == 5)
				{
					textBox1.Text = BCSettings.BatteryTemperatureIndicator;
				}
				else if (selectedIndex == 6)
				{
					textBox1.Text = BCSettings.BatteryCurrentIndicator;
				}
			}
			catch (Exception ex)
			{
				// On failure the text box keeps whatever text it held before.
				BCActions.Error("Error in Init Form: " + ex.Message);
			}
			// Set again even after an exception, so later user edits still save.
			initialized = true;
		}

		/// <summary>
		/// Reloads the selected setting on each show, since GetInstance may return a form that was
		/// only hidden and still holds older text.
		/// </summary>
		public void InitAndShow()
		{
			Init();
			this.Show();
		}

		/// <summary>
		/// Only one form exists at a time; a closed form is dropped so the next call builds a fresh
		/// one.
		/// </summary>
		public static BCSeparatorsForm GetInstance()
		{
			if (instance == null)
			{
				instance = new BCSeparatorsForm();
				instance.Closed += new System.EventHandler(OnFormInstanceClosed);
			}
			return instance;
		}

		/// <summary>
		/// Dropping the reference lets the next GetInstance call build a new form with a freshly
		/// filled list.
		/// </summary>
		private static void OnFormInstanceClosed(object sender, EventArgs args)
		{
			instance = null;
		}

		/// <summary>
		/// Writes textBox1.Text into the setting chosen by the list index; it runs on every
		/// TextChanged and before each menu switch. Example: with index 1 selected, typing a slash
		/// sets BCSettings.DateSeparator to that text and then calls BCSettings.AutoSave.
		/// </summary>
		private void AutoSave()
		{
			BCLog.Debug("AutoSave()");
			// Skips saves raised while InitializeComponent or Init fill the text box.
			if (!initialized)
			{
				BCLog.Debug("AutoSave cancelled, not yet initialized");
				return;
			}
			try
			{
				int selectedIndex = domainUpDownRow1.SelectedIndex;
				if (selectedIndex == 0)
				{
					BCSettings.TimeSeparator = textBox1.Text;
				}
				else if (selectedIndex == 1)
				{
					BCSettings.DateSeparator = textBox1.Text;
				}
				else if (selectedIndex == 2)
				{
					BCSettings.OnBatteryIndicator = textBox1.Text;
				}
				else if (selectedIndex == 3)
				{
					BCSettings.OnPowerIndicator = textBox1.Text;
				}
				else if (selectedIndex == 4)
				{
					BCSettings.MemoryIndicator = textBox1.Text;
				}
				else if (selectedIndex == 5)
				{
					BCSettings.BatteryTemperatureIndicator = textBox1.Text;
				}
				else if (selectedIndex == 6)
				{
					BCSettings.BatteryCurrentIndicator = textBox1.Text;
				}
				// Runs after whichever setting was written; an index outside 0 to 6 writes nothing
				// but still saves.
				BCSettings.AutoSave();
			}
			catch (Exception ex)
			{
				// Errors are reported and swallowed, so typing continues even when a write fails.
				BCActions.Error("Error in AutoSave: " + ex.Message);
			}
		}

		private void menuItemIndex_Click(System.Object sender, System.EventArgs e)
		{
			// Save first so the current text is stored before the form is hidden.
			AutoSave();
			BCIndexForm indexForm = BCIndexForm.GetInstance();
			// The next form takes this form's owner, so each page reached from the menu shares the
			// same parent.
			indexForm.Owner = this.Owner;
			indexForm.InitAndShow();
			this.Hide();
		}

		private void menuItemAbout_Click(System.Object sender, System.EventArgs e)
		{
			AutoSave();
			BCAboutBoxForm aboutForm = BCAboutBoxForm.GetInstance();
			aboutForm.Owner = this.Owner;
			aboutForm.InitAndShow();
			this.Hide();
		}

		private void buttonRow1Up_Click(System.Object sender, System.EventArgs e)
		{
			BCSettings.selectUp(domainUpDownRow1);
			// Init reloads the text box for the newly selected setting; without it the old text
			// would stay and the next edit would save it under the new index.
			Init();
		}

		private void buttonRow1Down_Click(System.Object sender, System.EventArgs e)
		{
			BCSettings.selectDown(domainUpDownRow1);
			// Init after the move, as with the up button, so the text box shows the newly selected
			// setting.
			Init();
		}

		/// <summary>
		/// Fires both for typing and for Init's assignments; the initialized flag is what tells
		/// them apart.
		/// </summary>
		private void textBox1_TextChanged(System.Object sender, System.EventArgs e)
		{
			AutoSave();
		}


	}
}
