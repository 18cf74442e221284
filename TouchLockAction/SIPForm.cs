/*
 * A settings page that lets the user pick one installed input method for each of four values
 * stored in Settings as names. The constructor fills four DomainUpDown controls with one shared
 * name list, then selects each saved name in them. Leaving through either menu item writes the
 * chosen names back to Settings, shows the neighbouring page under the same owner, and hides this
 * one. GetInstance keeps a single live form, which is reused until it is closed.
 */
using Microsoft.WindowsCE.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TouchLockAction
{
	
	public class SIPForm : System.Windows.Forms.Form
	{
		
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;

		private System.Windows.Forms.MenuItem menuItemPrevious;

		private System.Windows.Forms.MenuItem menuItemNext;

		private System.Windows.Forms.Label labelCaption;

		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

		private System.Windows.Forms.DomainUpDown domainUpDownStylusOut;

		private System.Windows.Forms.DomainUpDown domainUpDownKeyboardOut;

		private System.Windows.Forms.DomainUpDown domainUpDownStylusKeyboardOut;

		private System.Windows.Forms.DomainUpDown domainUpDownStylusKeyboardIn;

		private System.Windows.Forms.Label labelStylusOutKeyboardIn;

		private System.Windows.Forms.Label labelStylusInKeyboardOut;

		private System.Windows.Forms.Label labelStylusOutKeyboardOut;

		private System.Windows.Forms.Label labelStylusInKeyboardIn;

		/// <summary>
		/// Holds the form that GetInstance returns; set on first request and cleared by the Closed
		/// handler.
		/// </summary>
		private static SIPForm instance;

		/// <summary>
		/// Built once; it is parallel to every control's Items, so a SelectedIndex maps straight
		/// back to a name.
		/// </summary>
		private string[] sipNames;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Texts, sizes and positions come from the resource file through ApplyResources; code sets
		/// only colours, names and the two menu Click handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TouchLockAction.SIPForm));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemPrevious = new System.Windows.Forms.MenuItem();
			this.menuItemNext = new System.Windows.Forms.MenuItem();
			this.labelCaption = new System.Windows.Forms.Label();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.domainUpDownStylusOut = new System.Windows.Forms.DomainUpDown();
			this.domainUpDownKeyboardOut = new System.Windows.Forms.DomainUpDown();
			this.domainUpDownStylusKeyboardOut = new System.Windows.Forms.DomainUpDown();
			this.domainUpDownStylusKeyboardIn = new System.Windows.Forms.DomainUpDown();
			this.labelStylusOutKeyboardIn = new System.Windows.Forms.Label();
			this.labelStylusInKeyboardOut = new System.Windows.Forms.Label();
			this.labelStylusOutKeyboardOut = new System.Windows.Forms.Label();
			this.labelStylusInKeyboardIn = new System.Windows.Forms.Label();
			base.SuspendLayout();
			this.mainMenu1.MenuItems.Add(this.menuItemPrevious);
			this.mainMenu1.MenuItems.Add(this.menuItemNext);
			resources.ApplyResources(this.menuItemPrevious, "menuItemPrevious");
			this.menuItemPrevious.Click += new System.EventHandler(menuItemPrevious_Click);
			resources.ApplyResources(this.menuItemNext, "menuItemNext");
			this.menuItemNext.Click += new System.EventHandler(menuItemNext_Click);
			resources.ApplyResources(this.labelCaption, "labelCaption");
			this.labelCaption.BackColor = System.Drawing.Color.Black;
			this.labelCaption.ForeColor = System.Drawing.Color.White;
			this.labelCaption.Name = "labelCaption";
			resources.ApplyResources(this.domainUpDownStylusOut, "domainUpDownStylusOut");
			this.domainUpDownStylusOut.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.domainUpDownStylusOut.ForeColor = System.Drawing.Color.White;
			this.domainUpDownStylusOut.Name = "domainUpDownStylusOut";
			resources.ApplyResources(this.domainUpDownKeyboardOut, "domainUpDownKeyboardOut");
			this.domainUpDownKeyboardOut.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.domainUpDownKeyboardOut.ForeColor = System.Drawing.Color.White;
			this.domainUpDownKeyboardOut.Name = "domainUpDownKeyboardOut";
			resources.ApplyResources(this.domainUpDownStylusKeyboardOut, "domainUpDownStylusKeyboardOut");
			this.domainUpDownStylusKeyboardOut.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.domainUpDownStylusKeyboardOut.ForeColor = System.Drawing.Color.White;
			this.domainUpDownStylusKeyboardOut.Name = "domainUpDownStylusKeyboardOut";
			resources.ApplyResources(this.domainUpDownStylusKeyboardIn, "domainUpDownStylusKeyboardIn");
			this.domainUpDownStylusKeyboardIn.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
			this.domainUpDownStylusKeyboardIn.ForeColor = System.Drawing.Color.White;
			this.domainUpDownStylusKeyboardIn.Name = "domainUpDownStylusKeyboardIn";
			resources.ApplyResources(this.labelStylusOutKeyboardIn, "labelStylusOutKeyboardIn");
			this.labelStylusOutKeyboardIn.ForeColor = System.Drawing.Color.White;
			this.labelStylusOutKeyboardIn.Name = "labelStylusOutKeyboardIn";
			resources.ApplyResources(this.labelStylusInKeyboardOut, "labelStylusInKeyboardOut");
			this.labelStylusInKeyboardOut.ForeColor = System.Drawing.Color.White;
			this.labelStylusInKeyboardOut.Name = "labelStylusInKeyboardOut";
			resources.ApplyResources(this.labelStylusOutKeyboardOut, "labelStylusOutKeyboardOut");
			this.labelStylusOutKeyboardOut.ForeColor = System.Drawing.Color.White;
			this.labelStylusOutKeyboardOut.Name = "labelStylusOutKeyboardOut";
			resources.ApplyResources(this.labelStylusInKeyboardIn, "labelStylusInKeyboardIn");
			this.labelStylusInKeyboardIn.ForeColor = System.Drawing.Color.White;
			this.labelStylusInKeyboardIn.Name = "labelStylusInKeyboardIn";
			this.AutoScaleDimensions = new System.Drawing.SizeF(192f, 192f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.Black;
			this.ControlBox = false;
			base.Controls.Add(this.labelStylusInKeyboardIn);
			base.Controls.Add(this.labelStylusOutKeyboardOut);
			base.Controls.Add(this.labelStylusInKeyboardOut);
			base.Controls.Add(this.labelStylusOutKeyboardIn);
			base.Controls.Add(this.domainUpDownStylusKeyboardIn);
			base.Controls.Add(this.domainUpDownStylusKeyboardOut);
			base.Controls.Add(this.domainUpDownKeyboardOut);
			base.Controls.Add(this.domainUpDownStylusOut);
			base.Controls.Add(this.labelCaption);
			this.ForeColor = System.Drawing.Color.White;
			base.Menu = this.mainMenu1;
			base.Name = "SIPForm";
			base.TopMost = true;
			base.ResumeLayout(false);
		}

		private void FillInputMethods(System.Windows.Forms.DomainUpDown domainUpDown)
		{
			// The names are read from the input panel once and reused for all four controls and
			// later lookups.
			if (sipNames == null)
			{
				// Slot 0 is an empty-string entry, so the array is one longer than the installed
				// input method list; with three methods the array holds four names and method k
				// sits at index k.
				sipNames = new string[inputPanel1.InputMethods.Count + 1];
				int index = 0;
				sipNames[index] = "";
				foreach (Microsoft.WindowsCE.Forms.InputMethod inputMethod in inputPanel1.InputMethods)
				{
					index++;
					sipNames[index] = inputMethod.Name;
				}
			}
			// Every DomainUpDown gets the same list in the same order, so a control's
			// SelectedIndex can be used directly as an index into sipNames.
			foreach (string item in sipNames)
			{
				domainUpDown.Items.Add(item);
			}
		}

		/// <summary>
		/// Returns the position of a saved name in sipNames, or 0 (the empty entry) when the name
		/// is not among the installed input methods.
		/// </summary>
		private int findSipIndex(string sipName)
		{
			int index = 0;
			foreach (string text in sipNames)
			{
				// Calls Equals on the array element, so a null saved name matches nothing and
				// falls through to 0.
				if (text.Equals(sipName))
				{
					return index;
				}
				index++;
			}
			return 0;
		}

		/// <summary>
		/// The order matters: InitializeComponent must create inputPanel1 before FillInputMethods
		/// reads it, and the items must exist before Init sets SelectedIndex.
		/// </summary>
		public SIPForm()
		{
			InitializeComponent();
			FillInputMethods(domainUpDownStylusOut);
			FillInputMethods(domainUpDownKeyboardOut);
			FillInputMethods(domainUpDownStylusKeyboardOut);
			FillInputMethods(domainUpDownStylusKeyboardIn);
			Init();
		}

		private void Init()
		{
			// A saved name that is no longer installed selects index 0, the empty entry, so saving
			// later stores an empty name.
			domainUpDownStylusOut.SelectedIndex = findSipIndex(Settings.SipStylusOut);
			domainUpDownKeyboardOut.SelectedIndex = findSipIndex(Settings.SipKeyboardOut);
			domainUpDownStylusKeyboardOut.SelectedIndex = findSipIndex(Settings.SipStylusKeyboardOut);
			domainUpDownStylusKeyboardIn.SelectedIndex = findSipIndex(Settings.SipStylusKeyboardIn);
		}

		public void InitAndShow()
		{
			// Init runs again on every show, so a reused instance shows the saved settings rather
			// than leftover unsaved choices.
			Init();
			Show();
		}

		public static SIPForm GetInstance()
		{
			if (instance == null)
			{
				instance = new SIPForm();
				instance.Closed += OnSIPFormInstanceClosed;
			}
			return instance;
		}

		private static void OnSIPFormInstanceClosed(object sender, System.EventArgs args)
		{
			// Clearing the field lets the next GetInstance build a fresh form after this one is
			// closed.
			instance = null;
		}

		/// <summary>
		/// If any step throws, the error goes to Actions.Error and Settings.AutoSave is skipped.
		/// Assignments made before the failure stay in Settings, and the caller still changes page.
		/// </summary>
		private void AutoSave()
		{
			Log.Debug("AutoSave()");
			try
			{
				Settings.SipStylusOut = sipNames[domainUpDownStylusOut.SelectedIndex];
				Settings.SipKeyboardOut = sipNames[domainUpDownKeyboardOut.SelectedIndex];
				Settings.SipStylusKeyboardOut = sipNames[domainUpDownStylusKeyboardOut.SelectedIndex];
				Settings.SipStylusKeyboardIn = sipNames[domainUpDownStylusKeyboardIn.SelectedIndex];
				Settings.AutoSave();
			}
			catch (System.Exception ex)
			{
				Actions.Error("Error in AutoSave: " + ex.Message);
			}
		}

		private void menuItemPrevious_Click(object sender, System.EventArgs e)
		{
			// Saving comes before switching pages so the next page sees the choices just made.
			AutoSave();
			// The next page gets the same owner as this one.
			IndexForm.GetInstance().Owner = Owner;
			IndexForm.GetInstance().InitAndShow();
			// Hide does not raise Closed, so instance stays set and a later GetInstance returns
			// this same form.
			Hide();
		}

		private void menuItemNext_Click(object sender, System.EventArgs e)
		{
			// Same sequence as Previous, but towards OtherSettingsForm.
			AutoSave();
			OtherSettingsForm.GetInstance().Owner = Owner;
			OtherSettingsForm.GetInstance().InitAndShow();
			Hide();
		}
	}
}
