/*
 * Shows a settings page for the proximity sensor and the lock and unlock commands, copying values
 * from Settings into its controls and writing them back. GetInstance hands out one shared instance
 * and drops it when the form closes; navigation hides the form instead, so the form and its state
 * are kept. Init loads the controls and starts a half-second timer that polls a per-user registry
 * value and shows the sensor reading live. Each menu item saves, opens the IndexForm or
 * KeyboardForm with the same owner, and hides this page.
 */
namespace TouchLockAction {
    using System;
    using Microsoft.Win32;
    using System.Drawing;
    using System.Windows.Forms;
    
    /// <summary>
    /// ProximityForm class.
    /// </summary>
    public class ProximityForm : Form {
        /// <summary>
        /// Shared across GetInstance calls; only the Closed handler resets it to null.
        /// </summary>
        private static ProximityForm instance = null;
        /// <summary>
        /// Opened once for the type, with write access. It is null when the key is absent, and the
        /// timer then reads nothing.
        /// </summary>
        private static RegistryKey statusKey = Registry.CurrentUser.OpenSubKey("Software\\VelvoTec\\Status", true);
        /// <summary>
        /// Holds the last reading shown. It starts at -1, the same as the registry default, so the
        /// label stays untouched while no reading exists.
        /// </summary>
        private int prevValue = -1;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.Label labelProximitySensorValue;
        private System.Windows.Forms.CheckBox checkBoxUseProximitySensor;
        private System.Windows.Forms.MenuItem menuItemIndex;
        private System.Windows.Forms.MenuItem menuItemNext;
        private System.Windows.Forms.Timer timerProximity;
        private System.Windows.Forms.NumericUpDown numericUpDownProximitySensorTime;
        private System.Windows.Forms.Label labelProximitySensorTime;
        private System.Windows.Forms.TextBox textBoxCmdProximityNear;
        private System.Windows.Forms.TextBox textBoxCmdProximityNotNear;
        private System.Windows.Forms.TextBox textBoxCmdProximityOnBluetooth;
        private System.Windows.Forms.Label labelNear;
        private System.Windows.Forms.Label labelNotNear;
        private System.Windows.Forms.Label labelOnBluetooth;
        private System.Windows.Forms.TextBox textBoxCmdLock;
        private System.Windows.Forms.Label labelCmdLock;
        private System.Windows.Forms.TextBox textBoxCmdUnlockCall;
        private System.Windows.Forms.Label labelUnlockCall;
        private System.Windows.Forms.TextBox textBoxCmdUnlockNoCall;
        private System.Windows.Forms.Label labelUnlockNoCall;
    
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
				components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region Windows Forms Designer generated code
        /// <summary>
        /// The main menu 
        /// </summary>
        private MainMenu mainMenu1;
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProximityForm));
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemIndex = new System.Windows.Forms.MenuItem();
            this.menuItemNext = new System.Windows.Forms.MenuItem();
            this.labelCaption = new System.Windows.Forms.Label();
            this.labelProximitySensorValue = new System.Windows.Forms.Label();
            this.checkBoxUseProximitySensor = new System.Windows.Forms.CheckBox();
            this.timerProximity = new System.Windows.Forms.Timer(this.components);
            this.numericUpDownProximitySensorTime = new System.Windows.Forms.NumericUpDown();
            this.labelProximitySensorTime = new System.Windows.Forms.Label();
            this.textBoxCmdProximityNear = new System.Windows.Forms.TextBox();
            this.textBoxCmdProximityNotNear = new System.Windows.Forms.TextBox();
            this.textBoxCmdProximityOnBluetooth = new System.Windows.Forms.TextBox();
            this.labelNear = new System.Windows.Forms.Label();
            this.labelNotNear = new System.Windows.Forms.Label();
            this.labelOnBluetooth = new System.Windows.Forms.Label();
            this.textBoxCmdLock = new System.Windows.Forms.TextBox();
            this.labelCmdLock = new System.Windows.Forms.Label();
            this.textBoxCmdUnlockCall = new System.Windows.Forms.TextBox();
            this.labelUnlockCall = new System.Windows.Forms.Label();
            this.textBoxCmdUnlockNoCall = new System.Windows.Forms.TextBox();
            this.labelUnlockNoCall = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuItemIndex);
            this.mainMenu1.MenuItems.Add(this.menuItemNext);
            // 
            // menuItemIndex
            // 
            resources.ApplyResources(this.menuItemIndex, "menuItemIndex");
            this.menuItemIndex.Click += new System.EventHandler(this.menuItemIndex_Click);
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
            // labelProximitySensorValue
            // 
            resources.ApplyResources(this.labelProximitySensorValue, "labelProximitySensorValue");
            this.labelProximitySensorValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labelProximitySensorValue.ForeColor = System.Drawing.Color.White;
            this.labelProximitySensorValue.Name = "labelProximitySensorValue";
            // 
            // checkBoxUseProximitySensor
            // 
            resources.ApplyResources(this.checkBoxUseProximitySensor, "checkBoxUseProximitySensor");
            this.checkBoxUseProximitySensor.BackColor = System.Drawing.Color.Black;
            this.checkBoxUseProximitySensor.ForeColor = System.Drawing.Color.White;
            this.checkBoxUseProximitySensor.Name = "checkBoxUseProximitySensor";
            // 
            // timerProximity
            // 
            this.timerProximity.Interval = 500;
            this.timerProximity.Tick += new System.EventHandler(this.timerProximity_Tick);
            // 
            // numericUpDownProximitySensorTime
            // 
            resources.ApplyResources(this.numericUpDownProximitySensorTime, "numericUpDownProximitySensorTime");
            this.numericUpDownProximitySensorTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownProximitySensorTime.ForeColor = System.Drawing.Color.White;
            this.numericUpDownProximitySensorTime.Increment = new decimal(new int[] {
                    500,
                    0,
                    0,
                    0});
            this.numericUpDownProximitySensorTime.Maximum = new decimal(new int[] {
                    99999999,
                    0,
                    0,
                    0});
            this.numericUpDownProximitySensorTime.Name = "numericUpDownProximitySensorTime";
            this.numericUpDownProximitySensorTime.Value = new decimal(new int[] {
                    5000,
                    0,
                    0,
                    0});
            // 
            // labelProximitySensorTime
            // 
            resources.ApplyResources(this.labelProximitySensorTime, "labelProximitySensorTime");
            this.labelProximitySensorTime.BackColor = System.Drawing.Color.Black;
            this.labelProximitySensorTime.ForeColor = System.Drawing.Color.White;
            this.labelProximitySensorTime.Name = "labelProximitySensorTime";
            // 
            // textBoxCmdProximityNear
            // 
            resources.ApplyResources(this.textBoxCmdProximityNear, "textBoxCmdProximityNear");
            this.textBoxCmdProximityNear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCmdProximityNear.ForeColor = System.Drawing.Color.White;
            this.textBoxCmdProximityNear.Name = "textBoxCmdProximityNear";
            // 
            // textBoxCmdProximityNotNear
            // 
            resources.ApplyResources(this.textBoxCmdProximityNotNear, "textBoxCmdProximityNotNear");
            this.textBoxCmdProximityNotNear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCmdProximityNotNear.ForeColor = System.Drawing.Color.White;
            this.textBoxCmdProximityNotNear.Name = "textBoxCmdProximityNotNear";
            // 
            // textBoxCmdProximityOnBluetooth
            // 
            resources.ApplyResources(this.textBoxCmdProximityOnBluetooth, "textBoxCmdProximityOnBluetooth");
            this.textBoxCmdProximityOnBluetooth.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCmdProximityOnBluetooth.ForeColor = System.Drawing.Color.White;
            this.textBoxCmdProximityOnBluetooth.Name = "textBoxCmdProximityOnBluetooth";
            // 
            // labelNear
            // 
            resources.ApplyResources(this.labelNear, "labelNear");
            this.labelNear.BackColor = System.Drawing.Color.Black;
            this.labelNear.ForeColor = System.Drawing.Color.White;
            this.labelNear.Name = "labelNear";
            // 
            // labelNotNear
            // 
            resources.ApplyResources(this.labelNotNear, "labelNotNear");
            this.labelNotNear.BackColor = System.Drawing.Color.Black;
            this.labelNotNear.ForeColor = System.Drawing.Color.White;
            this.labelNotNear.Name = "labelNotNear";
            // 
            // labelOnBluetooth
            // 
            resources.ApplyResources(this.labelOnBluetooth, "labelOnBluetooth");
            this.labelOnBluetooth.BackColor = System.Drawing.Color.Black;
            this.labelOnBluetooth.ForeColor = System.Drawing.Color.White;
            this.labelOnBluetooth.Name = "labelOnBluetooth";
            // 
            // textBoxCmdLock
            // 
            resources.ApplyResources(this.textBoxCmdLock, "textBoxCmdLock");
            this.textBoxCmdLock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCmdLock.ForeColor = System.Drawing.Color.White;
            this.textBoxCmdLock.Name = "textBoxCmdLock";
            // 
            // labelCmdLock
            // 
            resources.ApplyResources(this.labelCmdLock, "labelCmdLock");
            this.labelCmdLock.BackColor = System.Drawing.Color.Black;
            this.labelCmdLock.ForeColor = System.Drawing.Color.White;
            this.labelCmdLock.Name = "labelCmdLock";
            // 
            // textBoxCmdUnlockCall
            // 
            resources.ApplyResources(this.textBoxCmdUnlockCall, "textBoxCmdUnlockCall");
            this.textBoxCmdUnlockCall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCmdUnlockCall.ForeColor = System.Drawing.Color.White;
            this.textBoxCmdUnlockCall.Name = "textBoxCmdUnlockCall";
            // 
            // labelUnlockCall
            // 
            resources.ApplyResources(this.labelUnlockCall, "labelUnlockCall");
            this.labelUnlockCall.BackColor = System.Drawing.Color.Black;
            this.labelUnlockCall.ForeColor = System.Drawing.Color.White;
            this.labelUnlockCall.Name = "labelUnlockCall";
            // 
            // textBoxCmdUnlockNoCall
            // 
            resources.ApplyResources(this.textBoxCmdUnlockNoCall, "textBoxCmdUnlockNoCall");
            this.textBoxCmdUnlockNoCall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCmdUnlockNoCall.ForeColor = System.Drawing.Color.White;
            this.textBoxCmdUnlockNoCall.Name = "textBoxCmdUnlockNoCall";
            // 
            // labelUnlockNoCall
            // 
            resources.ApplyResources(this.labelUnlockNoCall, "labelUnlockNoCall");
            this.labelUnlockNoCall.BackColor = System.Drawing.Color.Black;
            this.labelUnlockNoCall.ForeColor = System.Drawing.Color.White;
            this.labelUnlockNoCall.Name = "labelUnlockNoCall";
            // 
            // ProximityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Black;
            this.ControlBox = false;
            this.Controls.Add(this.labelUnlockNoCall);
            this.Controls.Add(this.textBoxCmdUnlockNoCall);
            this.Controls.Add(this.labelUnlockCall);
            this.Controls.Add(this.textBoxCmdUnlockCall);
            this.Controls.Add(this.labelCmdLock);
            this.Controls.Add(this.textBoxCmdLock);
            this.Controls.Add(this.labelOnBluetooth);
            this.Controls.Add(this.labelNotNear);
            this.Controls.Add(this.labelNear);
            this.Controls.Add(this.textBoxCmdProximityOnBluetooth);
            this.Controls.Add(this.textBoxCmdProximityNotNear);
            this.Controls.Add(this.textBoxCmdProximityNear);
            this.Controls.Add(this.numericUpDownProximitySensorTime);
            this.Controls.Add(this.labelProximitySensorTime);
            this.Controls.Add(this.checkBoxUseProximitySensor);
            this.Controls.Add(this.labelProximitySensorValue);
            this.Controls.Add(this.labelCaption);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this.mainMenu1;
            this.Name = "ProximityForm";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProximityForm() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            // Init must run after InitializeComponent, because it fills controls that exist only
            // once the designer code has created them.
            Init();
        }
        
        /// <summary>
        /// Init form.
        /// </summary>
        private void Init() {
            // A failure here is reported through Actions.Error, and the controls after the failing
            // line, including the timer, are left as they were.
            try {
                this.checkBoxUseProximitySensor.Checked = Settings.UseProximity;
                this.numericUpDownProximitySensorTime.Text = Settings.Int2String(Settings.ProximitySensorTime);
                this.textBoxCmdProximityNear.Text = Settings.CmdProximityNear;
                this.textBoxCmdProximityNotNear.Text = Settings.CmdProximityNotNear;
                this.textBoxCmdProximityOnBluetooth.Text = Settings.CmdProximityOnBluetooth;
                this.textBoxCmdLock.Text = Settings.CmdLock;
                this.textBoxCmdUnlockCall.Text = Settings.CmdUnlockCall;
                this.textBoxCmdUnlockNoCall.Text = Settings.CmdUnlockNoCall;
                this.timerProximity.Enabled = true;
            } catch (Exception e) {
                Actions.Error("Error in Init Form: " + e.Message);
            }            
        }
        
        /// <summary>
        /// Init and show 
        /// </summary>
        public void InitAndShow() {
            // Reloads from Settings before each show, so values changed since construction appear;
            // a fresh instance has already run Init once in its constructor.
            Init();
            this.Show();
        }
        
        /// <summary>
        /// Get Instance (singleton)
        /// </summary>
        /// <returns>instance</returns>
        public static ProximityForm GetInstance() {
            // Creates the form on first use or after the previous one closed; the Closed handler
            // is attached only to new instances.
            if (instance == null) {
                instance = new ProximityForm();
                instance.Closed += new EventHandler(OnFormInstanceClosed);
            }
            return instance;
        }
        
        /// <summary>
        /// Form instance closed callback method.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="args">EventArgs</param>
        private static void OnFormInstanceClosed(object sender, EventArgs args) {
            // Clearing the field makes the next GetInstance build a new form instead of returning
            // the closed one.
            instance = null;
        }

        /// <summary>
        /// Autosave values.
        /// </summary>
        private void AutoSave() {
            Log.Debug("AutoSave()");

            try {
                // Every control is copied back before Settings.AutoSave is called, so the save
                // sees the whole page. An exception on any line skips the remaining lines,
                // including the save.
                Settings.UseProximity = this.checkBoxUseProximitySensor.Checked;
                Settings.ProximitySensorTime = Settings.NumericUpDown2Int(this.numericUpDownProximitySensorTime);
                Settings.CmdProximityNear = this.textBoxCmdProximityNear.Text;
                Settings.CmdProximityNotNear = this.textBoxCmdProximityNotNear.Text;
                Settings.CmdProximityOnBluetooth = this.textBoxCmdProximityOnBluetooth.Text;
                Settings.CmdLock = this.textBoxCmdLock.Text; 
                Settings.CmdUnlockCall = this.textBoxCmdUnlockCall.Text;
                Settings.CmdUnlockNoCall = this.textBoxCmdUnlockNoCall.Text;

                Settings.AutoSave();
            } catch (Exception e) {
                Actions.Error("Error in AutoSave: " + e.Message);
            }
        }

        /// <summary>
        /// Index event handler.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void menuItemIndex_Click(object sender, EventArgs e) {
            // Saves before leaving, passes this form's owner to the index page, then hides rather
            // than closes, keeping the shared instance for a later return.
            this.AutoSave();
            IndexForm.GetInstance().Owner = Owner;
            IndexForm.GetInstance().InitAndShow();
            this.Hide();
        }

        /// <summary>
        /// Next event handler.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void menuItemNext_Click(object sender, EventArgs e) {
            // Same flow as the index item, but moves on to the keyboard page.
            this.AutoSave();
            KeyboardForm.GetInstance().Owner = Owner;
            KeyboardForm.GetInstance().InitAndShow();
            this.Hide();
        }

        /// <summary>
        /// Timer event handler (on proximity sensor values).
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void timerProximity_Tick(object sender, EventArgs e) {
            // pre: nothing.
            if (statusKey == null) {
                // Without the status key there is nothing to poll, so every tick ends here.
                return;
            }
            
            // reg read
            int value = (int) statusKey.GetValue("ProximitySensor", -1);
            // Skipping unchanged readings avoids rewriting the label text on every 500 ms tick.
            if (value == prevValue) {
                return;
            }
            prevValue = value;
            this.labelProximitySensorValue.Text = value.ToString();
        }
    }
}
