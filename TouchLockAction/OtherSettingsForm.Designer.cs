namespace TouchLockAction {

    partial class OtherSettingsForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OtherSettingsForm));
            this.checkBoxLogDebug = new System.Windows.Forms.CheckBox();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemPrevious = new System.Windows.Forms.MenuItem();
            this.menuItemNext = new System.Windows.Forms.MenuItem();
            this.labelSuspendTimeOutPowerOn = new System.Windows.Forms.Label();
            this.numericUpDownSuspendTimeOutPowerOn = new System.Windows.Forms.NumericUpDown();
            this.checkBoxSuspendOnBacklightOff = new System.Windows.Forms.CheckBox();
            this.labelVibratesLock = new System.Windows.Forms.Label();
            this.numericUpDownVibratesUnlock = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownVibratesLock = new System.Windows.Forms.NumericUpDown();
            this.checkBoxAutoLockOnPowerOn = new System.Windows.Forms.CheckBox();
            this.checkBoxUnlockOnACPower = new System.Windows.Forms.CheckBox();
            this.checkBoxLockTouchPanelOnly = new System.Windows.Forms.CheckBox();
            this.labelCaption = new System.Windows.Forms.Label();
            this.labelLEDNumber = new System.Windows.Forms.Label();
            this.numericUpDownLEDNumber = new System.Windows.Forms.NumericUpDown();
            this.labelBeepsLock = new System.Windows.Forms.Label();
            this.numericUpDownBeepsUnlock = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownBeepsLock = new System.Windows.Forms.NumericUpDown();
            this.SuspendLayout();
            // 
            // checkBoxLogDebug
            // 
            resources.ApplyResources(this.checkBoxLogDebug, "checkBoxLogDebug");
            this.checkBoxLogDebug.BackColor = System.Drawing.Color.Black;
            this.checkBoxLogDebug.ForeColor = System.Drawing.Color.White;
            this.checkBoxLogDebug.Name = "checkBoxLogDebug";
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
            // labelSuspendTimeOutPowerOn
            // 
            resources.ApplyResources(this.labelSuspendTimeOutPowerOn, "labelSuspendTimeOutPowerOn");
            this.labelSuspendTimeOutPowerOn.BackColor = System.Drawing.Color.Black;
            this.labelSuspendTimeOutPowerOn.ForeColor = System.Drawing.Color.White;
            this.labelSuspendTimeOutPowerOn.Name = "labelSuspendTimeOutPowerOn";
            // 
            // numericUpDownSuspendTimeOutPowerOn
            // 
            resources.ApplyResources(this.numericUpDownSuspendTimeOutPowerOn, "numericUpDownSuspendTimeOutPowerOn");
            this.numericUpDownSuspendTimeOutPowerOn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownSuspendTimeOutPowerOn.ForeColor = System.Drawing.Color.White;
            this.numericUpDownSuspendTimeOutPowerOn.Maximum = new decimal(new int[] {
            900000,
            0,
            0,
            0});
            this.numericUpDownSuspendTimeOutPowerOn.Name = "numericUpDownSuspendTimeOutPowerOn";
            this.numericUpDownSuspendTimeOutPowerOn.Value = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            // 
            // checkBoxSuspendOnBacklightOff
            // 
            resources.ApplyResources(this.checkBoxSuspendOnBacklightOff, "checkBoxSuspendOnBacklightOff");
            this.checkBoxSuspendOnBacklightOff.BackColor = System.Drawing.Color.Black;
            this.checkBoxSuspendOnBacklightOff.ForeColor = System.Drawing.Color.White;
            this.checkBoxSuspendOnBacklightOff.Name = "checkBoxSuspendOnBacklightOff";
            // 
            // labelVibratesLock
            // 
            resources.ApplyResources(this.labelVibratesLock, "labelVibratesLock");
            this.labelVibratesLock.BackColor = System.Drawing.Color.Black;
            this.labelVibratesLock.ForeColor = System.Drawing.Color.White;
            this.labelVibratesLock.Name = "labelVibratesLock";
            // 
            // numericUpDownVibratesUnlock
            // 
            resources.ApplyResources(this.numericUpDownVibratesUnlock, "numericUpDownVibratesUnlock");
            this.numericUpDownVibratesUnlock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownVibratesUnlock.ForeColor = System.Drawing.Color.White;
            this.numericUpDownVibratesUnlock.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownVibratesUnlock.Name = "numericUpDownVibratesUnlock";
            // 
            // numericUpDownVibratesLock
            // 
            resources.ApplyResources(this.numericUpDownVibratesLock, "numericUpDownVibratesLock");
            this.numericUpDownVibratesLock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownVibratesLock.ForeColor = System.Drawing.Color.White;
            this.numericUpDownVibratesLock.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownVibratesLock.Name = "numericUpDownVibratesLock";
            // 
            // checkBoxAutoLockOnPowerOn
            // 
            resources.ApplyResources(this.checkBoxAutoLockOnPowerOn, "checkBoxAutoLockOnPowerOn");
            this.checkBoxAutoLockOnPowerOn.BackColor = System.Drawing.Color.Black;
            this.checkBoxAutoLockOnPowerOn.ForeColor = System.Drawing.Color.White;
            this.checkBoxAutoLockOnPowerOn.Name = "checkBoxAutoLockOnPowerOn";
            // 
            // checkBoxUnlockOnACPower
            // 
            resources.ApplyResources(this.checkBoxUnlockOnACPower, "checkBoxUnlockOnACPower");
            this.checkBoxUnlockOnACPower.BackColor = System.Drawing.Color.Black;
            this.checkBoxUnlockOnACPower.ForeColor = System.Drawing.Color.White;
            this.checkBoxUnlockOnACPower.Name = "checkBoxUnlockOnACPower";
            // 
            // checkBoxLockTouchPanelOnly
            // 
            resources.ApplyResources(this.checkBoxLockTouchPanelOnly, "checkBoxLockTouchPanelOnly");
            this.checkBoxLockTouchPanelOnly.BackColor = System.Drawing.Color.Black;
            this.checkBoxLockTouchPanelOnly.ForeColor = System.Drawing.Color.White;
            this.checkBoxLockTouchPanelOnly.Name = "checkBoxLockTouchPanelOnly";
            // 
            // labelCaption
            // 
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.BackColor = System.Drawing.Color.Black;
            this.labelCaption.ForeColor = System.Drawing.Color.White;
            this.labelCaption.Name = "labelCaption";
            // 
            // labelLEDNumber
            // 
            resources.ApplyResources(this.labelLEDNumber, "labelLEDNumber");
            this.labelLEDNumber.BackColor = System.Drawing.Color.Black;
            this.labelLEDNumber.ForeColor = System.Drawing.Color.White;
            this.labelLEDNumber.Name = "labelLEDNumber";
            // 
            // numericUpDownLEDNumber
            // 
            resources.ApplyResources(this.numericUpDownLEDNumber, "numericUpDownLEDNumber");
            this.numericUpDownLEDNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownLEDNumber.ForeColor = System.Drawing.Color.White;
            this.numericUpDownLEDNumber.Maximum = new decimal(new int[] {
            900000,
            0,
            0,
            0});
            this.numericUpDownLEDNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericUpDownLEDNumber.Name = "numericUpDownLEDNumber";
            this.numericUpDownLEDNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            // 
            // labelBeepsLock
            // 
            resources.ApplyResources(this.labelBeepsLock, "labelBeepsLock");
            this.labelBeepsLock.BackColor = System.Drawing.Color.Black;
            this.labelBeepsLock.ForeColor = System.Drawing.Color.White;
            this.labelBeepsLock.Name = "labelBeepsLock";
            // 
            // numericUpDownBeepsUnlock
            // 
            resources.ApplyResources(this.numericUpDownBeepsUnlock, "numericUpDownBeepsUnlock");
            this.numericUpDownBeepsUnlock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownBeepsUnlock.ForeColor = System.Drawing.Color.White;
            this.numericUpDownBeepsUnlock.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownBeepsUnlock.Name = "numericUpDownBeepsUnlock";
            // 
            // numericUpDownBeepsLock
            // 
            resources.ApplyResources(this.numericUpDownBeepsLock, "numericUpDownBeepsLock");
            this.numericUpDownBeepsLock.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.numericUpDownBeepsLock.ForeColor = System.Drawing.Color.White;
            this.numericUpDownBeepsLock.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numericUpDownBeepsLock.Name = "numericUpDownBeepsLock";
            // 
            // OtherSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.Black;
            this.ControlBox = false;
            this.Controls.Add(this.labelBeepsLock);
            this.Controls.Add(this.numericUpDownBeepsUnlock);
            this.Controls.Add(this.numericUpDownBeepsLock);
            this.Controls.Add(this.numericUpDownLEDNumber);
            this.Controls.Add(this.labelLEDNumber);
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.labelVibratesLock);
            this.Controls.Add(this.numericUpDownVibratesUnlock);
            this.Controls.Add(this.numericUpDownVibratesLock);
            this.Controls.Add(this.checkBoxAutoLockOnPowerOn);
            this.Controls.Add(this.checkBoxUnlockOnACPower);
            this.Controls.Add(this.checkBoxLockTouchPanelOnly);
            this.Controls.Add(this.checkBoxSuspendOnBacklightOff);
            this.Controls.Add(this.numericUpDownSuspendTimeOutPowerOn);
            this.Controls.Add(this.labelSuspendTimeOutPowerOn);
            this.Controls.Add(this.checkBoxLogDebug);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "OtherSettingsForm";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxLogDebug;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label labelSuspendTimeOutPowerOn;
        private System.Windows.Forms.NumericUpDown numericUpDownSuspendTimeOutPowerOn;
        private System.Windows.Forms.MenuItem menuItemPrevious;
        private System.Windows.Forms.MenuItem menuItemNext;
        private System.Windows.Forms.CheckBox checkBoxSuspendOnBacklightOff;
        private System.Windows.Forms.Label labelVibratesLock;
        private System.Windows.Forms.NumericUpDown numericUpDownVibratesUnlock;
        private System.Windows.Forms.NumericUpDown numericUpDownVibratesLock;
        private System.Windows.Forms.CheckBox checkBoxAutoLockOnPowerOn;
        private System.Windows.Forms.CheckBox checkBoxUnlockOnACPower;
        private System.Windows.Forms.CheckBox checkBoxLockTouchPanelOnly;
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.Label labelLEDNumber;
        private System.Windows.Forms.NumericUpDown numericUpDownLEDNumber;
        private System.Windows.Forms.Label labelBeepsLock;
        private System.Windows.Forms.NumericUpDown numericUpDownBeepsUnlock;
        private System.Windows.Forms.NumericUpDown numericUpDownBeepsLock;

    }
}
