/*
 * Implements a settings page that mirrors a group of values held by Settings. Init copies those
 * values into the controls, and AutoSave copies them back and persists them. GetInstance keeps one
 * shared form, which is dropped only when the form is closed. The Previous and Next menu items
 * save first, then show the index or about form with the same owner and hide this one.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace TouchLockAction
{

    public partial class OtherSettingsForm : Form
    {


        public OtherSettingsForm()
        {
            InitializeComponent();

            // Runs after InitializeComponent, because it writes into the controls that method
            // creates.
            Init();
        }

        private void Init()
        {
            try
            {
                checkBoxLogDebug.Checked = Settings.LogDebug;
                checkBoxSuspendOnBacklightOff.Checked = Settings.SuspendOnBacklightOff;
                checkBoxAutoLockOnPowerOn.Checked = Settings.AutoLockOnPowerOn;
                checkBoxLockTouchPanelOnly.Checked = Settings.LockTouchPanelOnly;
                checkBoxUnlockOnACPower.Checked = Settings.UnlockOnACPower;

                // Numbers are set as text made by Settings.Int2String; the designer caps the beep
                // and vibrate controls at 2 and sets the LED control's range to -1..900000.
                numericUpDownBeepsLock.Text = Settings.Int2String(Settings.BeepsLock);
                numericUpDownBeepsUnlock.Text = Settings.Int2String(Settings.BeepsUnlock);
                numericUpDownVibratesLock.Text = Settings.Int2String(Settings.VibratesLock);
                numericUpDownVibratesUnlock.Text = Settings.Int2String(Settings.VibratesUnlock);
                numericUpDownSuspendTimeOutPowerOn.Text = Settings.Int2String(Settings.SuspendTimeOutPowerOn);
                numericUpDownLEDNumber.Text = Settings.Int2String(Settings.LedNumber);
            }
            catch (Exception ex)
            {
                // A failure is reported rather than thrown, so the form still opens, keeping
                // whichever values were copied before the error.
                Actions.Error("Error in Init Form: " + ex.Message);
            }
        }

        public void InitAndShow()
        {
            // Reloads from Settings because a hidden, reused instance may still show older values.
            Init();
            Show();
        }


        static OtherSettingsForm instance;

        public static OtherSettingsForm GetInstance()
        {
            if (OtherSettingsForm.instance == null)
            {
                OtherSettingsForm.instance = new OtherSettingsForm();
                // Clearing the field on Closed makes the next call build a fresh form; Hide does
                // not raise Closed, so a hidden form is reused.
                OtherSettingsForm.instance.Closed += new EventHandler(OnFormInstanceClosed);
            }
            return OtherSettingsForm.instance;
        }

        private static void OnFormInstanceClosed(Object sender, EventArgs args)
        {
            instance = null;
        }

        private void AutoSave()
        {
            Log.Debug("AutoSave()");
            try
            {
                Settings.LogDebug = checkBoxLogDebug.Checked;
                Settings.SuspendOnBacklightOff = checkBoxSuspendOnBacklightOff.Checked;
                Settings.AutoLockOnPowerOn = checkBoxAutoLockOnPowerOn.Checked;
                Settings.LockTouchPanelOnly = checkBoxLockTouchPanelOnly.Checked;
                Settings.UnlockOnACPower = checkBoxUnlockOnACPower.Checked;

                Settings.BeepsLock = Settings.NumericUpDown2Int(numericUpDownBeepsLock);
                Settings.BeepsUnlock = Settings.NumericUpDown2Int(numericUpDownBeepsUnlock);
                Settings.VibratesLock = Settings.NumericUpDown2Int(numericUpDownVibratesLock);
                Settings.VibratesUnlock = Settings.NumericUpDown2Int(numericUpDownVibratesUnlock);
                Settings.SuspendTimeOutPowerOn = Settings.NumericUpDown2Int(numericUpDownSuspendTimeOutPowerOn);
                Settings.LedNumber = Settings.NumericUpDown2Int(numericUpDownLEDNumber);
                // Runs only if every assignment above succeeded; after an exception, earlier
                // fields stay changed but nothing is persisted.
                Settings.AutoSave();
            }
            catch (Exception ex)
            {
                Actions.Error("Error in AutoSave: " + ex.Message);
            }
        }

        private void menuItemPrevious_Click(object sender, EventArgs e)
        {
            // Saves before switching so the next form reads current values.
            AutoSave();
            IndexForm form = IndexForm.GetInstance();
            form.Owner = Owner;
            form.InitAndShow();
            // Hides instead of closing, so the singleton survives for later navigation.
            this.Hide();
        }

        private void menuItemNext_Click(object sender, EventArgs e)
        {
            AutoSave();
            AboutBoxForm form = AboutBoxForm.GetInstance(); 
            form.Owner = Owner;
            form.InitAndShow();
            this.Hide();
        }
    }
}
