/*
 * Builds a black form holding a SmartButton and a SmartLinkButton, wires both clicks to one shared
 * counter shown in the caption, then runs the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SmartControl.Example
{
    /// <summary>
    /// Shows a SmartButton and a SmartLinkButton; pressing either swaps its colours, and a click
    /// counts in the form's caption.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form form = new Form();
            form.Text = "SmartControl example";
            form.BackColor = Color.Black;
            form.ClientSize = new Size(240, 120);

            SmartButton button = new SmartButton();
            button.Text = "SmartButton";
            button.BackColor = Color.FromArgb(64, 64, 64);
            button.ForeColor = Color.White;
            // With x from 20 to 220 in a 240-wide client area, each side keeps a 20-pixel margin.
            button.Bounds = new Rectangle(20, 16, 200, 40);

            SmartLinkButton link = new SmartLinkButton();
            link.Text = "SmartLinkButton";
            link.BackColor = Color.Black;
            link.ForeColor = Color.DeepSkyBlue;
            link.Bounds = new Rectangle(20, 68, 200, 36);

            int clicks = 0;
            // The delegate captures clicks, so both controls add to one count: a button click then
            // a link click shows "Clicks: 2".
            EventHandler count = delegate { clicks++; form.Text = "Clicks: " + clicks; };
            button.Click += count;
            link.Click += count;

            form.Controls.Add(button);
            form.Controls.Add(link);
            Application.Run(form);
        }
    }
}
