/*
 * Paints a flat button that swaps its fore and back colors while a mouse button is held on it.
 * Mouse down and up set the pressed flag and call Invalidate, so OnPaint redraws with the swapped
 * colors.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SmartControl
{
    public class SmartButton : Control
    {
        private bool pressed = false;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            pressed = true;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            SolidBrush ForeBrush = new SolidBrush((pressed) ? base.BackColor : base.ForeColor );
            SolidBrush BackBrush = new SolidBrush((pressed) ? base.ForeColor  : base.BackColor);
            e.Graphics.FillRectangle(BackBrush, this.ClientRectangle);
            if (Text.Length > 0) {
                SizeF TextSize = e.Graphics.MeasureString(Text, Font);
                e.Graphics.DrawString(Text, this.Font, ForeBrush, (ClientSize.Width - TextSize.Width) / 2, (ClientSize.Height - TextSize.Height) / 2);
            }
            // The minus one keeps the right and bottom border lines inside the client area,
            // because DrawRectangle draws one pixel past the given width and height.
            e.Graphics.DrawRectangle(Pens.Black, 0, 0, ClientSize.Width-1, ClientSize.Height-1);
            ForeBrush.Dispose();
            BackBrush.Dispose();
            base.OnPaint(e);
        }
    }
}
