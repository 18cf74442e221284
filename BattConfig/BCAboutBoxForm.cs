/*
 * Shows the battery clock's about screen, with a version label, a debug-log checkbox, and buttons
 * for reset, import, export and opening web addresses. GetInstance keeps one form at a time. Back
 * and Exit call AutoSave, which writes the checkbox into BCSettings only once Init has loaded the
 * controls and set the static initialized flag. Reset, import and the web-address buttons end the
 * application through BCActions.Exit without saving. Export returns to the index screen the same
 * way Back does. Init runs from the constructor and on each InitAndShow, so every redisplay
 * reloads the checkbox from BCSettings.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace BattConfig
{
    /// <summary>
    /// Single-instance about screen for the battery clock. Navigating away only hides it, so the
    /// same instance and its checkbox state stay alive until the form is closed.
    /// </summary>
    public class BCAboutBoxForm : System.Windows.Forms.Form, BCIForm
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private Label labelZuinigeRijder;
        private Label labelVersion;
        private MenuItem menuItemBack;
        private MenuItem menuItemExit;
        private SmartControl.SmartButton buttonResetSettings;
        private SmartControl.SmartButton buttonDonate;
        private CheckBox checkBoxLogDebug;
        private SmartControl.SmartButton buttonExport;
        private SmartControl.SmartButton buttonImport;
        private SmartControl.SmartButton smartButtonBattClock;

        /// <summary>
        /// Holds the one live form. OnAboutBoxFormInstanceClosed resets it to null when that form
        /// closes.
        /// </summary>
        static BCAboutBoxForm instance = null;

        /// <summary>
        /// Static, so it is shared by every instance. While false, AutoSave refuses to write
        /// control values back to BCSettings.
        /// </summary>
        static bool initialized = false;

        /// <summary>
        /// Releases designer components only on an explicit Dispose, where disposing is true, then
        /// lets the base form free its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Properties not set in code are read from the form's resources by ApplyResources under
        /// each control's key. AutoScaleDimensions of 192 with Dpi scaling fits the layout to the
        /// device, so on a 96 DPI screen every size and position is halved.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCAboutBoxForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemBack = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.labelZuinigeRijder = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.checkBoxLogDebug = new System.Windows.Forms.CheckBox();
            this.smartButtonBattClock = new SmartControl.SmartButton();
            this.buttonImport = new SmartControl.SmartButton();
            this.buttonExport = new SmartControl.SmartButton();
            this.buttonDonate = new SmartControl.SmartButton();
            this.buttonResetSettings = new SmartControl.SmartButton();
            this.SuspendLayout();
            //
            // mainMenu1
            //
            this.mainMenu1.MenuItems.Add(this.menuItemBack);
            this.mainMenu1.MenuItems.Add(this.menuItemExit);
            //
            // menuItemBack
            //
            resources.ApplyResources(this.menuItemBack, "menuItemBack");
            this.menuItemBack.Click += new System.EventHandler(this.menuItemBack_Click);
            //
            // menuItemExit
            //
            resources.ApplyResources(this.menuItemExit, "menuItemExit");
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            //
            // labelZuinigeRijder
            //
            this.labelZuinigeRijder.BackColor = System.Drawing.Color.Black;
            this.labelZuinigeRijder.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelZuinigeRijder, "labelZuinigeRijder");
            this.labelZuinigeRijder.Name = "labelZuinigeRijder";
            //
            // labelVersion
            //
            this.labelVersion.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.ForeColor = System.Drawing.Color.White;
            this.labelVersion.Name = "labelVersion";
            //
            // checkBoxLogDebug
            //
            resources.ApplyResources(this.checkBoxLogDebug, "checkBoxLogDebug");
            this.checkBoxLogDebug.ForeColor = System.Drawing.Color.White;
            this.checkBoxLogDebug.Name = "checkBoxLogDebug";
            //
            // smartButtonBattClock
            //
            this.smartButtonBattClock.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.smartButtonBattClock, "smartButtonBattClock");
            this.smartButtonBattClock.ForeColor = System.Drawing.Color.Blue;
            this.smartButtonBattClock.Name = "smartButtonBattClock";
            this.smartButtonBattClock.Click += new System.EventHandler(this.smartButtonBattClock_Click);
            //
            // buttonImport
            //
            this.buttonImport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            resources.ApplyResources(this.buttonImport, "buttonImport");
            this.buttonImport.ForeColor = System.Drawing.Color.White;
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            //
            // buttonExport
            //
            this.buttonExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            resources.ApplyResources(this.buttonExport, "buttonExport");
            this.buttonExport.ForeColor = System.Drawing.Color.White;
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            //
            // buttonDonate
            //
            this.buttonDonate.BackColor = System.Drawing.Color.Orange;
            resources.ApplyResources(this.buttonDonate, "buttonDonate");
            this.buttonDonate.ForeColor = System.Drawing.Color.Navy;
            this.buttonDonate.Name = "buttonDonate";
            this.buttonDonate.Click += new System.EventHandler(this.buttonDonate_Click);
            //
            // buttonResetSettings
            //
            this.buttonResetSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            resources.ApplyResources(this.buttonResetSettings, "buttonResetSettings");
            this.buttonResetSettings.ForeColor = System.Drawing.Color.White;
            this.buttonResetSettings.Name = "buttonResetSettings";
            this.buttonResetSettings.Click += new System.EventHandler(this.buttonResetSettings_Click);
            //
            // BCAboutBoxForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Black;
            this.ControlBox = false;
            this.Controls.Add(this.smartButtonBattClock);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonExport);
            this.Controls.Add(this.checkBoxLogDebug);
            this.Controls.Add(this.buttonDonate);
            this.Controls.Add(this.buttonResetSettings);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelZuinigeRijder);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "BCAboutBoxForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #region Constructor, Destructor


        public BCAboutBoxForm()
        {
            // The controls must exist before Init copies BCSettings into them.
            InitializeComponent();


            Init();
        }
        #endregion

        #region Methods

        private void Init()
        {
            try
            {
                // Cleared before the controls are loaded so AutoSave cannot save half-loaded
                // values. It is set true again even after an exception, so a failed load still
                // lets AutoSave run.
                initialized = false;

                // General
                this.labelVersion.Text = BCSettings.BattClockVersion;
                this.checkBoxLogDebug.Checked = BCSettings.LogDebug;
            }
            catch (Exception e)
            {
                BCActions.Error("Error in Init Form: " + e.Message);
            }

            initialized = true;
        }

        /// <summary>
        /// Initialize and show the form
        /// </summary>
        public void InitAndShow()
        {
            // Reloading before Show discards a checkbox change that was left unsaved on an earlier
            // visit.
            Init();
            this.Show();
        }

        /// <summary>
        /// Creates the instance lazily. Closed clears the field, so the next call builds a fresh
        /// form instead of returning a closed one.
        /// </summary>
        public static BCAboutBoxForm GetInstance()
        {
            if (instance == null)
            {
                instance = new BCAboutBoxForm();
                instance.Closed += new System.EventHandler(OnAboutBoxFormInstanceClosed);
            }
            return instance;
        }

        private static void OnAboutBoxFormInstanceClosed(object sender, EventArgs args)
        {
            instance = null;
        }

        private void AutoSave()
        {
            BCLog.Debug("AutoSave()");

            // Before the first Init completes, or while one is running, the flag is false and
            // nothing is written.
            if (!initialized)
            {
                BCLog.Debug("AutoSave cancelled, not yet initialized");
                return;
            }

            try
            {
                // General
                BCSettings.LogDebug = this.checkBoxLogDebug.Checked;
                // This runs only if the assignment above succeeded. Any exception skips the save
                // and is reported through BCActions.Error.
                BCSettings.AutoSave();
            }
            catch (Exception e)
            {
                BCActions.Error("Error in AutoSave: " + e.Message);
            }
        }
        #endregion

        #region Events


        private void buttonResetSettings_Click(object sender, EventArgs e)
        {
            // The application exits right after the reset without calling AutoSave, so the
            // checkbox state on this screen is not written over the reset values.
            BCSettings.Reset();
            BCActions.Exit();
        }

        private void buttonDonate_Click(object sender, EventArgs e)
        {
            // Starts an external program with a web address, then ends the application without
            // AutoSave, so a checkbox change is not stored.
            System.Diagnostics.Process.Start("OperaL.exe", "https://www.paypal.com/cgi-bin/webscr?cmd=_s-xclick&hosted_button_id=DONATE_BUTTON_ID_PLACEHOLDER");
            BCActions.Exit();
        }

        private void linkLabelBattClock_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("OperaL.exe", "http://project.example/BattClock.html");
            BCActions.Exit();
        }

        private void menuItemBack_Click(object sender, EventArgs e)
        {
            // Saves first because this instance is only hidden. The owner is passed on to the
            // index screen before it is shown.
            AutoSave();
            BCIndexForm.GetInstance().Owner = this.Owner;
            BCIndexForm.GetInstance().InitAndShow();
            this.Hide();
       }

        private void menuItemExit_Click(object sender, EventArgs e)
        {
            // AutoSave catches exceptions from the save itself, so a failed save still reaches
            // Exit.
            AutoSave();
            BCActions.Exit();
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            // Export is called before the AutoSave inside the Back handler, so it runs ahead of
            // writing the current checkbox value into BCSettings.
            BCSettings.Export();
            // Returns to the index screen the same way Back does, including its AutoSave.
            menuItemBack_Click(null, null);
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            // Exits without AutoSave, so the imported values are not overwritten by this form's
            // checkbox.
            BCSettings.Import();
            BCActions.Exit();
        }

        private void smartButtonBattClock_Click(object sender, EventArgs e)
        {
            // Like the donate button, this opens a web address in an external program and then
            // exits without saving.
            System.Diagnostics.Process.Start("OperaL.exe", "http://project.example/BattClock.html");
            BCActions.Exit();
        }

        #endregion
    }
}
