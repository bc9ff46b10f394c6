using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Calrivex.Lib.WinControls.Buttons
{
    /// <summary>
    /// A flat button drawn as a rounded rectangle, lighter while the pointer is over it.
    /// </summary>
    public class RoundButton : Button
    {
        private bool hot;

        public RoundButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            TextAlign = ContentAlignment.MiddleLeft;
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            hot = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            hot = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(Parent != null ? Parent.BackColor : BackColor);
            Rectangle r = new Rectangle(0, 0, Width - 1, Height - 1);
            int d = System.Math.Min(r.Height, 12);
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(r.X, r.Y, d, d, 180, 90);
                path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
                path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
                path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
                path.CloseFigure();
                Color back = hot ? ControlPaint.Light(BackColor) : BackColor;
                using (SolidBrush b = new SolidBrush(back))
                    g.FillPath(b, path);
                using (Pen p = new Pen(ControlPaint.Dark(BackColor)))
                    g.DrawPath(p, path);
            }
            TextRenderer.DrawText(g, Text, Font, new Rectangle(6, 0, Width - 12, Height), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
