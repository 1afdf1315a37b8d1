/*
 * Draws one rounded border on top of an ordinary panel. Each property setter repaints, and OnPaint
 * builds a closed path of four corner arcs, inset inside the client area, and strokes it with an
 * anti-aliased pen.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TELDEROGenericCommonUI.Controls
{
    /// <summary>Panel that paints a border of BorderColor and BorderWidth with corners rounded by Curvature (radius in pixels).</summary>
    public class RoundedPanel : Panel
    {
        private Color borderColor = Color.Black;
        private int borderWidth = 1;
        private int curvature = 8;

        public RoundedPanel()
        {
            // User painting with double buffering avoids flicker, and ResizeRedraw repaints the
            // whole border on a size change rather than only the newly exposed strip.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public int BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; Invalidate(); }
        }

        public int Curvature
        {
            get { return curvature; }
            set { curvature = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (borderWidth <= 0)
                return;
            // The pen is centred on the path, so the path is inset by half the border width.
            Rectangle bounds = ClientRectangle;
            // For a border width of 3 the inset is (3 + 1) / 2 = 2 pixels on every side.
            bounds.Inflate(-(borderWidth + 1) / 2, -(borderWidth + 1) / 2);
            // The diameter is limited by the smaller side so opposite arcs never overlap;
            // curvature 8 on a 10-pixel-high area gives 10, and curvature 0 gives a plain
            // rectangle.
            int diameter = System.Math.Min(2 * curvature, System.Math.Min(bounds.Width, bounds.Height));
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;
            using (GraphicsPath path = new GraphicsPath())
            using (Pen pen = new Pen(borderColor, borderWidth))
            {
                if (diameter <= 0)
                {
                    path.AddRectangle(bounds);
                }
                else
                {
                    // Arcs run clockwise from the top-left corner, each sweeping 90 degrees; the
                    // path joins them with straight edges, and CloseFigure adds the left edge back
                    // to the start.
                    path.AddArc(bounds.Left, bounds.Top, diameter, diameter, 180, 90);
                    path.AddArc(bounds.Right - diameter, bounds.Top, diameter, diameter, 270, 90);
                    path.AddArc(bounds.Right - diameter, bounds.Bottom - diameter, diameter, diameter, 0, 90);
                    path.AddArc(bounds.Left, bounds.Bottom - diameter, diameter, diameter, 90, 90);
                    path.CloseFigure();
                }
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.DrawPath(pen, path);
            }
        }
    }
}
