using System;
using System.Drawing;

namespace VALNOTRA.Common
{
    /// <summary>
    /// Geometry helpers used to draw the LoadingControl.
    /// </summary>
    public static class DrawingExtensions
    {
        /// <summary>
        /// Gets the center point of a rectangle.
        /// </summary>
        public static PointF GetCenterPoint(this Rectangle rect)
        {
            return new PointF(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f);
        }

        /// <summary>
        /// Gets the point on the circle around center with the given radius, at the angle in degrees.
        /// </summary>
        public static PointF GetCirclePoint(this PointF center, int radius, double angle)
        {
            double radian = Math.PI * angle / 180.0;
            return new PointF(center.X + radius * (float)Math.Cos(radian), center.Y + radius * (float)Math.Sin(radian));
        }
    }
}
