using System;
using System.Windows.Forms;
using System.Drawing;

namespace TouchLockAction
{
    public partial class TAPIForm : Form
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private MainMenu mainMenu1;
        private CheckBox checkBoxUseTAPI;
        private CheckBox checkBoxUnlockWhenConnected;
        private CheckBox checkBoxInCallTweak;
        private CheckBox checkBoxLockWhenIncoming;
        private TextBox textBoxCommandCallIncoming;
        private Label labelIncoming;
        private Label labelConnected;
        private Label labelEnded;
        private TextBox textBoxCommandCallConnected;
        private TextBox textBoxCommandCallEnded;
        private MenuItem menuItemPrevious;
        private MenuItem menuItemNext;
        private Label labelCaption;
        private CheckBox checkBoxDetectBluetooth;
        private CheckBox checkBoxDetectBluetoothLightUnlock;
        private CheckBox checkBoxLockWhenIncomingKeysOnly;
        private CheckBox checkBoxHTCLockAPIWhenBluetoothActive;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TAPIForm));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemPrevious = new System.Windows.Forms.MenuItem();
            this.menuItemNext = new System.Windows.Forms.MenuItem();
            this.checkBoxUseTAPI = new System.Windows.Forms.CheckBox();
            this.checkBoxUnlockWhenConnected = new System.Windows.Forms.CheckBox();
            this.checkBoxInCallTweak = new System.Windows.Forms.CheckBox();
            this.checkBoxLockWhenIncoming = new System.Windows.Forms.CheckBox();
            this.textBoxCommandCallIncoming = new System.Windows.Forms.TextBox();
            this.labelIncoming = new System.Windows.Forms.Label();
            this.labelConnected = new System.Windows.Forms.Label();
            this.labelEnded = new System.Windows.Forms.Label();
            this.textBoxCommandCallConnected = new System.Windows.Forms.TextBox();
            this.textBoxCommandCallEnded = new System.Windows.Forms.TextBox();
            this.labelCaption = new System.Windows.Forms.Label();
            this.checkBoxDetectBluetooth = new System.Windows.Forms.CheckBox();
            this.checkBoxDetectBluetoothLightUnlock = new System.Windows.Forms.CheckBox();
            this.checkBoxLockWhenIncomingKeysOnly = new System.Windows.Forms.CheckBox();
            this.checkBoxHTCLockAPIWhenBluetoothActive = new System.Windows.Forms.CheckBox();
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
            // checkBoxUseTAPI
            // 
            resources.ApplyResources(this.checkBoxUseTAPI, "checkBoxUseTAPI");
            this.checkBoxUseTAPI.BackColor = System.Drawing.Color.Black;
            this.checkBoxUseTAPI.ForeColor = System.Drawing.Color.White;
            this.checkBoxUseTAPI.Name = "checkBoxUseTAPI";
            // 
            // checkBoxUnlockWhenConnected
            // 
            resources.ApplyResources(this.checkBoxUnlockWhenConnected, "checkBoxUnlockWhenConnected");
            this.checkBoxUnlockWhenConnected.BackColor = System.Drawing.Color.Black;
            this.checkBoxUnlockWhenConnected.ForeColor = System.Drawing.Color.White;
            this.checkBoxUnlockWhenConnected.Name = "checkBoxUnlockWhenConnected";
            // 
            // checkBoxInCallTweak
            // 
            resources.ApplyResources(this.checkBoxInCallTweak, "checkBoxInCallTweak");
            this.checkBoxInCallTweak.BackColor = System.Drawing.Color.Black;
            this.checkBoxInCallTweak.ForeColor = System.Drawing.Color.White;
            this.checkBoxInCallTweak.Name = "checkBoxInCallTweak";
            // 
            // checkBoxLockWhenIncoming
            // 
            resources.ApplyResources(this.checkBoxLockWhenIncoming, "checkBoxLockWhenIncoming");
            this.checkBoxLockWhenIncoming.BackColor = System.Drawing.Color.Black;
            this.checkBoxLockWhenIncoming.ForeColor = System.Drawing.Color.White;
            this.checkBoxLockWhenIncoming.Name = "checkBoxLockWhenIncoming";
            // 
            // textBoxCommandCallIncoming
            // 
            resources.ApplyResources(this.textBoxCommandCallIncoming, "textBoxCommandCallIncoming");
            this.textBoxCommandCallIncoming.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCommandCallIncoming.ForeColor = System.Drawing.Color.White;
            this.textBoxCommandCallIncoming.Name = "textBoxCommandCallIncoming";
            // 
            // labelIncoming
            // 
            resources.ApplyResources(this.labelIncoming, "labelIncoming");
            this.labelIncoming.ForeColor = System.Drawing.Color.White;
            this.labelIncoming.Name = "labelIncoming";
            // 
            // labelConnected
            // 
            resources.ApplyResources(this.labelConnected, "labelConnected");
            this.labelConnected.ForeColor = System.Drawing.Color.White;
            this.labelConnected.Name = "labelConnected";
            // 
            // labelEnded
            // 
            resources.ApplyResources(this.labelEnded, "labelEnded");
            this.labelEnded.ForeColor = System.Drawing.Color.White;
            this.labelEnded.Name = "labelEnded";
            // 
            // textBoxCommandCallConnected
            // 
            resources.ApplyResources(this.textBoxCommandCallConnected, "textBoxCommandCallConnected");
            this.textBoxCommandCallConnected.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCommandCallConnected.ForeColor = System.Drawing.Color.White;
            this.textBoxCommandCallConnected.Name = "textBoxCommandCallConnected";
            // 
            // textBoxCommandCallEnded
            // 
            resources.ApplyResources(this.textBoxCommandCallEnded, "textBoxCommandCallEnded");
            this.textBoxCommandCallEnded.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.textBoxCommandCallEnded.ForeColor = System.Drawing.Color.White;
            this.textBoxCommandCallEnded.Name = "textBoxCommandCallEnded";
            // 
            // labelCaption
            // 
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.BackColor = System.Drawing.Color.Black;
            this.labelCaption.ForeColor = System.Drawing.Color.White;
            this.labelCaption.Name = "labelCaption";
            // 
            // checkBoxDetectBluetooth
            // 
            resources.ApplyResources(this.checkBoxDetectBluetooth, "checkBoxDetectBluetooth");
            this.checkBoxDetectBluetooth.BackColor = System.Drawing.Color.Black;
            this.checkBoxDetectBluetooth.ForeColor = System.Drawing.Color.White;
            this.checkBoxDetectBluetooth.Name = "checkBoxDetectBluetooth";
            // 
            // checkBoxDetectBluetoothLightUnlock
            // 
            resources.ApplyResources(this.checkBoxDetectBluetoothLightUnlock, "checkBoxDetectBluetoothLightUnlock");
            this.checkBoxDetectBluetoothLightUnlock.BackColor = System.Drawing.Color.Black;
            this.checkBoxDetectBluetoothLightUnlock.ForeColor = System.Drawing.Color.White;
            this.checkBoxDetectBluetoothLightUnlock.Name = "checkBoxDetectBluetoothLightUnlock";
            // 
            // checkBoxLockWhenIncomingKeysOnly
            // 
            resources.ApplyResources(this.checkBoxLockWhenIncomingKeysOnly, "checkBoxLockWhenIncomingKeysOnly");
            this.checkBoxLockWhenIncomingKeysOnly.BackColor = System.Drawing.Color.Black;
            this.checkBoxLockWhenIncomingKeysOnly.ForeColor = System.Drawing.Color.White;
            this.checkBoxLockWhenIncomingKeysOnly.Name = "checkBoxLockWhenIncomingKeysOnly";
            // 
            // checkBoxHTCLockAPIWhenBluetoothActive
            // 
            resources.ApplyResources(this.checkBoxHTCLockAPIWhenBluetoothActive, "checkBoxHTCLockAPIWhenBluetoothActive");
            this.checkBoxHTCLockAPIWhenBluetoothActive.BackColor = System.Drawing.Color.Black;
            this.checkBoxHTCLockAPIWhenBluetoothActive.ForeColor = System.Drawing.Color.White;
            this.checkBoxHTCLockAPIWhenBluetoothActive.Name = "checkBoxHTCLockAPIWhenBluetoothActive";
            // 
            // TAPIForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Black;
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxHTCLockAPIWhenBluetoothActive);
            this.Controls.Add(this.checkBoxLockWhenIncomingKeysOnly);
            this.Controls.Add(this.checkBoxDetectBluetoothLightUnlock);
            this.Controls.Add(this.checkBoxDetectBluetooth);
            this.Controls.Add(this.labelCaption);
            this.Controls.Add(this.textBoxCommandCallEnded);
            this.Controls.Add(this.textBoxCommandCallConnected);
            this.Controls.Add(this.labelEnded);
            this.Controls.Add(this.labelConnected);
            this.Controls.Add(this.labelIncoming);
            this.Controls.Add(this.textBoxCommandCallIncoming);
            this.Controls.Add(this.checkBoxLockWhenIncoming);
            this.Controls.Add(this.checkBoxInCallTweak);
            this.Controls.Add(this.checkBoxUnlockWhenConnected);
            this.Controls.Add(this.checkBoxUseTAPI);
            this.ForeColor = System.Drawing.Color.White;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "TAPIForm";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
