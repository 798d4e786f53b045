using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace JalriMex.Presentation
{
    /// <summary>
    /// Drawing helpers for the themed controls. Pens and brushes are cached per colour until
    /// <see cref="Reset"/>, which the theme service calls when the theme changes.
    /// </summary>
    public static class GraphicsUtils
    {
        private static Dictionary<Color, Pen> pens = new Dictionary<Color, Pen>();
        private static Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();

        /// <summary>
        /// Releases the cached pens and brushes.
        /// </summary>
        public static void Reset()
        {
            lock (pens)
            {
                foreach (Pen pen in pens.Values)
                {
                    pen.Dispose();
                }
                pens.Clear();

                foreach (SolidBrush brush in brushes.Values)
                {
                    brush.Dispose();
                }
                brushes.Clear();
            }
        }

        /// <summary>
        /// Gets a one-pixel pen of the colour; the caller must not dispose it.
        /// </summary>
        public static Pen GetCachedPen(Color color)
        {
            lock (pens)
            {
                Pen pen;
                if (!pens.TryGetValue(color, out pen))
                {
                    pen = new Pen(color);
                    pens.Add(color, pen);
                }
                return pen;
            }
        }

        private static SolidBrush GetCachedBrush(Color color)
        {
            lock (pens)
            {
                SolidBrush brush;
                if (!brushes.TryGetValue(color, out brush))
                {
                    brush = new SolidBrush(color);
                    brushes.Add(color, brush);
                }
                return brush;
            }
        }

        public static void FillBackground(Graphics g, Rectangle rect, Color color)
        {
            g.FillRectangle(GetCachedBrush(color), rect);
        }

        /// <summary>
        /// Draws the outline of the rectangle; as with Graphics.DrawRectangle, its right and bottom
        /// lines fall on rect.Right and rect.Bottom.
        /// </summary>
        public static void DrawRectangle(Graphics g, Rectangle rect, Color color)
        {
            g.DrawRectangle(GetCachedPen(color), rect);
        }

        public static void DrawRectangle(Graphics g, Rectangle rect, Color color, DashStyle dashStyle)
        {
            using (Pen pen = new Pen(color))
            {
                pen.DashStyle = dashStyle;
                g.DrawRectangle(pen, rect);
            }
        }

        public static void DrawString(Graphics g, string text, Font font, Color color, Rectangle rect, TextFormatFlags flags)
        {
            TextRenderer.DrawText(g, text, font, rect, color, flags);
        }

        /// <summary>
        /// Makes a text fit for drawing on one line: null becomes empty and line breaks become
        /// spaces.
        /// </summary>
        public static string FilterString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            return text.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
        }

        /// <summary>
        /// Fills the rectangle with the background colour and draws its border inside it, rounding
        /// the corners the corner style names. Empty colours are not drawn.
        /// </summary>
        public static void RenderStyledRectangle(Graphics g, Rectangle rect, StyleColor styleColor, CornerStyle cornerStyle)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }

            Rectangle border = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            Color background = styleColor.BackgroundColor;
            Color outer = styleColor.BandColor.OuterBorderColor;
            if (cornerStyle.CornerRadius <= 0 || cornerStyle.CornerParts == CornerParts.None)
            {
                if (!background.IsEmpty)
                {
                    g.FillRectangle(GetCachedBrush(background), rect);
                }
                if (!outer.IsEmpty)
                {
                    g.DrawRectangle(GetCachedPen(outer), border);
                }
                return;
            }

            using (GraphicsPath path = CreateRoundedPath(border, cornerStyle))
            {
                SmoothingMode smoothingMode = g.SmoothingMode;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                if (!background.IsEmpty)
                {
                    g.FillPath(GetCachedBrush(background), path);
                }
                if (!outer.IsEmpty)
                {
                    g.DrawPath(GetCachedPen(outer), path);
                }
                g.SmoothingMode = smoothingMode;
            }
        }

        private static GraphicsPath CreateRoundedPath(Rectangle r, CornerStyle cornerStyle)
        {
            int d = Math.Min(cornerStyle.CornerRadius * 2, Math.Min(r.Width, r.Height));
            CornerParts parts = cornerStyle.CornerParts;
            GraphicsPath path = new GraphicsPath();

            if ((parts & CornerParts.TopLeft) != 0) path.AddArc(r.X, r.Y, d, d, 180, 90);
            else path.AddLine(r.X, r.Y, r.X, r.Y);
            if ((parts & CornerParts.TopRight) != 0) path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            else path.AddLine(r.Right, r.Y, r.Right, r.Y);
            if ((parts & CornerParts.BottomRight) != 0) path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            else path.AddLine(r.Right, r.Bottom, r.Right, r.Bottom);
            if ((parts & CornerParts.BottomLeft) != 0) path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            else path.AddLine(r.X, r.Bottom, r.X, r.Bottom);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Draws the border one pixel inside the rectangle, so a rectangle one pixel larger than a
        /// control on every side puts the border on the control's edge.
        /// </summary>
        public static void RenderRectangleBorder(Graphics g, Rectangle rect, BandColor bandColor)
        {
            if (!bandColor.OuterBorderColor.IsEmpty)
            {
                g.DrawRectangle(GetCachedPen(bandColor.OuterBorderColor), rect.X + 1, rect.Y + 1, rect.Width - 3, rect.Height - 3);
            }
        }

        public static void RenderSelectionRectangle(Graphics g, Rectangle rect, SelectionStyle selectionStyle)
        {
            RenderStyledRectangle(g, rect, selectionStyle.StyleColor, CornerStyle.Empty);
        }

        public static void RenderVerticalSeparator(Graphics g, int x, int yTop, int yBottom, Color color)
        {
            g.DrawLine(GetCachedPen(color), x, yTop, x, yBottom);
        }

        public static void RenderHorizontalSeparator(Graphics g, int left, int right, int y, Color color)
        {
            g.DrawLine(GetCachedPen(color), left, y, right, y);
        }

        public static void RenderUpArrow(Graphics g, Rectangle rect, ArrowColor arrowColor)
        {
            RenderArrow(g, rect, arrowColor, ArrowDirection.Up);
        }

        public static void RenderDownArrow(Graphics g, Rectangle rect, ArrowColor arrowColor)
        {
            RenderArrow(g, rect, arrowColor, ArrowDirection.Down);
        }

        public static void RenderLeftArrow(Graphics g, Rectangle rect, ArrowColor arrowColor)
        {
            RenderArrow(g, rect, arrowColor, ArrowDirection.Left);
        }

        public static void RenderRightArrow(Graphics g, Rectangle rect, ArrowColor arrowColor)
        {
            RenderArrow(g, rect, arrowColor, ArrowDirection.Right);
        }

        /// <summary>
        /// Fills a small triangle centred in the rectangle, pointing in the direction: its height
        /// is half the rectangle's smaller side (2 to 4 pixels) and its base twice that.
        /// </summary>
        private static void RenderArrow(Graphics g, Rectangle rect, ArrowColor arrowColor, ArrowDirection direction)
        {
            int h = Math.Max(2, Math.Min(4, Math.Min(rect.Width, rect.Height) / 2));
            int cx = rect.X + rect.Width / 2;
            int cy = rect.Y + rect.Height / 2;
            Point[] points;
            switch (direction)
            {
                case ArrowDirection.Up:
                    points = new Point[] { new Point(cx - h, cy + h / 2), new Point(cx + h, cy + h / 2), new Point(cx, cy - h / 2 - 1) };
                    break;
                case ArrowDirection.Down:
                    points = new Point[] { new Point(cx - h, cy - h / 2), new Point(cx + h, cy - h / 2), new Point(cx, cy + h / 2 + 1) };
                    break;
                case ArrowDirection.Left:
                    points = new Point[] { new Point(cx + h / 2, cy - h), new Point(cx + h / 2, cy + h), new Point(cx - h / 2 - 1, cy) };
                    break;
                default:
                    points = new Point[] { new Point(cx - h / 2, cy - h), new Point(cx - h / 2, cy + h), new Point(cx + h / 2 + 1, cy) };
                    break;
            }
            g.FillPolygon(GetCachedBrush(arrowColor.Color), points);
        }
    }
}
