/*
 * Settings page for orientation commands, one step of a wizard that moves between forms with its
 * Previous and Next menu items. Init copies saved settings into the controls and AutoSave writes
 * the controls back before each page change, so settings carry the values between pages. A single
 * shared instance comes from GetInstance and is hidden, not closed, when the user moves on; each
 * later InitAndShow reloads it. A timer reads the current orientation from a registry status key
 * and shows it as a number and a localized name. The "use sensor" check box and the check time are
 * tied together: the box is checked exactly when the time is above zero.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using System.Threading;
using Microsoft.Win32;

namespace TouchLockAction
{
    /// <summary>
    /// OrientationForm
    /// </summary>
    public class OrientationForm : Form
    {
        /// <summary>
        /// Owns timerGSensor, so disposing the form through Dispose also disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label labelCmdOrientationTime;
        private System.Windows.Forms.NumericUpDown numericUpDownCmdOrientationTime;
        private System.Windows.Forms.NumericUpDown numericUpDownCmdOrientationSequence1;
        private System.Windows.Forms.TextBox textBoxCmdOrientation1;
        private System.Windows.Forms.NumericUpDown numericUpDownCmdOrientationSequence2;
        private System.Windows.Forms.TextBox textBoxCmdOrientation2;
        private System.Windows.Forms.NumericUpDown numericUpDownCmdOrientationSequence3;
        private System.Windows.Forms.TextBox textBoxCmdOrientation3;
        private System.Windows.Forms.NumericUpDown numericUpDownCmdOrientationSequence4;
        private System.Windows.Forms.TextBox textBoxCmdOrientation4;
        private System.Windows.Forms.CheckBox checkBoxCmdOrientationWhenUnlocked;
        private System.Windows.Forms.MenuItem menuItemPrevious;
        private System.Windows.Forms.MenuItem menuItemNext;
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.CheckBox checkBoxUseGSensor;
        private System.Windows.Forms.Label labelGSensorValue;
        private SmartControl.SmartButton button1;
        private SmartControl.SmartButton button2;
        private SmartControl.SmartButton button3;
        private SmartControl.SmartButton button4;
        private System.Windows.Forms.Timer timerGSensor;
        private System.Windows.Forms.Label labelUnknown;
        private System.Windows.Forms.Label labelFaceUp;
        private System.Windows.Forms.Label labelFaceDown;
        private System.Windows.Forms.Label labelPortrait;
        private System.Windows.Forms.Label labelUpsideDown;
        private System.Windows.Forms.Label labelReverseLandscape;
        private System.Windows.Forms.Label labelLandscape;
        private System.Windows.Forms.Label labelGSensorDebug;

        /// <summary>
        /// The one shared form; null until the first GetInstance and again after that form is
        /// closed.
        /// </summary>
        private static OrientationForm instance = null;

        /// <summary>
        /// Seven entries, so status values 0 to 6 are valid; these defaults are used only until
        /// Init copies the label texts over them.
        /// </summary>
        private static string[] texts =
            { "Unknown", "Landscape", "Reverse Landscape", "Portrait", "Upside Down", "Face Down", "Face Up" };

        /// <summary>
        /// Shared by every instance and read only by timerGSensor_Tick.
        /// </summary>
        private static RegistryKey statusKey =
                Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\VelvoTec\Status", true);

        /// <summary>
        /// Starts at -1 so the first tick always draws, even when the missing GSensor value reads
        /// as 0.
        /// </summary>
        private int prevValue = -1;

        /// <summary>
        /// OrientationForm Constructor
        /// </summary>
        public OrientationForm()
        {
            // InitializeComponent must run first because Init reads the label texts and fills the
            // controls it creates.
            InitializeComponent();
            Init();

            // Attached after Init so loading the saved state into the checkbox does not run the
            // handler on the first Init; later ones put the saved time back themselves.
            checkBoxUseGSensor.CheckStateChanged += new EventHandler(checkBoxUseGSensor_CheckStateChanged);
            // Started last, so the first tick finds the controls built and the texts table
            // localized.
            timerGSensor.Enabled = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, positions and sizes come from the resources, so the hidden orientation labels
        /// carry the localized names that Init copies. The time box steps by 500 within 0 to
        /// 99999999; the sequence boxes start at 1, and their 8888 defaults are replaced when Init
        /// runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrientationForm));
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemPrevious = new System.Windows.Forms.MenuItem();
            this.menuItemNext = new System.Windows.Forms.MenuItem();
            this.labelCmdOrientationTime = new System.Windows.Forms.Label();
            this.numericUpDownCmdOrientationTime = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownCmdOrientationSequence1 = new System.Windows.Forms.NumericUpDown();
            this.textBoxCmdOrientation1 = new System.Windows.Forms.TextBox();
            this.numericUpDownCmdOrientationSequence2 = new System.Windows.Forms.NumericUpDown();
            this.textBoxCmdOrientation2 = new System.Windows.Forms.TextBox();
            this.numericUpDownCmdOrientationSequence3 = new System.Windows.Forms.NumericUpDown();
            this.textBoxCmdOrientation3 = new System.Windows.Forms.TextBox();
            this.numericUpDownCmdOrientationSequence4 = new System.Windows.Forms.NumericUpDown();
            this.textBoxCmdOrientation4 = new System.Windows.Forms.TextBox();
            this.checkBoxCmdOrientationWhenUnlocked = new System.Windows.Forms.CheckBox();
            this.labelCaption = new System.Windows.Forms.Label();
            this.checkBoxUseGSensor = new System.Windows.Forms.CheckBox();
            this.labelGSensorValue = new System.Windows.Forms.Label();
            this.button1 = new SmartControl.SmartButton();
            this.button2 = new SmartControl.SmartButton();
            this.button3 = new SmartControl.SmartButton();
            this.button4 = new SmartControl.SmartButton();
            this.timerGSensor = new System.Windows.Forms.Timer(this.components);
            this.labelUnknown = new System.Windows.Forms.Label();
            this.labelFaceUp = new System.Windows.Forms.Label();
            this.labelFaceDown = new System.Windows.Forms.Label();
            this.labelPortrait = new System.Windows.Forms.Label();
            this.labelUpsideDown = new System.Windows.Forms.Label();
            this.labelReverseLandscape = new System.Windows.Forms.Label();
            this.labelLandscape = new System.Windows.Forms.Label();
            this.labelGSensorDebug = new System.Windows.Forms.Label();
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
            // labelCmdOrientationTime
            // 
            resources.ApplyResources(this.labelCmdOrientationTime, "labelCmdOrientationTime");
            this.labelCmdOrientationTime.BackColor = System.Drawing.Color.Black;
            this.labelCmdOrientationTime.ForeColor = System.Drawing.Color.White;
            this.labelCmdOrientationTime.Name = "labelCmdOrientationTime";
            // 
            // numericUpDownCmdOrientationTime
            // 
            resources.ApplyResources(this.numericUpDownCmdOrientationTime, "numericUpDownCmdOrientationTime");
            this.numericUpDownCmdOrientationTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownCmdOrientationTime.ForeColor = System.Drawing.Color.White;
            this.numericUpDownCmdOrientationTime.Increment = new decimal(new int[] { 500, 0, 0, 0 });
            this.numericUpDownCmdOrientationTime.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numericUpDownCmdOrientationTime.Name = "numericUpDownCmdOrientationTime";
            this.numericUpDownCmdOrientationTime.Value = new decimal(new int[] { 5000, 0, 0, 0 });
            // 
            // numericUpDownCmdOrientationSequence1
            // 
            resources.ApplyResources(this.numericUpDownCmdOrientationSequence1, "numericUpDownCmdOrientationSequence1");
            this.numericUpDownCmdOrientationSequence1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownCmdOrientationSequence1.ForeColor = System.Drawing.Color.White;
            this.numericUpDownCmdOrientationSequence1.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numericUpDownCmdOrientationSequence1.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownCmdOrientationSequence1.Name = "numericUpDownCmdOrientationSequence1";
            this.numericUpDownCmdOrientationSequence1.Value = new decimal(new int[] { 8888, 0, 0, 0 });
            // 
            // textBoxCmdOrientation1
            // 
            resources.ApplyResources(this.textBoxCmdOrientation1, "textBoxCmdOrientation1");
            this.textBoxCmdOrientation1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCmdOrientation1.ForeColor = System.Drawing.Color.White;
            this.textBoxCmdOrientation1.Name = "textBoxCmdOrientation1";
            // 
            // numericUpDownCmdOrientationSequence2
            // 
            resources.ApplyResources(this.numericUpDownCmdOrientationSequence2, "numericUpDownCmdOrientationSequence2");
            this.numericUpDownCmdOrientationSequence2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownCmdOrientationSequence2.ForeColor = System.Drawing.Color.White;
            this.numericUpDownCmdOrientationSequence2.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numericUpDownCmdOrientationSequence2.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownCmdOrientationSequence2.Name = "numericUpDownCmdOrientationSequence2";
            this.numericUpDownCmdOrientationSequence2.Value = new decimal(new int[] { 8888, 0, 0, 0 });
            // 
            // textBoxCmdOrientation2
            // 
            resources.ApplyResources(this.textBoxCmdOrientation2, "textBoxCmdOrientation2");
            this.textBoxCmdOrientation2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCmdOrientation2.ForeColor = System.Drawing.Color.White;
            this.textBoxCmdOrientation2.Name = "textBoxCmdOrientation2";
            // 
            // numericUpDownCmdOrientationSequence3
            // 
            resources.ApplyResources(this.numericUpDownCmdOrientationSequence3, "numericUpDownCmdOrientationSequence3");
            this.numericUpDownCmdOrientationSequence3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownCmdOrientationSequence3.ForeColor = System.Drawing.Color.White;
            this.numericUpDownCmdOrientationSequence3.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numericUpDownCmdOrientationSequence3.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownCmdOrientationSequence3.Name = "numericUpDownCmdOrientationSequence3";
            this.numericUpDownCmdOrientationSequence3.Value = new decimal(new int[] { 8888, 0, 0, 0 });
            // 
            // textBoxCmdOrientation3
            // 
            resources.ApplyResources(this.textBoxCmdOrientation3, "textBoxCmdOrientation3");
            this.textBoxCmdOrientation3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCmdOrientation3.ForeColor = System.Drawing.Color.White;
            this.textBoxCmdOrientation3.Name = "textBoxCmdOrientation3";
            // 
            // numericUpDownCmdOrientationSequence4
            // 
            resources.ApplyResources(this.numericUpDownCmdOrientationSequence4, "numericUpDownCmdOrientationSequence4");
            this.numericUpDownCmdOrientationSequence4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownCmdOrientationSequence4.ForeColor = System.Drawing.Color.White;
            this.numericUpDownCmdOrientationSequence4.Maximum = new decimal(new int[] { 99999999, 0, 0, 0 });
            this.numericUpDownCmdOrientationSequence4.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownCmdOrientationSequence4.Name = "numericUpDownCmdOrientationSequence4";
            this.numericUpDownCmdOrientationSequence4.Value = new decimal(new int[] { 8888, 0, 0, 0 });
            // 
            // textBoxCmdOrientation4
            // 
            resources.ApplyResources(this.textBoxCmdOrientation4, "textBoxCmdOrientation4");
            this.textBoxCmdOrientation4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCmdOrientation4.ForeColor = System.Drawing.Color.White;
            this.textBoxCmdOrientation4.Name = "textBoxCmdOrientation4";
            // 
            // checkBoxCmdOrientationWhenUnlocked
            // 
            resources.ApplyResources(this.checkBoxCmdOrientationWhenUnlocked, "checkBoxCmdOrientationWhenUnlocked");
            this.checkBoxCmdOrientationWhenUnlocked.BackColor = System.Drawing.Color.Black;
            this.checkBoxCmdOrientationWhenUnlocked.ForeColor = System.Drawing.Color.White;
            this.checkBoxCmdOrientationWhenUnlocked.Name = "checkBoxCmdOrientationWhenUnlocked";
            // 
            // labelCaption
            // 
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.BackColor = System.Drawing.Color.Black;
            this.labelCaption.ForeColor = System.Drawing.Color.White;
            this.labelCaption.Name = "labelCaption";
            // 
            // checkBoxUseGSensor
            // 
            resources.ApplyResources(this.checkBoxUseGSensor, "checkBoxUseGSensor");
            this.checkBoxUseGSensor.BackColor = System.Drawing.Color.Black;
            this.checkBoxUseGSensor.ForeColor = System.Drawing.Color.White;
            this.checkBoxUseGSensor.Name = "checkBoxUseGSensor";
            // 
            // labelGSensorValue
            // 
            resources.ApplyResources(this.labelGSensorValue, "labelGSensorValue");
            this.labelGSensorValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelGSensorValue.ForeColor = System.Drawing.Color.White;
            this.labelGSensorValue.Name = "labelGSensorValue";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button2.ForeColor = System.Drawing.Color.White;
            this.button2.Name = "button2";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button3.ForeColor = System.Drawing.Color.White;
            this.button3.Name = "button3";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.button4.ForeColor = System.Drawing.Color.White;
            this.button4.Name = "button4";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // timerGSensor
            // 
            this.timerGSensor.Tick += new System.EventHandler(this.timerGSensor_Tick);
            // 
            // labelUnknown
            // 
            resources.ApplyResources(this.labelUnknown, "labelUnknown");
            this.labelUnknown.ForeColor = System.Drawing.Color.White;
            this.labelUnknown.Name = "labelUnknown";
            // 
            // labelFaceUp
            // 
            resources.ApplyResources(this.labelFaceUp, "labelFaceUp");
            this.labelFaceUp.ForeColor = System.Drawing.Color.White;
            this.labelFaceUp.Name = "labelFaceUp";
            // 
            // labelFaceDown
            // 
            resources.ApplyResources(this.labelFaceDown, "labelFaceDown");
            this.labelFaceDown.ForeColor = System.Drawing.Color.White;
            this.labelFaceDown.Name = "labelFaceDown";
            // 
            // labelPortrait
            // 
            resources.ApplyResources(this.labelPortrait, "labelPortrait");
            this.labelPortrait.ForeColor = System.Drawing.Color.White;
            this.labelPortrait.Name = "labelPortrait";
            // 
            // labelUpsideDown
            // 
            resources.ApplyResources(this.labelUpsideDown, "labelUpsideDown");
            this.labelUpsideDown.ForeColor = System.Drawing.Color.White;
            this.labelUpsideDown.Name = "labelUpsideDown";
            // 
            // labelReverseLandscape
            // 
            resources.ApplyResources(this.labelReverseLandscape, "labelReverseLandscape");
            this.labelReverseLandscape.ForeColor = System.Drawing.Color.White;
            this.labelReverseLandscape.Name = "labelReverseLandscape";
            // 
            // labelLandscape
            // 
            resources.ApplyResources(this.labelLandscape, "labelLandscape");
            this.labelLandscape.ForeColor = System.Drawing.Color.White;
            this.labelLandscape.Name = "labelLandscape";
            // 
            // labelGSensorDebug
            // 
            resources.ApplyResources(this.labelGSensorDebug, "labelGSensorDebug");
            this.labelGSensorDebug.ForeColor = System.Drawing.Color.White;
            this.labelGSensorDebug.Name = "labelGSensorDebug";
            // 
            // OrientationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Black;
            this.ControlBox = false;
            this.Controls.Add(this.labelGSensorDebug);
            this.Controls.Add(this.labelLandscape);
            this.Controls.Add(this.labelReverseLandscape);
            this.Controls.Add(this.labelUpsideDown);
            this.Controls.Add(this.labelPortrait);
            this.Controls.Add(this.labelFaceDown);
            this.Controls.Add(this.labelFaceUp);
            this.Controls.Add(this.labelUnknown);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.labelGSensorValue);
            this.Controls.Add(this.checkBoxUseGSensor);
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.checkBoxCmdOrientationWhenUnlocked);
            this.Controls.Add(this.textBoxCmdOrientation4);
            this.Controls.Add(this.numericUpDownCmdOrientationSequence4);
            this.Controls.Add(this.textBoxCmdOrientation3);
            this.Controls.Add(this.numericUpDownCmdOrientationSequence3);
            this.Controls.Add(this.textBoxCmdOrientation2);
            this.Controls.Add(this.numericUpDownCmdOrientationSequence2);
            this.Controls.Add(this.textBoxCmdOrientation1);
            this.Controls.Add(this.numericUpDownCmdOrientationSequence1);
            this.Controls.Add(this.numericUpDownCmdOrientationTime);
            this.Controls.Add(this.labelCmdOrientationTime);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "OrientationForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Refills every control from settings; it runs from the constructor and again from each
        /// InitAndShow, so edits that AutoSave did not keep are thrown away.
        /// </summary>
        private void Init()
        {
            // Localization of G-sensor values
            texts[0] = labelUnknown.Text;
            // Each index must match the GSensor status value that timerGSensor_Tick reads, and the
            // array is static, so the localized texts are shared by every instance.
            texts[1] = labelLandscape.Text;
            texts[2] = labelReverseLandscape.Text;
            texts[3] = labelPortrait.Text;
            texts[4] = labelUpsideDown.Text;
            texts[5] = labelFaceDown.Text;
            texts[6] = labelFaceUp.Text;
            try
            {
                // Sensing has no setting of its own; it is on exactly when the check time is above
                // zero. Setting the box can run the change handler, so the saved time is put back.
                int time = Settings.CmdOrientationTime;
                checkBoxUseGSensor.Checked = (time > 0);
                Settings.CmdOrientationTime = time;
                checkBoxCmdOrientationWhenUnlocked.Checked = Settings.CmdOrientationWhenUnlocked;
                // Shown after the check box is set, so the box and the time agree; with time 0 the
                // box is unchecked and this shows 0.
                numericUpDownCmdOrientationTime.Text = Settings.Int2String(Settings.CmdOrientationTime);
                numericUpDownCmdOrientationSequence1.Text = Settings.Int2String(Settings.CmdOrientationSequence1);
                numericUpDownCmdOrientationSequence2.Text = Settings.Int2String(Settings.CmdOrientationSequence2);
                numericUpDownCmdOrientationSequence3.Text = Settings.Int2String(Settings.CmdOrientationSequence3);
                numericUpDownCmdOrientationSequence4.Text = Settings.Int2String(Settings.CmdOrientationSequence4);
                textBoxCmdOrientation1.Text = Settings.CmdOrientation1;
                textBoxCmdOrientation2.Text = Settings.CmdOrientation2;
                textBoxCmdOrientation3.Text = Settings.CmdOrientation3;
                textBoxCmdOrientation4.Text = Settings.CmdOrientation4;
            }
            catch (Exception e)
            {
                // Controls after the one that failed keep whatever they showed before, because the
                // remaining steps are skipped.
                Actions.Error("Error in Init Form: " + e.Message);
            }
        }

        /// <summary>
        /// Init form values from settings and show this form.
        /// </summary>
        public void InitAndShow()
        {
            // Init before Show, so the page never appears with values from its last showing.
            Init();
            Show();
        }

        /// <summary>
        /// Get instance of OrientationForm.
        /// </summary>
        /// <returns>OrientationForm</returns>
        public static OrientationForm GetInstance()
        {
            // The handler is attached only when a new form is made, so each form is hooked once.
            if (instance == null)
            {
                instance = new OrientationForm();
                // Lets the next GetInstance build a new form once this one has been closed.
                instance.Closed += new EventHandler(OnOrientationFormInstanceClosed);
            }

            return instance;
        }

        // Called when instance disposes itself.
        // Don't return instance after it is closed, so reset it.
        private static void OnOrientationFormInstanceClosed(object sender, EventArgs args)
        {
            instance = null; // lose the reference
        }

        /// <summary>
        /// Save settings if needed.
        /// </summary>
        private void AutoSave()
        {
            Log.Debug("AutoSave()");
            try
            {
                // The UseGSensor checkbox is not saved here; its state is carried only by the time
                // value.
                Settings.CmdOrientationWhenUnlocked = checkBoxCmdOrientationWhenUnlocked.Checked;
                // The saved time comes from the box, not from the check box. For example, with
                // sensing checked and the time set to 0, 0 is saved and the next Init unchecks the
                // box.
                Settings.CmdOrientationTime = Settings.NumericUpDown2Int(numericUpDownCmdOrientationTime);
                Settings.CmdOrientationSequence1 = Settings.NumericUpDown2Int(numericUpDownCmdOrientationSequence1);
                Settings.CmdOrientationSequence2 = Settings.NumericUpDown2Int(numericUpDownCmdOrientationSequence2);
                Settings.CmdOrientationSequence3 = Settings.NumericUpDown2Int(numericUpDownCmdOrientationSequence3);
                Settings.CmdOrientationSequence4 = Settings.NumericUpDown2Int(numericUpDownCmdOrientationSequence4);
                Settings.CmdOrientation1 = textBoxCmdOrientation1.Text;
                Settings.CmdOrientation2 = textBoxCmdOrientation2.Text;
                Settings.CmdOrientation3 = textBoxCmdOrientation3.Text;
                Settings.CmdOrientation4 = textBoxCmdOrientation4.Text;
                Settings.AutoSave();
            }
            catch (Exception ex)
            {
                // Errors are reported and not rethrown, so the caller still moves to the next
                // page.
                Actions.Error("Error in AutoSave: " + ex.Message);
            }
        }

        private void menuItemPrevious_Click(object sender, EventArgs e)
        {
            // Save before switching pages so the next page's Init reads the values just entered.
            AutoSave();
            // Only this page and the previous one are involved, so no other wizard page is saved
            // here.
            IndexForm form = IndexForm.GetInstance();
            // The owner is passed on so every wizard page has the same owner.
            form.Owner = Owner;
            form.InitAndShow();
            // Hidden rather than closed, so GetInstance keeps returning this form and Init reloads
            // it from settings when it is shown again.
            Hide();
        }

        private void menuItemNext_Click(object sender, EventArgs e)
        {
            AutoSave();
            // Same pattern as menuItemPrevious_Click, moving forward to the capacitive page
            // instead.
            CapacitiveForm form = CapacitiveForm.GetInstance();
            form.Owner = Owner;
            form.InitAndShow();
            Hide();
        }

        /// <summary>
        /// Writes Settings.CmdOrientationTime at once, before any AutoSave, so leaving through
        /// Previous or Next keeps the switch even if nothing else changed.
        /// </summary>
        private void checkBoxUseGSensor_CheckStateChanged(object sender, EventArgs e)
        {
            if (checkBoxUseGSensor.Checked)
            {
                // Turning sensing on always resets the time to 5000, whatever was set before.
                Settings.CmdOrientationTime = 5000;
            }
            else
            {
                // Zero is what Init later reads as sensing off, which is why no separate flag is
                // needed.
                Settings.CmdOrientationTime = 0;
            }

            // Needed because AutoSave copies the box back into CmdOrientationTime; a stale box
            // would undo the switch on save.
            numericUpDownCmdOrientationTime.Text = Settings.Int2String(Settings.CmdOrientationTime);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
        }

        private void timerGSensor_Tick(object sender, EventArgs e)
        {
            // The status key is opened once when the class loads; if it did not exist, the live
            // display stays empty.
            if (statusKey == null)
            {
                return;
            }

            // The value is cast straight to string, so the GSensorDebug entry must hold text.
            string debugValue = (string)statusKey.GetValue("GSensorDebug", "");
            // The debug text is refreshed on every tick, even when the orientation has not
            // changed.
            labelGSensorDebug.Text = debugValue;

            // A missing GSensor value reads as 0, which is shown as the Unknown entry.
            int value = (int)statusKey.GetValue("GSensor", 0);
            // The name label is redrawn only when the value changes, which keeps each tick cheap.
            if (value == prevValue)
            {
                return;
            }

            // The raw value is remembered before clamping, so a repeated out-of-range value is not
            // redrawn.
            prevValue = value;
            if (value >= texts.Length || value < 0)
            {
                // Out-of-range values fall back to entry 0; for example a value of 9 is shown as
                // "0: " followed by the Unknown text.
                value = 0;
            }

            // For example, a status value of 3 shows "3: " followed by the localized Portrait
            // text.
            labelGSensorValue.Text = value + ": " + texts[value];
        }
    }
}
