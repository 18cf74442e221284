/*
 * Start page with only Exit and Next: Exit ends the program through Actions.Exit, and Next shows
 * IndexForm with this form as its owner and then hides itself. The constructor registers every
 * instance in the static field and hooks the close handler, so GetInstance only needs to
 * construct.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TouchLockAction
{
    /// <summary>
    /// Start screen: the form Program.Main runs. Its constructor makes it the instance, so
    /// IndexForm's Previous returns to the running form.
    /// </summary>
    public class TouchLockActionForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuItemExit;
        private MenuItem menuItemNext;
        private Label labelCaption;

        static TouchLockActionForm instance = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TouchLockActionForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.menuItemNext = new System.Windows.Forms.MenuItem();
            this.labelCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // mainMenu1
            //
            this.mainMenu1.MenuItems.Add(this.menuItemExit);
            this.mainMenu1.MenuItems.Add(this.menuItemNext);
            //
            // menuItemExit
            //
            resources.ApplyResources(this.menuItemExit, "menuItemExit");
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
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
            // TouchLockActionForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Black;
            this.ControlBox = false;
            this.Controls.Add(this.labelCaption);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "TouchLockActionForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public TouchLockActionForm()
        {
            InitializeComponent();

            instance = this;
            // Subscribed here rather than in GetInstance, so a form built directly with new is
            // also forgotten when it closes.
            this.Closed += new System.EventHandler(OnFormInstanceClosed);

            Init();
        }

        /// <summary>
        /// Empty, so InitAndShow on this page only shows the form.
        /// </summary>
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

        public static TouchLockActionForm GetInstance()
        {
            if (instance == null)
            {
                instance = new TouchLockActionForm();
            }
            return instance;
        }

        private static void OnFormInstanceClosed(object sender, EventArgs args)
        {
            instance = null;
        }

        private void menuItemExit_Click(object sender, EventArgs e)
        {
            Actions.Exit();
        }

        private void menuItemNext_Click(object sender, EventArgs e)
        {
            // Unlike the other pages, passes itself as the owner, so the start form owns the pages
            // opened from it.
            IndexForm.GetInstance().Owner = this;
            IndexForm.GetInstance().InitAndShow();
            this.Hide();
        }
    }
}
