/*
 * Edits what each of the clock's three rows shows, whether the display is divided horizontally,
 * and each row's font size, writing every change straight to BCSettings. The constructor builds
 * the controls, fills the three row pickers from the info labels and then loads the stored values;
 * InitAndShow reloads them each time the page is shown again. Every picker, spinner and checkbox
 * change runs AutoSave, which the static initialized flag holds back while Init fills the
 * controls. The Index and Next menu items save, pass this form's owner to the target page, show it
 * and hide this one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace BattConfig
{
	/// <summary>
	/// Setup page for what the clock shows, row by row; the font sizes of the current orientation
	/// are shown and saved.
	/// </summary>
	public class BCContentForm : System.Windows.Forms.Form, BCIForm
	{
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.MenuItem menuItemIndex;
    private System.Windows.Forms.MenuItem menuItemNext;
    private System.Windows.Forms.Label labelRow1;
    private System.Windows.Forms.DomainUpDown domainUpDownRow1;
    private System.Windows.Forms.NumericUpDown numericUpDownFontSize1;
    private System.Windows.Forms.Label labelRow2;
    private System.Windows.Forms.DomainUpDown domainUpDownRow2;
    private System.Windows.Forms.NumericUpDown numericUpDownFontSize2;
    private System.Windows.Forms.Label labelRow3;
    private System.Windows.Forms.DomainUpDown domainUpDownRow3;
    private System.Windows.Forms.NumericUpDown numericUpDownFontSize3;
    private System.Windows.Forms.Label labelInfoEmpty;
    private System.Windows.Forms.Label labelInfo24HH_MM;
    private System.Windows.Forms.Label labelInfo24H_MM;
    private System.Windows.Forms.Label labelInfo12HH_MM;
    private System.Windows.Forms.Label labelInfo12H_MM;
    private System.Windows.Forms.Label labelInfoBatt;
    private System.Windows.Forms.Label labelInfoDD_MM;
    private System.Windows.Forms.Label labelInfoD_M;
    private System.Windows.Forms.Label labelInfoMM_DD;
    private System.Windows.Forms.Label labelInfoM_D;
    private System.Windows.Forms.Label labelInfoFreeMemory;
    private System.Windows.Forms.Label labelFontSize;
    private System.Windows.Forms.CheckBox checkBoxDivideHorizontally;

    /// <summary>
    /// Single shared page handed out by GetInstance; cleared when the form closes, so the next call
    /// builds a new one.
    /// </summary>
    private static BCContentForm instance = null;
    /// <summary>
    /// Static, so it is shared by all instances of this form; false while Init copies settings into
    /// the controls, true afterwards.
    /// </summary>
    private static bool initialized = false;

    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
    }


		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCContentForm));
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.menuItemIndex = new System.Windows.Forms.MenuItem();
      this.menuItemNext = new System.Windows.Forms.MenuItem();
      this.labelRow1 = new System.Windows.Forms.Label();
      this.domainUpDownRow1 = new System.Windows.Forms.DomainUpDown();
      this.numericUpDownFontSize1 = new System.Windows.Forms.NumericUpDown();
      this.labelRow2 = new System.Windows.Forms.Label();
      this.domainUpDownRow2 = new System.Windows.Forms.DomainUpDown();
      this.numericUpDownFontSize2 = new System.Windows.Forms.NumericUpDown();
      this.labelRow3 = new System.Windows.Forms.Label();
      this.domainUpDownRow3 = new System.Windows.Forms.DomainUpDown();
      this.numericUpDownFontSize3 = new System.Windows.Forms.NumericUpDown();
      this.labelInfoEmpty = new System.Windows.Forms.Label();
      this.labelInfo24HH_MM = new System.Windows.Forms.Label();
      this.labelInfo24H_MM = new System.Windows.Forms.Label();
      this.labelInfo12HH_MM = new System.Windows.Forms.Label();
      this.labelInfo12H_MM = new System.Windows.Forms.Label();
      this.labelInfoBatt = new System.Windows.Forms.Label();
      this.labelInfoDD_MM = new System.Windows.Forms.Label();
      this.labelInfoD_M = new System.Windows.Forms.Label();
      this.labelInfoMM_DD = new System.Windows.Forms.Label();
      this.labelInfoM_D = new System.Windows.Forms.Label();
      this.labelInfoFreeMemory = new System.Windows.Forms.Label();
      this.labelFontSize = new System.Windows.Forms.Label();
      this.checkBoxDivideHorizontally = new System.Windows.Forms.CheckBox();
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
      // labelRow1
      // 
      resources.ApplyResources(this.labelRow1, "labelRow1");
      this.labelRow1.BackColor = System.Drawing.Color.Black;
      this.labelRow1.ForeColor = System.Drawing.Color.White;
      this.labelRow1.Name = "labelRow1";
      // 
      // domainUpDownRow1
      // 
      resources.ApplyResources(this.domainUpDownRow1, "domainUpDownRow1");
      this.domainUpDownRow1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.domainUpDownRow1.ForeColor = System.Drawing.Color.White;
      this.domainUpDownRow1.Name = "domainUpDownRow1";
      this.domainUpDownRow1.ReadOnly = true;
      this.domainUpDownRow1.SelectedItemChanged += new System.EventHandler(this.control_Changed);
      // 
      // numericUpDownFontSize1
      // 
      resources.ApplyResources(this.numericUpDownFontSize1, "numericUpDownFontSize1");
      this.numericUpDownFontSize1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.numericUpDownFontSize1.ForeColor = System.Drawing.Color.White;
      this.numericUpDownFontSize1.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
      this.numericUpDownFontSize1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDownFontSize1.Name = "numericUpDownFontSize1";
      this.numericUpDownFontSize1.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
      this.numericUpDownFontSize1.ValueChanged += new System.EventHandler(this.control_Changed);
      // 
      // labelRow2
      // 
      resources.ApplyResources(this.labelRow2, "labelRow2");
      this.labelRow2.BackColor = System.Drawing.Color.Black;
      this.labelRow2.ForeColor = System.Drawing.Color.White;
      this.labelRow2.Name = "labelRow2";
      // 
      // domainUpDownRow2
      // 
      resources.ApplyResources(this.domainUpDownRow2, "domainUpDownRow2");
      this.domainUpDownRow2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.domainUpDownRow2.ForeColor = System.Drawing.Color.White;
      this.domainUpDownRow2.Name = "domainUpDownRow2";
      this.domainUpDownRow2.ReadOnly = true;
      this.domainUpDownRow2.SelectedItemChanged += new System.EventHandler(this.control_Changed);
      // 
      // numericUpDownFontSize2
      // 
      resources.ApplyResources(this.numericUpDownFontSize2, "numericUpDownFontSize2");
      this.numericUpDownFontSize2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.numericUpDownFontSize2.ForeColor = System.Drawing.Color.White;
      this.numericUpDownFontSize2.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
      this.numericUpDownFontSize2.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDownFontSize2.Name = "numericUpDownFontSize2";
      this.numericUpDownFontSize2.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
      this.numericUpDownFontSize2.ValueChanged += new System.EventHandler(this.control_Changed);
      // 
      // labelRow3
      // 
      resources.ApplyResources(this.labelRow3, "labelRow3");
      this.labelRow3.BackColor = System.Drawing.Color.Black;
      this.labelRow3.ForeColor = System.Drawing.Color.White;
      this.labelRow3.Name = "labelRow3";
      // 
      // domainUpDownRow3
      // 
      resources.ApplyResources(this.domainUpDownRow3, "domainUpDownRow3");
      this.domainUpDownRow3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.domainUpDownRow3.ForeColor = System.Drawing.Color.White;
      this.domainUpDownRow3.Name = "domainUpDownRow3";
      this.domainUpDownRow3.ReadOnly = true;
      this.domainUpDownRow3.SelectedItemChanged += new System.EventHandler(this.control_Changed);
      // 
      // numericUpDownFontSize3
      // 
      resources.ApplyResources(this.numericUpDownFontSize3, "numericUpDownFontSize3");
      this.numericUpDownFontSize3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.numericUpDownFontSize3.ForeColor = System.Drawing.Color.White;
      this.numericUpDownFontSize3.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
      this.numericUpDownFontSize3.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDownFontSize3.Name = "numericUpDownFontSize3";
      this.numericUpDownFontSize3.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
      this.numericUpDownFontSize3.ValueChanged += new System.EventHandler(this.control_Changed);
      // 
      // labelInfoEmpty
      // 
      resources.ApplyResources(this.labelInfoEmpty, "labelInfoEmpty");
      this.labelInfoEmpty.Name = "labelInfoEmpty";
      // 
      // labelInfo24HH_MM
      // 
      resources.ApplyResources(this.labelInfo24HH_MM, "labelInfo24HH_MM");
      this.labelInfo24HH_MM.Name = "labelInfo24HH_MM";
      // 
      // labelInfo24H_MM
      // 
      resources.ApplyResources(this.labelInfo24H_MM, "labelInfo24H_MM");
      this.labelInfo24H_MM.Name = "labelInfo24H_MM";
      // 
      // labelInfo12HH_MM
      // 
      resources.ApplyResources(this.labelInfo12HH_MM, "labelInfo12HH_MM");
      this.labelInfo12HH_MM.Name = "labelInfo12HH_MM";
      // 
      // labelInfo12H_MM
      // 
      resources.ApplyResources(this.labelInfo12H_MM, "labelInfo12H_MM");
      this.labelInfo12H_MM.Name = "labelInfo12H_MM";
      // 
      // labelInfoBatt
      // 
      resources.ApplyResources(this.labelInfoBatt, "labelInfoBatt");
      this.labelInfoBatt.Name = "labelInfoBatt";
      // 
      // labelInfoDD_MM
      // 
      resources.ApplyResources(this.labelInfoDD_MM, "labelInfoDD_MM");
      this.labelInfoDD_MM.Name = "labelInfoDD_MM";
      // 
      // labelInfoD_M
      // 
      resources.ApplyResources(this.labelInfoD_M, "labelInfoD_M");
      this.labelInfoD_M.Name = "labelInfoD_M";
      // 
      // labelInfoMM_DD
      // 
      resources.ApplyResources(this.labelInfoMM_DD, "labelInfoMM_DD");
      this.labelInfoMM_DD.Name = "labelInfoMM_DD";
      // 
      // labelInfoM_D
      // 
      resources.ApplyResources(this.labelInfoM_D, "labelInfoM_D");
      this.labelInfoM_D.Name = "labelInfoM_D";
      // 
      // labelInfoFreeMemory
      // 
      resources.ApplyResources(this.labelInfoFreeMemory, "labelInfoFreeMemory");
      this.labelInfoFreeMemory.Name = "labelInfoFreeMemory";
      // 
      // labelFontSize
      // 
      resources.ApplyResources(this.labelFontSize, "labelFontSize");
      this.labelFontSize.BackColor = System.Drawing.Color.Black;
      this.labelFontSize.ForeColor = System.Drawing.Color.White;
      this.labelFontSize.Name = "labelFontSize";
      // 
      // checkBoxDivideHorizontally
      // 
      resources.ApplyResources(this.checkBoxDivideHorizontally, "checkBoxDivideHorizontally");
      this.checkBoxDivideHorizontally.BackColor = System.Drawing.Color.Black;
      this.checkBoxDivideHorizontally.ForeColor = System.Drawing.Color.White;
      this.checkBoxDivideHorizontally.Name = "checkBoxDivideHorizontally";
      this.checkBoxDivideHorizontally.CheckStateChanged += new System.EventHandler(this.control_Changed);
      // 
      // BCContentForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      resources.ApplyResources(this, "$this");
      this.BackColor = System.Drawing.Color.Black;
      this.ControlBox = false;
      this.Controls.Add(this.checkBoxDivideHorizontally);
      this.Controls.Add(this.labelFontSize);
      this.Controls.Add(this.labelInfoEmpty);
      this.Controls.Add(this.labelInfo24HH_MM);
      this.Controls.Add(this.labelInfo24H_MM);
      this.Controls.Add(this.labelInfo12HH_MM);
      this.Controls.Add(this.labelInfo12H_MM);
      this.Controls.Add(this.labelInfoBatt);
      this.Controls.Add(this.labelInfoDD_MM);
      this.Controls.Add(this.labelInfoD_M);
      this.Controls.Add(this.labelInfoMM_DD);
      this.Controls.Add(this.labelInfoM_D);
      this.Controls.Add(this.labelInfoFreeMemory);
      this.Controls.Add(this.numericUpDownFontSize1);
      this.Controls.Add(this.domainUpDownRow1);
      this.Controls.Add(this.labelRow1);
      this.Controls.Add(this.numericUpDownFontSize2);
      this.Controls.Add(this.domainUpDownRow2);
      this.Controls.Add(this.labelRow2);
      this.Controls.Add(this.numericUpDownFontSize3);
      this.Controls.Add(this.domainUpDownRow3);
      this.Controls.Add(this.labelRow3);
      this.ForeColor = System.Drawing.Color.White;
      this.Menu = this.mainMenu1;
      this.MinimizeBox = false;
      this.Name = "BCContentForm";
      this.TopMost = true;
      this.ResumeLayout(false);
    }

    #endregion

    public BCContentForm()
    {
      InitializeComponent();
      // Must run before Init, because Init selects items by index and the pickers have no items
      // until they are filled here.
      FillInfo();
      Init();
    }

    /// <summary>
    /// Lists the hidden labels' texts in EClockInfo order, so an item's index is its stored value.
    /// </summary>
    private void FillInfo()
    {
      Label[] labels = { labelInfoEmpty, labelInfo24HH_MM, labelInfo24H_MM, labelInfo12HH_MM, labelInfo12H_MM, labelInfoBatt,
        labelInfoDD_MM, labelInfoD_M, labelInfoMM_DD, labelInfoM_D, labelInfoFreeMemory };
      foreach (Label label in labels)
      {
        domainUpDownRow1.Items.Add(label.Text);
        domainUpDownRow2.Items.Add(label.Text);
        domainUpDownRow3.Items.Add(label.Text);
      }
    }

    private void Init()
    {
      try
      {
        // Setting the controls raises their change events; holding the flag false keeps those
        // events from saving half-loaded values back.
        initialized = false;
        // A stored value of 3 selects the fourth item, which is the text of labelInfo12HH_MM.
        domainUpDownRow1.SelectedIndex = BCSettings.BattClockInfo1;
        domainUpDownRow2.SelectedIndex = BCSettings.BattClockInfo2;
        domainUpDownRow3.SelectedIndex = BCSettings.BattClockInfo3;
        checkBoxDivideHorizontally.Checked = BCSettings.DivideHorizontally;

        // The same three spinners show either the portrait or the landscape sizes, chosen by the
        // orientation at this moment; AutoSave makes the same choice when it writes the sizes
        // back.
        if (BCActions.IsPortrait())
        {
          numericUpDownFontSize1.Text = BCSettings.Int2String(BCSettings.FontSize);
          numericUpDownFontSize2.Text = BCSettings.Int2String(BCSettings.FontSize2);
          numericUpDownFontSize3.Text = BCSettings.Int2String(BCSettings.FontSize3);
        }
        else
        {
          numericUpDownFontSize1.Text = BCSettings.Int2String(BCSettings.FontSizeLandscape);
          numericUpDownFontSize2.Text = BCSettings.Int2String(BCSettings.FontSizeLandscape2);
          numericUpDownFontSize3.Text = BCSettings.Int2String(BCSettings.FontSizeLandscape3);
        }
      }
      catch (Exception ex)
      {
        BCActions.Error("Error in Init Form: " + ex.Message);
      }
      // Set after the catch, so it turns true even when loading failed, and later changes are then
      // saved as the controls stand.
      initialized = true;
    }

    public void InitAndShow()
    {
      // Reloads on every show, so the controls reflect the settings at that moment rather than
      // those from when the page was first built.
      Init();
      Show();
    }

    public static BCContentForm GetInstance()
    {
      if (instance == null)
      {
        instance = new BCContentForm();
        // Forgetting the instance on close makes the next GetInstance build a fresh form instead
        // of returning the closed one.
        instance.Closed += new EventHandler(OnFormInstanceClosed);
      }
      return instance;
    }

    private static void OnFormInstanceClosed(object sender, EventArgs args)
    {
      instance = null;
    }

    private void AutoSave()
    {
      BCLog.Debug("AutoSave()");

      if (!initialized)
      {
        BCLog.Debug("AutoSave cancelled, not yet initialized");
        return;
      }

      try
      {
        // Writes every row, the checkbox and all three sizes on each change, not only the control
        // that changed, then persists them with BCSettings.AutoSave.
        BCSettings.BattClockInfo1 = domainUpDownRow1.SelectedIndex;
        BCSettings.BattClockInfo2 = domainUpDownRow2.SelectedIndex;
        BCSettings.BattClockInfo3 = domainUpDownRow3.SelectedIndex;
        BCSettings.DivideHorizontally = checkBoxDivideHorizontally.Checked;

        if (BCActions.IsPortrait())
        {
          BCSettings.FontSize = BCSettings.NumericUpDown2Int(numericUpDownFontSize1);
          BCSettings.FontSize2 = BCSettings.NumericUpDown2Int(numericUpDownFontSize2);
          BCSettings.FontSize3 = BCSettings.NumericUpDown2Int(numericUpDownFontSize3);
        }
        else
        {
          BCSettings.FontSizeLandscape = BCSettings.NumericUpDown2Int(numericUpDownFontSize1);
          BCSettings.FontSizeLandscape2 = BCSettings.NumericUpDown2Int(numericUpDownFontSize2);
          BCSettings.FontSizeLandscape3 = BCSettings.NumericUpDown2Int(numericUpDownFontSize3);
        }

        BCSettings.AutoSave();
      }
      catch (Exception ex)
      {
        BCActions.Error("Error in AutoSave: " + ex.Message);
      }
    }

    private void menuItemNext_Click(object sender, EventArgs e)
    {
      // Saves before switching so nothing set on this page is lost; the target page gets this
      // page's owner, so the whole chain of pages keeps one owner.
      AutoSave();

      BCLocationForm.GetInstance().Owner = this.Owner;
      BCLocationForm.GetInstance().InitAndShow();
      this.Hide();
    }

    private void menuItemIndex_Click(object sender, EventArgs e)
    {
      AutoSave();

      BCIndexForm.GetInstance().Owner = this.Owner;
      BCIndexForm.GetInstance().InitAndShow();
      this.Hide();
    }

    private void control_Changed(object sender, EventArgs e)
    {
      // Shared handler for every picker, spinner and checkbox on the page.
      AutoSave();
    }
	} // End of Form Class
} // End of namespace
