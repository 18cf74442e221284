/*
 * Edits the clock's X, Y, width and height through four spin boxes, each with an up and a down
 * button, and stores them in BCSettings under the portrait or landscape set that
 * BCActions.IsPortrait reports. Init copies the stored set into the spin boxes. Any later
 * ValueChanged runs AutoSave, which writes all four boxes back and calls BCSettings.AutoSave; the
 * static initialized flag keeps Init's own writes from being saved. One form is shared through
 * GetInstance until it closes, and its two menu items save, hand the owner to another page's
 * shared form and hide this one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SmartControl;


namespace BattConfig
{
	/// <summary>
	/// Setup page for the clock's position and size; portrait and landscape values are kept apart
	/// and whichever matches the current orientation is shown and saved.
	/// </summary>
	public class BCLocationForm : System.Windows.Forms.Form, BCIForm
	{
    private System.ComponentModel.IContainer components;
    
    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.MenuItem menuIndex;
    private System.Windows.Forms.MenuItem menuItemNext;
    private SmartButton buttonHDown;
    private SmartButton buttonWDown;
    private SmartButton buttonYDown;
    private SmartButton buttonXDown;
    private SmartButton buttonHUp;
    private SmartButton buttonWUp;
    private SmartButton buttonYUp;
    private SmartButton buttonXUp;
    private System.Windows.Forms.NumericUpDown numericUpDownClockX;
    private System.Windows.Forms.NumericUpDown numericUpDownClockY;
    private System.Windows.Forms.NumericUpDown numericUpDownClockWidth;
    private System.Windows.Forms.NumericUpDown numericUpDownClockHeight;
    private System.Windows.Forms.Label labelClockHeight;
    private System.Windows.Forms.Label labelClockWidth;
    private System.Windows.Forms.Label labelClockY;
    private System.Windows.Forms.Label labelClockX;
    private SmartButton buttonSameLandscape;

    /// <summary>
    /// Single shared page; cleared on close so the next GetInstance builds a fresh form.
    /// </summary>
    private static BCLocationForm instance = null;
    /// <summary>
    /// Static, so it is shared by every instance; AutoSave ignores changes while it is false.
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
		/// <summary>
		/// Layout and text come from the resource file; the code here sets colours, ranges and
		/// start values. X and Y span -999 to 999, width and height span 1 to 999, and the start
		/// values are -96 for X, 0 for Y and 48 for width and height. Those start values are set
		/// before ValueChanged is hooked, so they save nothing, and Init overwrites them.
		/// </summary>
		private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCLocationForm));
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.menuIndex = new System.Windows.Forms.MenuItem();
      this.menuItemNext = new System.Windows.Forms.MenuItem();
      this.buttonHDown = new SmartControl.SmartButton();
      this.buttonWDown = new SmartControl.SmartButton();
      this.buttonYDown = new SmartControl.SmartButton();
      this.buttonXDown = new SmartControl.SmartButton();
      this.buttonHUp = new SmartControl.SmartButton();
      this.buttonWUp = new SmartControl.SmartButton();
      this.buttonYUp = new SmartControl.SmartButton();
      this.buttonXUp = new SmartControl.SmartButton();
      this.numericUpDownClockX = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownClockY = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownClockWidth = new System.Windows.Forms.NumericUpDown();
      this.numericUpDownClockHeight = new System.Windows.Forms.NumericUpDown();
      this.labelClockHeight = new System.Windows.Forms.Label();
      this.labelClockWidth = new System.Windows.Forms.Label();
      this.labelClockY = new System.Windows.Forms.Label();
      this.labelClockX = new System.Windows.Forms.Label();
      this.buttonSameLandscape = new SmartControl.SmartButton();
      this.SuspendLayout();
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.Add(this.menuIndex);
      this.mainMenu1.MenuItems.Add(this.menuItemNext);
      // 
      // menuIndex
      // 
      resources.ApplyResources(this.menuIndex, "menuIndex");
      this.menuIndex.Click += new System.EventHandler(this.menuIndex_Click);
      // 
      // menuItemNext
      // 
      resources.ApplyResources(this.menuItemNext, "menuItemNext");
      this.menuItemNext.Click += new System.EventHandler(this.menuItemNext_Click);
      // 
      // buttonHDown
      // 
      resources.ApplyResources(this.buttonHDown, "buttonHDown");
      this.buttonHDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonHDown.ForeColor = System.Drawing.Color.White;
      this.buttonHDown.Name = "buttonHDown";
      this.buttonHDown.Click += new System.EventHandler(this.buttonHDown_Click);
      // 
      // buttonWDown
      // 
      resources.ApplyResources(this.buttonWDown, "buttonWDown");
      this.buttonWDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonWDown.ForeColor = System.Drawing.Color.White;
      this.buttonWDown.Name = "buttonWDown";
      this.buttonWDown.Click += new System.EventHandler(this.buttonWDown_Click);
      // 
      // buttonYDown
      // 
      resources.ApplyResources(this.buttonYDown, "buttonYDown");
      this.buttonYDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonYDown.ForeColor = System.Drawing.Color.White;
      this.buttonYDown.Name = "buttonYDown";
      this.buttonYDown.Click += new System.EventHandler(this.buttonYDown_Click);
      // 
      // buttonXDown
      // 
      resources.ApplyResources(this.buttonXDown, "buttonXDown");
      this.buttonXDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonXDown.ForeColor = System.Drawing.Color.White;
      this.buttonXDown.Name = "buttonXDown";
      this.buttonXDown.Click += new System.EventHandler(this.buttonXDown_Click);
      // 
      // buttonHUp
      // 
      resources.ApplyResources(this.buttonHUp, "buttonHUp");
      this.buttonHUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonHUp.ForeColor = System.Drawing.Color.White;
      this.buttonHUp.Name = "buttonHUp";
      this.buttonHUp.Click += new System.EventHandler(this.buttonHUp_Click);
      // 
      // buttonWUp
      // 
      resources.ApplyResources(this.buttonWUp, "buttonWUp");
      this.buttonWUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonWUp.ForeColor = System.Drawing.Color.White;
      this.buttonWUp.Name = "buttonWUp";
      this.buttonWUp.Click += new System.EventHandler(this.buttonWUp_Click);
      // 
      // buttonYUp
      // 
      resources.ApplyResources(this.buttonYUp, "buttonYUp");
      this.buttonYUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonYUp.ForeColor = System.Drawing.Color.White;
      this.buttonYUp.Name = "buttonYUp";
      this.buttonYUp.Click += new System.EventHandler(this.buttonYUp_Click);
      // 
      // buttonXUp
      // 
      resources.ApplyResources(this.buttonXUp, "buttonXUp");
      this.buttonXUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonXUp.ForeColor = System.Drawing.Color.White;
      this.buttonXUp.Name = "buttonXUp";
      this.buttonXUp.Click += new System.EventHandler(this.buttonXUp_Click);
      // 
      // numericUpDownClockX
      // 
      resources.ApplyResources(this.numericUpDownClockX, "numericUpDownClockX");
      this.numericUpDownClockX.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.numericUpDownClockX.ForeColor = System.Drawing.Color.White;
      this.numericUpDownClockX.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
      this.numericUpDownClockX.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
      this.numericUpDownClockX.Name = "numericUpDownClockX";
      this.numericUpDownClockX.Value = new decimal(new int[] {
            96,
            0,
            0,
            -2147483648});
      this.numericUpDownClockX.ValueChanged += new System.EventHandler(this.numericUpDownClockX_ValueChanged);
      // 
      // numericUpDownClockY
      // 
      resources.ApplyResources(this.numericUpDownClockY, "numericUpDownClockY");
      this.numericUpDownClockY.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.numericUpDownClockY.ForeColor = System.Drawing.Color.White;
      this.numericUpDownClockY.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
      this.numericUpDownClockY.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
      this.numericUpDownClockY.Name = "numericUpDownClockY";
      this.numericUpDownClockY.ValueChanged += new System.EventHandler(this.numericUpDownClockY_ValueChanged);
      // 
      // numericUpDownClockWidth
      // 
      resources.ApplyResources(this.numericUpDownClockWidth, "numericUpDownClockWidth");
      this.numericUpDownClockWidth.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.numericUpDownClockWidth.ForeColor = System.Drawing.Color.White;
      this.numericUpDownClockWidth.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
      this.numericUpDownClockWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDownClockWidth.Name = "numericUpDownClockWidth";
      this.numericUpDownClockWidth.Value = new decimal(new int[] {
            48,
            0,
            0,
            0});
      this.numericUpDownClockWidth.ValueChanged += new System.EventHandler(this.numericUpDownClockWidth_ValueChanged);
      // 
      // numericUpDownClockHeight
      // 
      resources.ApplyResources(this.numericUpDownClockHeight, "numericUpDownClockHeight");
      this.numericUpDownClockHeight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.numericUpDownClockHeight.ForeColor = System.Drawing.Color.White;
      this.numericUpDownClockHeight.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
      this.numericUpDownClockHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDownClockHeight.Name = "numericUpDownClockHeight";
      this.numericUpDownClockHeight.Value = new decimal(new int[] {
            48,
            0,
            0,
            0});
      this.numericUpDownClockHeight.ValueChanged += new System.EventHandler(this.numericUpDownClockHeight_ValueChanged);
      // 
      // labelClockHeight
      // 
      resources.ApplyResources(this.labelClockHeight, "labelClockHeight");
      this.labelClockHeight.BackColor = System.Drawing.Color.Black;
      this.labelClockHeight.ForeColor = System.Drawing.Color.White;
      this.labelClockHeight.Name = "labelClockHeight";
      // 
      // labelClockWidth
      // 
      resources.ApplyResources(this.labelClockWidth, "labelClockWidth");
      this.labelClockWidth.BackColor = System.Drawing.Color.Black;
      this.labelClockWidth.ForeColor = System.Drawing.Color.White;
      this.labelClockWidth.Name = "labelClockWidth";
      // 
      // labelClockY
      // 
      resources.ApplyResources(this.labelClockY, "labelClockY");
      this.labelClockY.BackColor = System.Drawing.Color.Black;
      this.labelClockY.ForeColor = System.Drawing.Color.White;
      this.labelClockY.Name = "labelClockY";
      // 
      // labelClockX
      // 
      resources.ApplyResources(this.labelClockX, "labelClockX");
      this.labelClockX.BackColor = System.Drawing.Color.Black;
      this.labelClockX.ForeColor = System.Drawing.Color.White;
      this.labelClockX.Name = "labelClockX";
      // 
      // buttonSameLandscape
      // 
      resources.ApplyResources(this.buttonSameLandscape, "buttonSameLandscape");
      this.buttonSameLandscape.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonSameLandscape.ForeColor = System.Drawing.Color.White;
      this.buttonSameLandscape.Name = "buttonSameLandscape";
      this.buttonSameLandscape.Click += new System.EventHandler(this.buttonSameLandscape_Click);
      // 
      // BCLocationForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      resources.ApplyResources(this, "$this");
      this.BackColor = System.Drawing.Color.Black;
      this.ControlBox = false;
      this.Controls.Add(this.buttonSameLandscape);
      this.Controls.Add(this.buttonHDown);
      this.Controls.Add(this.buttonWDown);
      this.Controls.Add(this.buttonYDown);
      this.Controls.Add(this.buttonXDown);
      this.Controls.Add(this.buttonHUp);
      this.Controls.Add(this.buttonWUp);
      this.Controls.Add(this.buttonYUp);
      this.Controls.Add(this.buttonXUp);
      this.Controls.Add(this.numericUpDownClockX);
      this.Controls.Add(this.numericUpDownClockY);
      this.Controls.Add(this.numericUpDownClockWidth);
      this.Controls.Add(this.numericUpDownClockHeight);
      this.Controls.Add(this.labelClockHeight);
      this.Controls.Add(this.labelClockWidth);
      this.Controls.Add(this.labelClockY);
      this.Controls.Add(this.labelClockX);
      this.ForeColor = System.Drawing.Color.White;
      this.Menu = this.mainMenu1;
      this.MinimizeBox = false;
      this.Name = "BCLocationForm";
      this.TopMost = true;
      this.ResumeLayout(false);
    }

    #endregion

    public BCLocationForm()
    {
      // Init must run after InitializeComponent, because it writes into the controls created
      // there.
      InitializeComponent();
      FillInfo();
      Init();
    }

    private void FillInfo()
    {
    }

    private void Init()
    {
      try
      {
        // Setting the spin boxes' Text can raise ValueChanged; holding the flag false keeps those
        // events from saving half-loaded values back.
        initialized = false;
        // Chooses which stored set fills the four boxes; AutoSave makes the same choice when it
        // writes back.
        bool isPortrait = BCActions.IsPortrait();

        // Orientation is read at load time; a rotation while the page is open is picked up only at
        // the next Init.
        if (isPortrait)
        {
          numericUpDownClockHeight.Text = BCSettings.Int2String(BCSettings.ClockHeight);
          numericUpDownClockWidth.Text = BCSettings.Int2String(BCSettings.ClockWidth);
          numericUpDownClockY.Text = BCSettings.Int2String(BCSettings.ClockY);
          numericUpDownClockX.Text = BCSettings.Int2String(BCSettings.ClockX);
      }
        else
        {
          numericUpDownClockHeight.Text = BCSettings.Int2String(BCSettings.ClockHeightLandscape);
          numericUpDownClockWidth.Text = BCSettings.Int2String(BCSettings.ClockWidthLandscape);
          numericUpDownClockY.Text = BCSettings.Int2String(BCSettings.ClockYLandscape);
          numericUpDownClockX.Text = BCSettings.Int2String(BCSettings.ClockXLandscape);
        }
      }
      catch (Exception ex)
      {
        // A failure stops the remaining boxes from loading; boxes already filled keep their new
        // values and the rest keep what they held before.
        BCActions.Error("Error in Init Form: " + ex.Message);
      }
      // Set even after a failed load, so later user edits still save.
      initialized = true;
    }

    /// <summary>
    /// Reloads from settings on every show, so values written elsewhere, such as by the
    /// copy-to-landscape button, appear.
    /// </summary>
    public void InitAndShow()
    {
      // Init runs before Show, so the page appears holding the current stored values rather than
      // those it had when it was last hidden.
      Init();
      Show();
    }

    public static BCLocationForm GetInstance()
    {
      // Created lazily on first request; later calls return the same form until it is closed.
      if (instance == null)
      {
        instance = new BCLocationForm();
        // Without this hook a closed, disposed form would be handed out again.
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

      // Guards against the ValueChanged events raised while Init fills the controls.
      if (!initialized)
      {
        BCLog.Debug("AutoSave cancelled, not yet initialized");
        return;
      }

      try
      {
        // Saves into the orientation in effect now, which may differ from the one Init loaded if
        // the device turned in between.
        bool isPortrait = BCActions.IsPortrait();

        if (isPortrait)
        {
          // All four boxes are written on every change, not just the one that fired; for example,
          // a single change to X stores height, width, Y and X and leads to one
          // BCSettings.AutoSave call.
          BCSettings.ClockHeight = BCSettings.NumericUpDown2Int(numericUpDownClockHeight);
          BCSettings.ClockWidth = BCSettings.NumericUpDown2Int(numericUpDownClockWidth);
          BCSettings.ClockY = BCSettings.NumericUpDown2Int(numericUpDownClockY);
          BCSettings.ClockX = BCSettings.NumericUpDown2Int(numericUpDownClockX);
        }
        else
        {
          BCSettings.ClockHeightLandscape = BCSettings.NumericUpDown2Int(numericUpDownClockHeight);
          BCSettings.ClockWidthLandscape = BCSettings.NumericUpDown2Int(numericUpDownClockWidth);
          BCSettings.ClockYLandscape = BCSettings.NumericUpDown2Int(numericUpDownClockY);
          BCSettings.ClockXLandscape = BCSettings.NumericUpDown2Int(numericUpDownClockX);
        }

        // Reached only after all four assignments succeed; if one throws, the catch skips this
        // call.
        BCSettings.AutoSave();
      }
      catch (Exception ex)
      {
        BCActions.Error("Error in AutoSave: " + ex.Message);
      }
    }

    private void menuItemNext_Click(object sender, EventArgs e)
    {
      // Saves before leaving, so the next page sees current values.
      AutoSave();

      // The next page takes over this page's owner, so the chain of pages keeps one owner.
      BCColorsForm.GetInstance().Owner = this.Owner;
      BCColorsForm.GetInstance().InitAndShow();
      // Hide leaves the form undisposed and does not raise Closed, so instance stays set and
      // GetInstance returns this same form when the user comes back.
      this.Hide();
    }

    private void menuIndex_Click(object sender, EventArgs e)
    {
      // Same save, owner hand-off and hide as the Next item, but leading to the index page.
      AutoSave();

      BCIndexForm.GetInstance().Owner = this.Owner;
      BCIndexForm.GetInstance().InitAndShow();
      this.Hide();
    }

    private void numericUpDownClockX_ValueChanged(object sender, EventArgs e)
    {
      // All four spin boxes route here; while initialized is false, AutoSave returns without
      // saving.
      AutoSave();
    }

    private void numericUpDownClockY_ValueChanged(object sender, EventArgs e)
    {
      AutoSave();
    }

    private void numericUpDownClockWidth_ValueChanged(object sender, EventArgs e)
    {
      AutoSave();
    }

    private void numericUpDownClockHeight_ValueChanged(object sender, EventArgs e)
    {
      AutoSave();
    }

    /// <summary>
    /// The arrow buttons only step the spin box; the save follows from its ValueChanged event.
    /// </summary>
    private void buttonXUp_Click(object sender, EventArgs e)
    {
      BCSettings.numericUp(numericUpDownClockX);
    }

    private void buttonYUp_Click(object sender, EventArgs e)
    {
      BCSettings.numericUp(numericUpDownClockY);
    }

    private void buttonWUp_Click(object sender, EventArgs e)
    {
      BCSettings.numericUp(numericUpDownClockWidth);
    }

    private void buttonHUp_Click(object sender, EventArgs e)
    {
      BCSettings.numericUp(numericUpDownClockHeight);
    }

    private void buttonXDown_Click(object sender, EventArgs e)
    {
      BCSettings.numericDown(numericUpDownClockX);
    }

    private void buttonYDown_Click(object sender, EventArgs e)
    {
      BCSettings.numericDown(numericUpDownClockY);
    }

    private void buttonWDown_Click(object sender, EventArgs e)
    {
      BCSettings.numericDown(numericUpDownClockWidth);
    }

    private void buttonHDown_Click(object sender, EventArgs e)
    {
      BCSettings.numericDown(numericUpDownClockHeight);
    }

    /// <summary>
    /// Copies the stored portrait values, not what is on screen; the controls are reloaded before
    /// the AutoSave below, so in landscape it saves the copy.
    /// </summary>
    private void buttonSameLandscape_Click(object sender, EventArgs e)
    {
      // Reads the portrait fields as stored, so on-screen edits count only once a ValueChanged has
      // already written them.
      BCSettings.ClockHeightLandscape = BCSettings.ClockHeight;
      BCSettings.ClockWidthLandscape = BCSettings.ClockWidth;
      BCSettings.ClockYLandscape = BCSettings.ClockY;
      BCSettings.ClockXLandscape = BCSettings.ClockX;
      // In landscape the reload puts the copied values on screen. In portrait it reloads the
      // unchanged portrait values, so the following AutoSave writes the portrait fields with what
      // they already hold.
      Init();
      AutoSave();
    }
	} // End of Form Class
} // End of namespace
