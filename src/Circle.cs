using System.Collections;
using System.Drawing;

namespace NumSection
{
    /// <summary>
    /// 绘制数据点
    /// </summary>
    static class Circle
    {
        /// <summary>
        /// Draws a circle of the given radius at the pixel X, Y of each JWPoint or JWPointLT.
        /// </summary>
        static public void DrawCircle(Graphics grap, Pen pen, ArrayList points, int radius)
        {
            foreach (object point in points)
            {
                PointF p;
                if (point is JWPoint)
                    p = new PointF(((JWPoint)point).X, ((JWPoint)point).Y);
                else if (point is JWPointLT)
                    p = new PointF(((JWPointLT)point).X, ((JWPointLT)point).Y);
                else
                    continue;
                grap.DrawEllipse(pen, p.X - radius, p.Y - radius, 2 * radius, 2 * radius);
            }
        }
    }
}
