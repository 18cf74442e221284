/*
 * Shows the stored version string and offers a reset of all settings or a return to the index.
 * GetInstance hands out one shared form, forgotten when it closes; Init fills the version label
 * both when the form is built and on every InitAndShow. Previous passes its own owner on to
 * IndexForm before hiding, and both Exit and the reset end the program through Actions.Exit.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TouchLockAction
{
    /// <summary>
    /// About screen of the lock action settings: shows the stored version and resets all settings.
    /// </summary>
    public class AboutBoxForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuItemPrevious;
        private MenuItem menuItemExit;
        private Label labelCaption;
        private Label labelVersion;
        private SmartControl.SmartButton buttonResetSettings;

        static AboutBoxForm instance = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBoxForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemPrevious = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.labelCaption = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonResetSettings = new SmartControl.SmartButton();
            this.SuspendLayout();
            //
            // mainMenu1
            //
            this.mainMenu1.MenuItems.Add(this.menuItemPrevious);
            this.mainMenu1.MenuItems.Add(this.menuItemExit);
            //
            // menuItemPrevious
            //
            resources.ApplyResources(this.menuItemPrevious, "menuItemPrevious");
            this.menuItemPrevious.Click += new System.EventHandler(this.menuItemPrevious_Click);
            //
            // menuItemExit
            //
            resources.ApplyResources(this.menuItemExit, "menuItemExit");
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            //
            // labelCaption
            //
            this.labelCaption.BackColor = System.Drawing.Color.Black;
            this.labelCaption.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.Name = "labelCaption";
            //
            // labelVersion
            //
            this.labelVersion.BackColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.ForeColor = System.Drawing.Color.White;
            this.labelVersion.Name = "labelVersion";
            //
            // buttonResetSettings
            //
            this.buttonResetSettings.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            resources.ApplyResources(this.buttonResetSettings, "buttonResetSettings");
            this.buttonResetSettings.ForeColor = System.Drawing.Color.White;
            this.buttonResetSettings.Name = "buttonResetSettings";
            this.buttonResetSettings.Click += new System.EventHandler(this.buttonResetSettings_Click);
            //
            // AboutBoxForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Black;
            this.ControlBox = false;
            this.Controls.Add(this.buttonResetSettings);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelCaption);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "AboutBoxForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public AboutBoxForm()
        {
            InitializeComponent();

            Init();
        }

        private void Init()
        {
            try
            {
                // A failure here is reported through Actions.Error and leaves the label as
                // InitializeComponent set it.
                this.labelVersion.Text = Settings.Version;
            }
            catch (Exception e)
            {
                Actions.Error("Error in Init Form: " + e.Message);
            }
        }

        /// <summary>
        /// Initialize and show the form
        /// </summary>
        public void InitAndShow()
        {
            Init();
            this.Show();
        }

        public static AboutBoxForm GetInstance()
        {
            if (instance == null)
            {
                instance = new AboutBoxForm();
                // Clearing the field on close makes the next GetInstance build a new form rather
                // than hand back the closed one.
                instance.Closed += new System.EventHandler(OnFormInstanceClosed);
            }
            return instance;
        }

        private static void OnFormInstanceClosed(object sender, EventArgs args)
        {
            instance = null;
        }

        private void buttonResetSettings_Click(object sender, EventArgs e)
        {
            // Exits right after the reset, so no screen writes its values over it.
            Settings.Reset();
            Actions.Exit();
        }

        private void menuItemPrevious_Click(object sender, EventArgs e)
        {
            // Passes on this form's owner, not the form itself, so IndexForm keeps the owner this
            // form was given.
            IndexForm.GetInstance().Owner = this.Owner;
            IndexForm.GetInstance().InitAndShow();
            this.Hide();
        }

        private void menuItemExit_Click(object sender, EventArgs e)
        {
            Actions.Exit();
        }
    }
}
