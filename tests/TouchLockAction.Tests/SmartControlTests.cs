/*
 * Tests the SmartButton and SmartLinkButton painting by calling OnPaint onto a bitmap and finding
 * the caption by its colour. Each control must paint its background in BackColor with a centred
 * caption in ForeColor. It must swap the two colours after a mouse press and restore them after
 * the release.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SmartControl;
using Xunit;

namespace TouchLockAction.Tests
{
    public class SmartControlTests
    {
        /// <summary>
        /// OnPaint is protected, so reflection calls it with a Graphics object for a bitmap the
        /// size of the control.
        /// </summary>
        static Bitmap Paint(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(control, new object[] { new PaintEventArgs(g, control.ClientRectangle) });
            }
            return bitmap;
        }

        /// <summary>Bounds of the pixels in the given colour.</summary>
        static Rectangle Find(Bitmap bitmap, Color color)
        {
            // The bounds start inverted, so right staying at -1 means no pixel matched and Empty
            // is returned.
            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                    {
                        left = Math.Min(left, x); top = Math.Min(top, y);
                        right = Math.Max(right, x); bottom = Math.Max(bottom, y);
                    }
            // Right and bottom are exclusive: pixels 50 to 69 give Left 50 and Right 70.
            return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        [Theory]
        [InlineData(typeof(SmartButton))]
        [InlineData(typeof(SmartLinkButton))]
        public void PaintsTheCaptionCentredAndSwapsColoursWhilePressed(Type type)
        {
            Control control = (Control)Activator.CreateInstance(type);
            control.Bounds = new Rectangle(0, 0, 120, 40);
            control.Text = "Ok";
            control.BackColor = Color.Blue;
            control.ForeColor = Color.Yellow;

            Bitmap up = Paint(control);
            Assert.Equal(Color.Blue.ToArgb(), up.GetPixel(3, 3).ToArgb());
            Rectangle caption = Find(up, Color.Yellow);
            Assert.False(caption.IsEmpty);
            // Left + Right − 120 is twice the caption's offset from the centre, so ±10 allows 5
            // pixels. For example, 50 + 70 − 120 gives 0.
            Assert.InRange(caption.Left + caption.Right - 120, -10, 10);
            // The same check is applied vertically, for a height of 40.
            Assert.InRange(caption.Top + caption.Bottom - 40, -10, 10);

            Ui.MouseDown(control, 5, 5);
            Bitmap down = Paint(control);
            // While the control is pressed, the corner is painted in the fore colour.
            Assert.Equal(Color.Yellow.ToArgb(), down.GetPixel(3, 3).ToArgb());
            Assert.False(Find(down, Color.Blue).IsEmpty);
            // The pressed caption is drawn in the back colour, in the same place as before.
            Assert.True(Find(down, Color.Blue).IntersectsWith(caption));

            // The release goes through OnMouseUp directly, with the same point as the press.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Assert.Equal(Color.Blue.ToArgb(), Paint(control).GetPixel(3, 3).ToArgb());
        }
    }
}
