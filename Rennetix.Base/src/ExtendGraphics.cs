/*
 * Extension methods for a WPF DrawingContext that snap lines to device pixels and draw text as
 * geometry. Both text drawers format the string with a TypefaceExtended and center it vertically
 * on the given point. If the text would overlap something already placed, they skip drawing and
 * return that earlier shape or rectangle. Otherwise they draw and return the new outline or
 * bounds, which a caller can pass back in to avoid collisions. The static DrawAlwaysBounds flag
 * adds debug rectangles around drawn text.
 */
using System;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Serialization;
using Rennetix.Base.Interface;
using System.Windows;
namespace Rennetix.Base
{
    public static class ExtendGraphics
    {
        static public Point SnapToDevicePixel(this Point point, Pen pen)
        {
            // Rounds to whole units and offsets by half the pen thickness, or by 0.5 with no pen,
            // so a 1-unit line at 10.2 is centered at 10.5 and covers exactly one pixel row at 96
            // DPI.
            if (pen == null)
                return new Point(Math.Round(point.X) + 0.5, Math.Round(point.Y) + 0.5);
            else
                return new Point(Math.Round(point.X) + pen.Thickness / 2, Math.Round(point.Y) + pen.Thickness / 2);
        }

        static public void DrawLineSnapped(this DrawingContext drawingcontext, Pen pen, Point point1, Point point2)
        {
            drawingcontext.DrawLine(pen, point1.SnapToDevicePixel(pen), point2.SnapToDevicePixel(pen));
        }

        /// <summary>
        /// Shared by all callers; when true, every drawn text also gets its render bounds outlined.
        /// </summary>
        static public bool DrawAlwaysBounds = false;
        static public Geometry DrawRotatedText(this DrawingContext drawingContext, string text, TypefaceExtended typeFace, Pen pen, Brush brush, Point point, double angle)
        {
            return drawingContext.DrawRotatedText(text, typeFace, pen, brush, point, angle, null);
        }

        static public Geometry DrawRotatedText(this DrawingContext drawingContext, string text, TypefaceExtended typeFace, Pen pen, Brush brush, Point point, double angle, params Geometry[] baseGeometry)
        {
            FormattedText formattedText = new FormattedText(
                    text,
                    System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    typeFace,
                    typeFace.FontSize,
                    typeFace.Foreground);
            formattedText.TextAlignment = typeFace.TextAlignment;

            // The origin is moved up by half the text height, so the given point marks the
            // vertical middle of the text.
            Geometry geometry = formattedText.BuildGeometry(new Point(point.X, point.Y - formattedText.Height / 2));
            // Rotates by angle degrees around the anchor point itself.
            geometry.Transform = new RotateTransform(angle, point.X, point.Y);
            // Each earlier geometry is intersected with the new text, and the first one with a
            // non-empty overlap is returned with nothing drawn. A caller can detect a skipped draw
            // by comparing the result with its inputs.
            if (baseGeometry != null) foreach (Geometry g in baseGeometry)
                {
                    CombinedGeometry gc = new CombinedGeometry( GeometryCombineMode.Intersect, g, geometry);
                    if (!gc.Bounds.IsEmpty)
                    {
                        return g;
                    }
                }
           
                    drawingContext.DrawGeometry(brush, pen, geometry);
            if (DrawAlwaysBounds)
            {
                Rect bnds = geometry.GetRenderBounds(pen);
                drawingContext.DrawRectangle((Brush)null, new Pen(Brushes.Black, 1), bnds);
            }

            return geometry;

        }

        /// <summary>
        /// Overload that always applies the left and right edge checks.
        /// </summary>
        static public Rect DrawNormalText(this DrawingContext drawingContext, string text, Rect Bound, TypefaceExtended typeFace, Pen pen, Brush brush, Point point, Rect baseRect)
        {
            return drawingContext.DrawNormalText(text, Bound, typeFace, pen, brush, point, baseRect, true);
        }
        static public Rect DrawNormalText(this DrawingContext drawingContext, string text, Rect Bound, TypefaceExtended typeFace, Pen pen, Brush brush, Point point, Rect baseRect, bool check)
        {
            FormattedText formattedText = new FormattedText(
                    text,
                    System.Globalization.CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    typeFace,
                    typeFace.FontSize,
                    typeFace.Foreground);
            formattedText.TextAlignment = typeFace.TextAlignment;

            Geometry geometry = formattedText.BuildGeometry(new Point(point.X, point.Y - formattedText.Height / 2));
            // The bounds include the pen and are grown by 5 on every side to keep a margin between
            // labels; a 40 by 12 box becomes 50 by 22.
            Rect bnds = geometry.GetRenderBounds(pen);
            bnds.Inflate(new Size(5, 5));
            // An empty baseRect means there is nothing to avoid; otherwise any overlap returns
            // baseRect unchanged and nothing is drawn.
            if (!baseRect.IsEmpty)
            {
                if (baseRect.IntersectsWith(bnds))
                {
                    return baseRect;
                }
            }
            // With check on, text reaching past the left edge at 0 or past the right edge of Bound
            // is also skipped, and baseRect is returned.
            if (check)
            {
                if (bnds.Left < 0)
                    return baseRect;
                if (bnds.Right > Bound.Right)
                    return baseRect;
            }
            drawingContext.DrawGeometry(brush, pen, geometry);

            if (DrawAlwaysBounds)
            {
                Rect bnds2 = geometry.GetRenderBounds(pen);
                drawingContext.DrawRectangle((Brush)null, new Pen(Brushes.Black, 1), bnds2);
                bnds2.Inflate(new Size(5, 5));
                drawingContext.DrawRectangle((Brush)null, new Pen(Brushes.Red, 1), bnds2);
            }
            // Returns the inflated bounds, which the caller can pass as baseRect for the next
            // label.
            return bnds;
        }
    }
}
