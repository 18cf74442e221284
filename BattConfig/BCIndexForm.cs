/*
 * Implements a single-instance menu form whose four buttons each open another settings form, pass
 * it this form's owner, and hide this form. GetInstance creates the form on first use, and the
 * close handler clears the static reference so the next call builds a new one. The two menu items
 * behave differently once the two-argument InitAndShow has stored a back form. With none,
 * menuItemAbout opens the about box and menuItemExit exits. With one, menuItemAbout reopens that
 * form and menuItemExit opens the content form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BattConfig
{ 
   public class BCIndexForm : System.Windows.Forms.Form, BCIForm
    {
       private System.ComponentModel.IContainer components;
       private MainMenu mainMenu1;
       private SmartControl.SmartButton buttonContent;
       private SmartControl.SmartButton buttonLocation;
       private SmartControl.SmartButton buttonColors;
       private MenuItem menuItemAbout;
       private MenuItem menuItemExit;
       private SmartControl.SmartButton buttonSeparators;

        /// <summary>
        /// Shared single instance, reset to null by OnFormInstanceClosed when the form closes.
        /// </summary>
        static BCIndexForm instance = null;

        /// <summary>
        /// Static, so a back form stored by one InitAndShow call outlives the instance that stored
        /// it, and the parameterless InitAndShow never clears it.
        /// </summary>
        static BCIForm backForm = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCIndexForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemAbout = new System.Windows.Forms.MenuItem();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.buttonSeparators = new SmartControl.SmartButton();
            this.buttonColors = new SmartControl.SmartButton();
            this.buttonLocation = new SmartControl.SmartButton();
            this.buttonContent = new SmartControl.SmartButton();
            this.SuspendLayout();
            //
            // mainMenu1
            //
            this.mainMenu1.MenuItems.Add(this.menuItemAbout);
            this.mainMenu1.MenuItems.Add(this.menuItemExit);
            //
            // menuItemAbout
            //
            resources.ApplyResources(this.menuItemAbout, "menuItemAbout");
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            //
            // menuItemExit
            //
            resources.ApplyResources(this.menuItemExit, "menuItemExit");
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            //
            // buttonSeparators
            //
            resources.ApplyResources(this.buttonSeparators, "buttonSeparators");
            this.buttonSeparators.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonSeparators.ForeColor = System.Drawing.Color.White;
            this.buttonSeparators.Name = "buttonSeparators";
            this.buttonSeparators.Click += new System.EventHandler(this.buttonSeparators_Click);
            //
            // buttonColors
            //
            resources.ApplyResources(this.buttonColors, "buttonColors");
            this.buttonColors.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonColors.ForeColor = System.Drawing.Color.White;
            this.buttonColors.Name = "buttonColors";
            this.buttonColors.Click += new System.EventHandler(this.buttonColors_Click);
            //
            // buttonLocation
            //
            resources.ApplyResources(this.buttonLocation, "buttonLocation");
            this.buttonLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonLocation.ForeColor = System.Drawing.Color.White;
            this.buttonLocation.Name = "buttonLocation";
            this.buttonLocation.Click += new System.EventHandler(this.buttonLocation_Click);
            //
            // buttonContent
            //
            resources.ApplyResources(this.buttonContent, "buttonContent");
            this.buttonContent.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.buttonContent.ForeColor = System.Drawing.Color.White;
            this.buttonContent.Name = "buttonContent";
            this.buttonContent.Click += new System.EventHandler(this.buttonContent_Click);
            //
            // BCIndexForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Black;
            this.ControlBox = false;
            this.Controls.Add(this.buttonSeparators);
            this.Controls.Add(this.buttonColors);
            this.Controls.Add(this.buttonLocation);
            this.Controls.Add(this.buttonContent);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "BCIndexForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public BCIndexForm()
        {
            InitializeComponent();

            Init();
        }

        private void Init()
        {
        }

        /// <summary>
        /// Initialize and show the form
        /// </summary>
        public void InitAndShow()
        {
            Init();
            this.Show();
        }

        /// <summary>
        /// Initialize and show the form
        /// </summary>
        public void InitAndShow(string text, BCIForm form)
        {
            menuItemAbout.Text = text;
            // Relabeled because, with a back form set, menuItemExit_Click opens the content form
            // instead of exiting.
            menuItemExit.Text = "Content";
            backForm = form;
            Init();
            this.Show();
        }

        public static BCIndexForm GetInstance()
        {
            if (instance == null)
            {
                instance = new BCIndexForm();
                // The handler is attached once per new instance, so a closed form is never
                // returned again.
                instance.Closed += new System.EventHandler(OnFormInstanceClosed);
            }
            return instance;
        }

        private static void OnFormInstanceClosed(object sender, EventArgs args)
        {
            instance = null;
        }


        #region Events

        private void buttonContent_Click(object sender, EventArgs e)
        {
            // Owner is copied before showing, so the next form gets the same owner as this one;
            // the other handlers follow the same order.
            BCContentForm.GetInstance().Owner = this.Owner;
            BCContentForm.GetInstance().InitAndShow();
            this.Hide();
        }

        private void buttonLocation_Click(object sender, EventArgs e)
        {
            BCLocationForm.GetInstance().Owner = this.Owner;
            BCLocationForm.GetInstance().InitAndShow();
            this.Hide();
        }

        private void buttonColors_Click(object sender, EventArgs e)
        {
            BCColorsForm.GetInstance().Owner = this.Owner;
            BCColorsForm.GetInstance().InitAndShow();
            this.Hide();
        }

        private void buttonSeparators_Click(object sender, EventArgs e)
        {
            BCSeparatorsForm.GetInstance().Owner = this.Owner;
            BCSeparatorsForm.GetInstance().InitAndShow();
            this.Hide();
        }

        private void menuItemAbout_Click(object sender, EventArgs e)
        {
            BCAboutBoxForm.GetInstance().Owner = this.Owner;
            if (backForm == null)
            {
                BCAboutBoxForm.GetInstance().InitAndShow();
            }
            else
            {
                backForm.InitAndShow();
            }

            this.Hide();
       }

        private void menuItemExit_Click(object sender, EventArgs e)
        {
            // Without a back form this item ends the program; otherwise it navigates to the
            // content form, matching the label set in InitAndShow.
            if (backForm == null)
            {
                BCActions.Exit();
            }
            else
            {
                BCContentForm.GetInstance().Owner = this.Owner;
                BCContentForm.GetInstance().InitAndShow();
                this.Hide();
            }
        }
        #endregion
    }
}
