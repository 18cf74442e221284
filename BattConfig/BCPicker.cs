/*
 * A colour-picker dialog that lets the user choose an RGB colour from a hue palette with an
 * overlay loaded from an embedded PNG, from two picture-box strips, or with three 0 to 255 up-down
 * fields and their step buttons. Every pick goes through SetColor, which mirrors the colour into
 * the up-downs, stores it as a packed int in the settings entry chosen by SetInitialized, and then
 * saves. Painting, resizing and the colour strip do nothing until SetInitialized has been called,
 * so callers must call it before showing the form. m_behindColor holds the current colour, and
 * both the palette hue and the preview box are drawn from it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.Reflection;
using System.IO;
using System.Linq;


namespace BattConfig
{
	public class BCPicker : Form
	{
   /// <summary>
   /// Current colour; Picker_Load passes it through SetColor, so setting BehindColor before the
   /// form loads chooses the starting colour.
   /// </summary>
   private Color m_behindColor = Color.Yellow;
	  /// <summary>
	  /// Scratch converter that every paint reuses to turn the current colour into its pure hue.
	  /// </summary>
	  private BCHSL m_hsl = new BCHSL(Color.Blue);

		public BCPicker()
		{
      BCLog.Debug("BCPicker constructor");
			InitializeComponent();
			// Area that is both filled and click-sampled as the palette; its right and bottom
			// edges are 240 and 300.
			m_paletteRectangle = new Rectangle( 76, 150, 164, 150 );

      // Starting buffer; once the form is initialized, OnResize replaces it with one the size of
      // the client area.
      m_backBuffer = new Bitmap( 202, 152, PixelFormat.Format32bppRgb );

      // Any failure here is only logged, and m_imagingImage is then left null.
      try
      {
        Assembly thisExe = Assembly.GetExecutingAssembly();
        string[] names = thisExe.GetManifestResourceNames();
        if (BCLog.LogDebug)
        {
          foreach (string name in names) BCLog.Debug("Resource: " + name);
        }
        // Two resource names are tried, so the image is found under either default namespace it
        // may have been embedded with.
        Stream res = thisExe.GetManifestResourceStream("BattConfig.BCAlpha.png") ?? thisExe.GetManifestResourceStream("TouchLockAction.BCAlpha.png");
        if (res != null) { strm = new MemoryStream(); res.CopyTo(strm); }
        if (strm == null) throw new Exception("Could not find embedded resource BCAlpha.png");
        // GetBuffer returns the stream's whole backing array, which can be longer than the data,
        // so the real length is passed separately.
        byte[] buffer = strm.GetBuffer();
        uint bufLen = (uint)strm.Length;
        BCLog.Debug("Buffer length: " + bufLen);
        // Creates the COM object for the given class ID and uses it through the IImagingFactory
        // vtable.
        IImagingFactory imagingFactory = (IImagingFactory)( Activator.CreateInstance(Type.GetTypeFromCLSID( new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E"))) );
        // With no disposal flag the factory does not free the buffer; the strm field keeps the
        // stream referenced for the form's lifetime.
        imagingFactory.CreateImageFromBuffer( buffer, bufLen, BufferDisposalFlag.BufferDisposalFlagNone, out m_imagingImage );
        BCLog.Debug("CreateImageFromBuffer finished");
      }
      catch (Exception e) { BCLog.Debug("BCPicker exception: " + e + " " + e.StackTrace); }
		}

    protected Bitmap m_backBuffer;

    /// <summary>
    /// Overlay drawn over the hue fill on each paint.
    /// </summary>
    protected IImage m_imagingImage;

    /// <summary>
    /// Set while SetColor writes the up-downs, so the ValueChanged events those writes raise do not
    /// re-enter setFromUpDown.
    /// </summary>
    private bool m_pauseChange;
		
    #region dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      if( disposing && m_backBuffer != null ) m_backBuffer.Dispose();
      base.Dispose( disposing );
    }

    #endregion
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BattConfig.BCPicker));
      this.sliderPictureBox = new System.Windows.Forms.PictureBox();
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.menuItemOk = new System.Windows.Forms.MenuItem();
      this.menuItemCancel = new System.Windows.Forms.MenuItem();
      this.pictureBoxGreyScale = new System.Windows.Forms.PictureBox();
      this.BlueNumericUpDown = new System.Windows.Forms.NumericUpDown();
      this.GreenNumericUpDown = new System.Windows.Forms.NumericUpDown();
      this.RedNumericUpDown = new System.Windows.Forms.NumericUpDown();
      this.buttonGreenUp = new SmartControl.SmartButton();
      this.buttonBlueUp = new SmartControl.SmartButton();
      this.buttonRedUp = new SmartControl.SmartButton();
      this.buttonGreenDown = new SmartControl.SmartButton();
      this.buttonBlueDown = new SmartControl.SmartButton();
      this.buttonRedDown = new SmartControl.SmartButton();
      this.pictureBoxColor = new System.Windows.Forms.PictureBox();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // sliderPictureBox
      // 
      resources.ApplyResources(this.sliderPictureBox, "sliderPictureBox");
      this.sliderPictureBox.Name = "sliderPictureBox";
      this.sliderPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sliderPictureBox_MouseDown);
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.Add(this.menuItemOk);
      this.mainMenu1.MenuItems.Add(this.menuItemCancel);
      // 
      // menuItemOk
      // 
      resources.ApplyResources(this.menuItemOk, "menuItemOk");
      this.menuItemOk.Click += new System.EventHandler(this.menuItemOk_Click);
      // 
      // menuItemCancel
      // 
      resources.ApplyResources(this.menuItemCancel, "menuItemCancel");
      this.menuItemCancel.Click += new System.EventHandler(this.menuItemCancel_Click);
      // 
      // pictureBoxGreyScale
      // 
      resources.ApplyResources(this.pictureBoxGreyScale, "pictureBoxGreyScale");
      this.pictureBoxGreyScale.Name = "pictureBoxGreyScale";
      this.pictureBoxGreyScale.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxGreyScale_MouseDown);
      // 
      // BlueNumericUpDown
      // 
      resources.ApplyResources(this.BlueNumericUpDown, "BlueNumericUpDown");
      this.BlueNumericUpDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.BlueNumericUpDown.ForeColor = System.Drawing.Color.White;
      this.BlueNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.BlueNumericUpDown.Name = "BlueNumericUpDown";
      this.BlueNumericUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.BlueNumericUpDown.ValueChanged += new System.EventHandler(this.setFromUpDown);
      // 
      // GreenNumericUpDown
      // 
      resources.ApplyResources(this.GreenNumericUpDown, "GreenNumericUpDown");
      this.GreenNumericUpDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.GreenNumericUpDown.ForeColor = System.Drawing.Color.White;
      this.GreenNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.GreenNumericUpDown.Name = "GreenNumericUpDown";
      this.GreenNumericUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.GreenNumericUpDown.ValueChanged += new System.EventHandler(this.setFromUpDown);
      // 
      // RedNumericUpDown
      // 
      resources.ApplyResources(this.RedNumericUpDown, "RedNumericUpDown");
      this.RedNumericUpDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.RedNumericUpDown.ForeColor = System.Drawing.Color.White;
      this.RedNumericUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.RedNumericUpDown.Name = "RedNumericUpDown";
      this.RedNumericUpDown.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
      this.RedNumericUpDown.ValueChanged += new System.EventHandler(this.setFromUpDown);
      // 
      // buttonGreenUp
      // 
      resources.ApplyResources(this.buttonGreenUp, "buttonGreenUp");
      this.buttonGreenUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonGreenUp.ForeColor = System.Drawing.Color.White;
      this.buttonGreenUp.Name = "buttonGreenUp";
      this.buttonGreenUp.Click += new System.EventHandler(this.buttonGreenUp_Click);
      // 
      // buttonBlueUp
      // 
      resources.ApplyResources(this.buttonBlueUp, "buttonBlueUp");
      this.buttonBlueUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonBlueUp.ForeColor = System.Drawing.Color.White;
      this.buttonBlueUp.Name = "buttonBlueUp";
      this.buttonBlueUp.Click += new System.EventHandler(this.buttonBlueUp_Click);
      // 
      // buttonRedUp
      // 
      resources.ApplyResources(this.buttonRedUp, "buttonRedUp");
      this.buttonRedUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonRedUp.ForeColor = System.Drawing.Color.White;
      this.buttonRedUp.Name = "buttonRedUp";
      this.buttonRedUp.Click += new System.EventHandler(this.buttonRedUp_Click);
      // 
      // buttonGreenDown
      // 
      resources.ApplyResources(this.buttonGreenDown, "buttonGreenDown");
      this.buttonGreenDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonGreenDown.ForeColor = System.Drawing.Color.White;
      this.buttonGreenDown.Name = "buttonGreenDown";
      this.buttonGreenDown.Click += new System.EventHandler(this.buttonGreenDown_Click);
      // 
      // buttonBlueDown
      // 
      resources.ApplyResources(this.buttonBlueDown, "buttonBlueDown");
      this.buttonBlueDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonBlueDown.ForeColor = System.Drawing.Color.White;
      this.buttonBlueDown.Name = "buttonBlueDown";
      this.buttonBlueDown.Click += new System.EventHandler(this.buttonBlueDown_Click);
      // 
      // buttonRedDown
      // 
      resources.ApplyResources(this.buttonRedDown, "buttonRedDown");
      this.buttonRedDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.buttonRedDown.ForeColor = System.Drawing.Color.White;
      this.buttonRedDown.Name = "buttonRedDown";
      this.buttonRedDown.Click += new System.EventHandler(this.buttonRedDown_Click);
      // 
      // pictureBoxColor
      // 
      resources.ApplyResources(this.pictureBoxColor, "pictureBoxColor");
      this.pictureBoxColor.Name = "pictureBoxColor";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.ForeColor = System.Drawing.Color.White;
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.ForeColor = System.Drawing.Color.White;
      this.label2.Name = "label2";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.ForeColor = System.Drawing.Color.White;
      this.label3.Name = "label3";
      // 
      // BCPicker
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      resources.ApplyResources(this, "$this");
      this.BackColor = System.Drawing.Color.Black;
      this.ControlBox = false;
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.pictureBoxColor);
      this.Controls.Add(this.buttonRedDown);
      this.Controls.Add(this.buttonBlueDown);
      this.Controls.Add(this.buttonGreenDown);
      this.Controls.Add(this.buttonRedUp);
      this.Controls.Add(this.buttonBlueUp);
      this.Controls.Add(this.buttonGreenUp);
      this.Controls.Add(this.BlueNumericUpDown);
      this.Controls.Add(this.GreenNumericUpDown);
      this.Controls.Add(this.RedNumericUpDown);
      this.Controls.Add(this.pictureBoxGreyScale);
      this.Controls.Add(this.sliderPictureBox);
      this.KeyPreview = true;
      this.Menu = this.mainMenu1;
      this.MinimizeBox = false;
      this.Name = "BCPicker";
      this.Load += new System.EventHandler(this.Picker_Load);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.Picker_Paint);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Picker_MouseDown);
      this.ResumeLayout(false);

    }
        #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox sliderPictureBox;
    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.MenuItem menuItemOk;
    private System.Windows.Forms.MenuItem menuItemCancel;
    private System.Windows.Forms.PictureBox pictureBoxGreyScale;
    private System.Windows.Forms.NumericUpDown BlueNumericUpDown;
    private System.Windows.Forms.NumericUpDown GreenNumericUpDown;
    private System.Windows.Forms.NumericUpDown RedNumericUpDown;
    private SmartControl.SmartButton buttonGreenUp;
    private SmartControl.SmartButton buttonBlueUp;
    private SmartControl.SmartButton buttonRedUp;
    private SmartControl.SmartButton buttonGreenDown;
    private SmartControl.SmartButton buttonBlueDown;
    private SmartControl.SmartButton buttonRedDown;
    private System.Windows.Forms.PictureBox pictureBoxColor;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;

    public string Caption
    {
      get
      {
        return this.Text;
      }
      set
      {
        this.Text = value;
      }
    }
    public Color BehindColor { get { return m_behindColor; } set { m_behindColor = value; } }

    private bool initialized = false;
    private int what;
    /// <summary>
    /// Enables painting, resizing and strip picks, and sets what, whose values 1 to 7 each select
    /// the settings entry SetColor writes; any other value stores nothing.
    /// </summary>
    public void SetInitialized(int whatInfo)
    {
      initialized = true;
      what = whatInfo;
    }

    /// <summary>
    /// Leaves the background unerased; Picker_Paint draws the back buffer over it instead.
    /// </summary>
    protected override void OnPaintBackground( PaintEventArgs e )
    {
      BCLog.Debug("OnPaintBackground: " + initialized);
    }

    private void Picker_Paint(object sender, PaintEventArgs e)
    {
      BCLog.Debug("Picker_Paint: " + initialized);
      if (!initialized) return;

      if ( m_backBuffer != null ) 
      {
        using ( Graphics g = Graphics.FromImage( m_backBuffer ) ) 
        {
          g.Clear( this.BackColor );
          // While the HDC is held, only the imaging call may draw into the back buffer; the brush
          // fill above and anything else through g must come before GetHdc or after ReleaseHdc.
          // The hue of the current colour is kept, but saturation and level are forced to full and
          // middle, so the palette behind the overlay always shows the pure hue of the pick.
          m_hsl.ColorValue = m_behindColor;
          m_hsl.Saturation = 1;
          m_hsl.Level = 0.5;
          using ( SolidBrush brush = new SolidBrush( m_hsl.ColorValue ) ) g.FillRectangle( brush, m_paletteRectangle );
          // Draw reads the struct's four ints as left, top, right and bottom, so Width and Height
          // here carry the right and bottom edges: 76 + 164 = 240 and 150 + 150 = 300.
          Rectangle rect = new Rectangle( m_paletteRectangle.X, m_paletteRectangle.Y, m_paletteRectangle.Width + m_paletteRectangle.X, m_paletteRectangle.Height + m_paletteRectangle.Y);
          IntPtr hdc = g.GetHdc();
          m_imagingImage.Draw(hdc, ref rect, System.IntPtr.Zero);
          g.ReleaseHdc(hdc);
        }
        e.Graphics.DrawImage( m_backBuffer, 0, 0 );
      }
      else
      {
        e.Graphics.Clear( this.BackColor );
      }
      // Set on every paint so the preview box shows the exact current colour, not just its hue.
      pictureBoxColor.BackColor = m_behindColor;
    }


    protected override void OnResize( System.EventArgs e )
    {
      BCLog.Debug("OnResize: " + initialized);
      // Before initialization the resize is ignored entirely, including base.OnResize, so no
      // Resize event is raised then.
      if (!initialized) return;

      this.SuspendLayout();
      if ( m_backBuffer != null ) 
      {
        // Disposed before being replaced so its native bitmap is freed at once rather than at
        // finalization.
        m_backBuffer.Dispose();
      }

      m_backBuffer = new Bitmap( this.ClientSize.Width, this.ClientSize.Height, PixelFormat.Format32bppRgb );

      this.ResumeLayout();
      base.OnResize( e );
    }

    private void SetColor(Color newColor)
    {
      BCLog.Debug("SetColor: " + newColor);
      m_pauseChange = true;
      RedNumericUpDown.Value = newColor.R;
      GreenNumericUpDown.Value = newColor.G;
      BlueNumericUpDown.Value = newColor.B;
      // Packs the colour with red in the low byte: R 255, G 128, B 0 gives 255 + 32768 = 33023
      // (0x0080FF).
      int c = newColor.R + (newColor.G << 8) + (newColor.B << 16);
      if (what == 1)
      {
        BCSettings.ClockBackground = c;
      }
      else if (what == 2)
      {
        BCSettings.ClockForegroundTime = c;
      }
      else if (what == 3)
      {
        BCSettings.LowColor = c;
      }
      else if (what == 4)
      {
        BCSettings.MediumColor = c;
      }
      else if (what == 5)
      {
        BCSettings.HighColor = c;
      }
      else if (what == 6)
      {
        BCSettings.ClockForegroundDate = c;
      }
      else if (what == 7)
      {
        BCSettings.ClockForegroundCPU = c;
      }
      // Saves after every pick, even when what matches no entry.
      BCSettings.AutoSave();
      m_pauseChange = false;
    }

    private void setFromUpDown(object sender, EventArgs e)
    {
      BCLog.Debug("setFromUpDown");
      if (!m_pauseChange)
      {
        // Rebuilds the colour from all three fields, since any one of them may be the one that
        // changed.
        m_behindColor = Color.FromArgb((int)RedNumericUpDown.Value, (int)GreenNumericUpDown.Value, (int)BlueNumericUpDown.Value);
        SetColor(m_behindColor);
        this.Refresh();
      }
    }

    /// <summary>
    /// Set in the constructor; palette painting and palette clicks both rely on it.
    /// </summary>
    Rectangle m_paletteRectangle;

    private void Picker_MouseDown(object sender, MouseEventArgs e)
    {
      BCLog.Debug("Picker_MouseDown");
      Point p = new Point( e.X, e.Y );
      // Clicks outside the palette area are ignored.
      if( m_paletteRectangle.Contains( p ) )
      {
        // The colour is read back from the rendered back buffer, so it includes the overlay drawn
        // over the hue fill.
        Color behindColor = m_backBuffer.GetPixel( e.X, e.Y );
        SetColor(behindColor);
        m_behindColor = behindColor;
        this.Refresh();
      }
    }

    private System.IO.MemoryStream strm;

    private void menuItemOk_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    private void menuItemCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void sliderPictureBox_MouseDown(object sender, MouseEventArgs e)
    {
      BCLog.Debug("sliderPictureBox_MouseDown: " + initialized);
      if (!initialized) return;

      // Samples the strip's image at half the click coordinates; a click at (40, 20) reads pixel
      // (20, 10).
      Color behindColor = (sliderPictureBox.Image as Bitmap).GetPixel(e.X / 2, e.Y / 2);
      SetColor(behindColor);
      m_behindColor = behindColor;
      this.Refresh();
    }

    private void pictureBoxGreyScale_MouseDown(object sender, MouseEventArgs e)
    {
      Color behindColor = (pictureBoxGreyScale.Image as Bitmap).GetPixel(e.X / 2, e.Y / 2);
      // Only the red channel is kept and copied into all three, so the result is always a grey.
      behindColor = Color.FromArgb(behindColor.R, behindColor.R, behindColor.R);
      SetColor(behindColor);
      m_behindColor = behindColor;
      this.Refresh();
    }

    private void Picker_Load(object sender, EventArgs e)
    {
      BCLog.Debug("Picker_Load");
      // Writes the starting colour into the up-downs and into the chosen settings entry.
      SetColor(m_behindColor);
    }

    private void buttonRedUp_Click(object sender, EventArgs e)
    {
      // Any change the helper makes to the control's Value reaches setFromUpDown through
      // ValueChanged.
      BCSettings.numericUp(RedNumericUpDown);
    }

    private void buttonGreenUp_Click(object sender, EventArgs e)
    {
      BCSettings.numericUp(GreenNumericUpDown);

    }

    private void buttonBlueUp_Click(object sender, EventArgs e)
    {
      BCSettings.numericUp(BlueNumericUpDown);

    }

    private void buttonRedDown_Click(object sender, EventArgs e)
    {
      BCSettings.numericDown(RedNumericUpDown);
    }

    private void buttonGreenDown_Click(object sender, EventArgs e)
    {
      BCSettings.numericDown(GreenNumericUpDown);

    }

    private void buttonBlueDown_Click(object sender, EventArgs e)
    {
      BCSettings.numericDown(BlueNumericUpDown);
    }
	}
}
