/*
 * A settings page for keyboard-slider and lock options. Init copies the stored Settings values
 * into the check boxes and text boxes. AutoSave writes them back whenever the Previous or Next
 * menu item moves to another page. A 500 ms timer polls a registry value and shows whether the
 * slide-out keyboard is in, out or unknown. One shared instance is handed out by GetInstance and
 * reused while hidden, and each page switch sets the next form's Owner to this form's Owner, then
 * shows that form and hides this one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TouchLockAction {
public class KeyboardForm : Form {
	/// <summary>
	/// Shared instance returned by GetInstance; OnFormInstanceClosed sets it back to null, so the
	/// next call builds a new form.
	/// </summary>
	static KeyboardForm instance = null;
	/// <summary>
	/// Opened once for the whole class with write access; if the key does not exist OpenSubKey
	/// returns null and timerKeyboard_Tick returns at once.
	/// </summary>
	static RegistryKey keyboardKey = Registry.LocalMachine.OpenSubKey (@"System\CurrentControlSet\Keypad", true);
	/// <summary>
	/// Last reading shown in labelKeyboardPosition; it starts at -2, which is not 0, 1 or the -1
	/// default, so the first tick normally sets the label.
	/// </summary>
	int prevKeyboard = -2;

	System.ComponentModel.IContainer components;
	MainMenu mainMenu1;
	MenuItem menuItemPrevious;
	MenuItem menuItemNext;
	CheckBox checkBoxSliderOutDisablesLockMode;
	CheckBox checkBoxSuspendOnSliderIn;
	CheckBox checkBoxUseSlider;
	Label labelCaption;
	Label labelKeyboardPosition;
	Timer timerKeyboard;
	Label labelOut;
	Label labelIn;
	Label labelUnknown;
	Label labelUnlocked;
	TextBox textBoxUnlockedKeys;
	CheckBox checkBoxHTCLockAPI;
	Label labelUnlockSequence;
	TextBox textBoxUnlockKeySequence;
	CheckBox checkBoxKeepAliveAlways;
	CheckBox checkBoxDoubleTouchPanelLock;
	CheckBox checkBoxEnableInputAtSuspend;

	public KeyboardForm () {
		InitializeComponent ();
		Init ();
	}

	protected override void Dispose (bool disposing) {
		if (disposing && components != null) {
			components.Dispose ();
		}
		base.Dispose (disposing);
	}

	/// <summary>
	/// Text, layout and sizes come from the form's resources, keyed by each control's name, while
	/// colours and event handlers are set here in code.
	/// </summary>
	void InitializeComponent () {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (KeyboardForm));
		components = new System.ComponentModel.Container ();
		mainMenu1 = new MainMenu ();
		menuItemPrevious = new MenuItem ();
		menuItemNext = new MenuItem ();
		checkBoxSliderOutDisablesLockMode = new CheckBox ();
		checkBoxSuspendOnSliderIn = new CheckBox ();
		checkBoxUseSlider = new CheckBox ();
		labelCaption = new Label ();
		labelKeyboardPosition = new Label ();
		// Created with the components container, so Dispose(true) disposes it with the form; it
		// stays off until Init enables it.
		timerKeyboard = new Timer (components);
		labelOut = new Label ();
		labelIn = new Label ();
		labelUnknown = new Label ();
		labelUnlocked = new Label ();
		textBoxUnlockedKeys = new TextBox ();
		checkBoxHTCLockAPI = new CheckBox ();
		labelUnlockSequence = new Label ();
		textBoxUnlockKeySequence = new TextBox ();
		checkBoxKeepAliveAlways = new CheckBox ();
		checkBoxDoubleTouchPanelLock = new CheckBox ();
		checkBoxEnableInputAtSuspend = new CheckBox ();
		SuspendLayout ();

		mainMenu1.MenuItems.Add (menuItemPrevious);
		mainMenu1.MenuItems.Add (menuItemNext);

		resources.ApplyResources (menuItemPrevious, "menuItemPrevious");
		menuItemPrevious.Click += menuItemPrevious_Click;

		resources.ApplyResources (menuItemNext, "menuItemNext");
		menuItemNext.Click += menuItemNext_Click;

		resources.ApplyResources (checkBoxSliderOutDisablesLockMode, "checkBoxSliderOutDisablesLockMode");
		checkBoxSliderOutDisablesLockMode.ForeColor = Color.White;
		checkBoxSliderOutDisablesLockMode.Name = "checkBoxSliderOutDisablesLockMode";

		resources.ApplyResources (checkBoxSuspendOnSliderIn, "checkBoxSuspendOnSliderIn");
		checkBoxSuspendOnSliderIn.ForeColor = Color.White;
		checkBoxSuspendOnSliderIn.Name = "checkBoxSuspendOnSliderIn";

		resources.ApplyResources (checkBoxUseSlider, "checkBoxUseSlider");
		checkBoxUseSlider.ForeColor = Color.White;
		checkBoxUseSlider.Name = "checkBoxUseSlider";

		resources.ApplyResources (labelCaption, "labelCaption");
		labelCaption.BackColor = Color.Black;
		labelCaption.ForeColor = Color.White;
		labelCaption.Name = "labelCaption";

		resources.ApplyResources (labelKeyboardPosition, "labelKeyboardPosition");
		labelKeyboardPosition.BackColor = Color.FromArgb (64, 64, 64);
		labelKeyboardPosition.ForeColor = Color.White;
		labelKeyboardPosition.Name = "labelKeyboardPosition";

		timerKeyboard.Interval = 500;
		timerKeyboard.Tick += timerKeyboard_Tick;

		resources.ApplyResources (labelOut, "labelOut");
		labelOut.ForeColor = Color.White;
		labelOut.Name = "labelOut";

		resources.ApplyResources (labelIn, "labelIn");
		labelIn.ForeColor = Color.White;
		labelIn.Name = "labelIn";

		resources.ApplyResources (labelUnknown, "labelUnknown");
		labelUnknown.ForeColor = Color.White;
		labelUnknown.Name = "labelUnknown";

		resources.ApplyResources (labelUnlocked, "labelUnlocked");
		labelUnlocked.ForeColor = Color.White;
		labelUnlocked.Name = "labelUnlocked";

		resources.ApplyResources (textBoxUnlockedKeys, "textBoxUnlockedKeys");
		textBoxUnlockedKeys.BackColor = Color.FromArgb (64, 64, 64);
		textBoxUnlockedKeys.ForeColor = Color.White;
		textBoxUnlockedKeys.Name = "textBoxUnlockedKeys";

		resources.ApplyResources (checkBoxHTCLockAPI, "checkBoxHTCLockAPI");
		checkBoxHTCLockAPI.ForeColor = Color.White;
		checkBoxHTCLockAPI.Name = "checkBoxHTCLockAPI";

		resources.ApplyResources (labelUnlockSequence, "labelUnlockSequence");
		labelUnlockSequence.ForeColor = Color.White;
		labelUnlockSequence.Name = "labelUnlockSequence";

		resources.ApplyResources (textBoxUnlockKeySequence, "textBoxUnlockKeySequence");
		textBoxUnlockKeySequence.BackColor = Color.FromArgb (64, 64, 64);
		textBoxUnlockKeySequence.ForeColor = Color.White;
		textBoxUnlockKeySequence.Name = "textBoxUnlockKeySequence";

		resources.ApplyResources (checkBoxKeepAliveAlways, "checkBoxKeepAliveAlways");
		checkBoxKeepAliveAlways.ForeColor = Color.White;
		checkBoxKeepAliveAlways.Name = "checkBoxKeepAliveAlways";

		resources.ApplyResources (checkBoxDoubleTouchPanelLock, "checkBoxDoubleTouchPanelLock");
		checkBoxDoubleTouchPanelLock.ForeColor = Color.White;
		checkBoxDoubleTouchPanelLock.Name = "checkBoxDoubleTouchPanelLock";

		resources.ApplyResources (checkBoxEnableInputAtSuspend, "checkBoxEnableInputAtSuspend");
		checkBoxEnableInputAtSuspend.ForeColor = Color.White;
		checkBoxEnableInputAtSuspend.Name = "checkBoxEnableInputAtSuspend";

		// Layout is designed for 192 DPI and scaled to the device DPI by AutoScaleMode.Dpi.
		AutoScaleDimensions = new SizeF (192f, 192f);
		AutoScaleMode = AutoScaleMode.Dpi;
		resources.ApplyResources (this, "$this");
		BackColor = Color.Black;
		ControlBox = false;
		Controls.Add (checkBoxEnableInputAtSuspend);
		Controls.Add (checkBoxDoubleTouchPanelLock);
		Controls.Add (checkBoxKeepAliveAlways);
		Controls.Add (textBoxUnlockKeySequence);
		Controls.Add (labelUnlockSequence);
		Controls.Add (checkBoxHTCLockAPI);
		Controls.Add (textBoxUnlockedKeys);
		Controls.Add (labelUnlocked);
		Controls.Add (labelOut);
		Controls.Add (labelIn);
		Controls.Add (labelUnknown);
		Controls.Add (labelKeyboardPosition);
		Controls.Add (labelCaption);
		Controls.Add (checkBoxSliderOutDisablesLockMode);
		Controls.Add (checkBoxSuspendOnSliderIn);
		Controls.Add (checkBoxUseSlider);
		ForeColor = Color.White;
		Menu = mainMenu1;
		Name = "KeyboardForm";
		ResumeLayout (false);
	}

	/// <summary>
	/// Any exception goes to Actions.Error instead of escaping, so the constructor still finishes;
	/// the timer is enabled last, so a failure on the first call leaves it off.
	/// </summary>
	void Init () {
		try {
			checkBoxUseSlider.Checked = Settings.UseSlider;
			checkBoxSuspendOnSliderIn.Checked = Settings.SuspendOnSliderIn;
			checkBoxSliderOutDisablesLockMode.Checked = Settings.SliderOutDisablesLockMode;
			checkBoxHTCLockAPI.Checked = Settings.HTCLockAPI;
			checkBoxEnableInputAtSuspend.Checked = Settings.EnableInputAtSuspend;
			checkBoxDoubleTouchPanelLock.Checked = Settings.DoubleTouchPanelLock;
			checkBoxKeepAliveAlways.Checked = Settings.KeepAliveAlways;
			textBoxUnlockedKeys.Text = Settings.UnlockedKeys;
			textBoxUnlockKeySequence.Text = Settings.UnlockKeySequence;
			timerKeyboard.Enabled = true;
		} catch (Exception e) {
			Actions.Error ("Error in Init Form: " + e.Message);
		}
	}

	/// <summary>
	/// Init runs again here because the shared instance is hidden, not closed, when the user leaves
	/// the page, so reshowing it reloads the stored settings.
	/// </summary>
	public void InitAndShow () {
		Init ();
		Show ();
	}

	/// <summary>
	/// Hide does not raise Closed, so a hidden form keeps being returned; only a real close makes
	/// the next call construct a fresh one.
	/// </summary>
	public static KeyboardForm GetInstance () {
		if (instance == null) {
			instance = new KeyboardForm ();
			instance.Closed += OnFormInstanceClosed;
		}
		return instance;
	}
	static void OnFormInstanceClosed (object sender, EventArgs args) {
		instance = null;
	}

	/// <summary>
	/// The inverse of Init: every control is copied into Settings, then Settings.AutoSave is
	/// called. A failure is reported and swallowed, so the menu handlers still switch pages.
	/// </summary>
	void AutoSave () {
		Log.Debug ("AutoSave()");

		try {
			Settings.UseSlider = checkBoxUseSlider.Checked;
			Settings.SuspendOnSliderIn = checkBoxSuspendOnSliderIn.Checked;
			Settings.SliderOutDisablesLockMode = checkBoxSliderOutDisablesLockMode.Checked;
			Settings.HTCLockAPI = checkBoxHTCLockAPI.Checked;
			Settings.EnableInputAtSuspend = checkBoxEnableInputAtSuspend.Checked;
			Settings.DoubleTouchPanelLock = checkBoxDoubleTouchPanelLock.Checked;
			Settings.KeepAliveAlways = checkBoxKeepAliveAlways.Checked;
			Settings.UnlockedKeys = textBoxUnlockedKeys.Text;
			Settings.UnlockKeySequence = textBoxUnlockKeySequence.Text;
			Settings.AutoSave ();
		} catch (Exception e) {
			Actions.Error ("Error in AutoSave: " + e.Message);
		}
	}

	void menuItemPrevious_Click (object sender, EventArgs e) {
		// Back to the index screen
		AutoSave ();
		// The target form gets this form's Owner before it is shown, so each page in the chain
		// shares the same owner.
		IndexForm.GetInstance().Owner = Owner;
		IndexForm.GetInstance().InitAndShow ();
		// Hiding keeps the instance alive, and timerKeyboard keeps ticking while the form is
		// hidden.
		Hide ();
	}
	void menuItemNext_Click (object sender, EventArgs e) {
		// Settings are saved before ClockSettingsForm is initialised, so its own Init reads the
		// values just entered here.
		AutoSave ();
		ClockSettingsForm.GetInstance().Owner = Owner;
		ClockSettingsForm.GetInstance().InitAndShow ();
		Hide ();
	}
	void timerKeyboard_Tick (object sender, EventArgs e) {
		// The registry key could not be opened, so the position label is left as it is.
		if (keyboardKey == null) return;
		// A missing IsSlideOut value yields -1, and the cast expects a DWORD (integer) value.
		int keyboard = (int)keyboardKey.GetValue ("IsSlideOut", -1);
		// Skipping unchanged readings keeps the 500 ms poll from rewriting the label twice a
		// second.
		if (keyboard == prevKeyboard) return;
		prevKeyboard = keyboard;
		// The position label gets the text of labelIn when the reading is 0, of labelOut when it
		// is 1, and of labelUnknown for any other value, including the -1 default; for example, a
		// reading of 1 shows labelOut's resource text.
		if (keyboard == 0) labelKeyboardPosition.Text = labelIn.Text;
		else if (keyboard == 1) labelKeyboardPosition.Text = labelOut.Text;
		else labelKeyboardPosition.Text = labelUnknown.Text;
	}
}
}
