/*
 * Acts as one page of a paged settings dialog that edits call-related options held in the static
 * Settings class. GetInstance keeps a single shared form, and the constructor and InitAndShow both
 * fill the controls from Settings through Init. The Previous and Next menu items first write the
 * controls back through AutoSave, then hand the current Owner to the neighbouring page, show it
 * and hide this one.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;   

namespace TouchLockAction
{
    public partial class TAPIForm : Form
    {
        /// <summary>
        /// Shared by GetInstance and cleared by OnFormInstanceClosed, so a closed form is never
        /// handed out again.
        /// </summary>
        private static TAPIForm instance;

        public TAPIForm()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Any exception is reported through Actions.Error instead of being thrown, so controls
        /// after the failing line keep their designer defaults.
        /// </summary>
        private void Init()
        {
            try
            {
                checkBoxUseTAPI.Checked = Settings.UseTAPI;
                checkBoxUnlockWhenConnected.Checked = Settings.UnlockWhenConnected;
                checkBoxInCallTweak.Checked = Settings.InCallTweak;
                checkBoxLockWhenIncoming.Checked = Settings.LockWhenIncoming;
                checkBoxLockWhenIncomingKeysOnly.Checked = Settings.LockWhenIncomingKeysOnly;
                checkBoxDetectBluetooth.Checked = Settings.DetectBluetooth;
                checkBoxDetectBluetoothLightUnlock.Checked = Settings.DetectBluetoothLightUnlock;
                checkBoxHTCLockAPIWhenBluetoothActive.Checked = Settings.HTCLockAPIWhenBluetoothActive;
                textBoxCommandCallIncoming.Text = Settings.CommandCallIncoming;
                textBoxCommandCallConnected.Text = Settings.CommandCallConnected;
                textBoxCommandCallEnded.Text = Settings.CommandCallEnded;
            }
            catch (Exception ex)
            {
                Actions.Error("Error in Init Form: " + ex.Message);
            }
        }

        /// <summary>
        /// Running Init again before Show lets a hidden, reused instance pick up settings changed
        /// since it was built.
        /// </summary>
        public void InitAndShow()
        {
            Init();
            this.Show();
        }

        public static TAPIForm GetInstance()
        {
            if (instance == null)
            {
                instance = new TAPIForm();
                // Hiding does not raise Closed, so a page hidden during navigation stays cached
                // and is reused.
                instance.Closed += OnFormInstanceClosed;
            }
 
            return instance;
        }
        
        static void OnFormInstanceClosed(object sender, EventArgs args)
        {
            instance = null;
        }
       
        /// <summary>
        /// Writes every control back to Settings, then calls Settings.AutoSave; a failure is only
        /// reported, and any assignments made before it stay in place.
        /// </summary>
        private void AutoSave()
        {
            Log.Debug("AutoSave()");
            try
            {
                Settings.UseTAPI = checkBoxUseTAPI.Checked;
                Settings.UnlockWhenConnected = checkBoxUnlockWhenConnected.Checked;
                Settings.InCallTweak = checkBoxInCallTweak.Checked;
                Settings.LockWhenIncoming = checkBoxLockWhenIncoming.Checked;
                Settings.LockWhenIncomingKeysOnly = checkBoxLockWhenIncomingKeysOnly.Checked;
                Settings.DetectBluetooth = checkBoxDetectBluetooth.Checked;
                Settings.DetectBluetoothLightUnlock = checkBoxDetectBluetoothLightUnlock.Checked;
                Settings.HTCLockAPIWhenBluetoothActive = checkBoxHTCLockAPIWhenBluetoothActive.Checked;
                Settings.CommandCallIncoming = textBoxCommandCallIncoming.Text;
                Settings.CommandCallConnected = textBoxCommandCallConnected.Text;
                Settings.CommandCallEnded = textBoxCommandCallEnded.Text;
                Settings.AutoSave();
            }
            catch (Exception ex)
            {
                Actions.Error("Error in AutoSave: " + ex.Message);
            }
        }

        private void menuItemPrevious_Click(object sender, EventArgs e)
        {
            AutoSave();
            // The owner is passed along before showing, so each page in the chain shares the same
            // owner.
            IndexForm.GetInstance().Owner = this.Owner;
            IndexForm.GetInstance().InitAndShow();
            // Hide rather than Close keeps this instance alive for the next GetInstance call.
            Hide();
        }

        private void menuItemNext_Click(object sender, EventArgs e)
        {
            AutoSave();
            SIPForm.GetInstance().Owner = this.Owner;
            SIPForm.GetInstance().InitAndShow();
            Hide();
        }
    }
}
