/*
 * Paints a borderless control as a filled rectangle with centered text, swapping fore and back
 * colors while pressed. Mouse down and up set the pressed flag and call Invalidate so OnPaint
 * redraws.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SmartControl
{
    public class SmartLinkButton : Control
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
            SolidBrush ForeBrush = new SolidBrush((pressed) ? base.BackColor : base.ForeColor);
            SolidBrush BackBrush = new SolidBrush((pressed) ? base.ForeColor : base.BackColor);
            e.Graphics.FillRectangle(BackBrush, this.ClientRectangle);
            if (Text.Length > 0)
            {
                SizeF TextSize = e.Graphics.MeasureString(Text, Font);
                // Half the leftover space offsets the measured text to center it, so a 100-wide
                // client with 40-wide text starts drawing at x 30.
                e.Graphics.DrawString(Text, this.Font, ForeBrush, (ClientSize.Width - TextSize.Width) / 2, (ClientSize.Height - TextSize.Height) / 2);
            }
            ForeBrush.Dispose();
            BackBrush.Dispose();
            base.OnPaint(e);
        }
    }
}
