using System;
using System.Drawing;

namespace NumSection
{
    /// <summary>
    /// 坐标换算：距离-气压坐标转为屏幕坐标
    /// </summary>
    static class PointChange
    {
        /// <summary>
        /// p is (distance, pressure). origin is the bottom-left corner of the plot, xMin the
        /// distance at origin and yMin the pressure at the bottom; the vertical axis is ln p.
        /// </summary>
        static public PointF LnPXYChange(PointF p, PointF origin, float xMin, float yMin, float kx, float ky)
        {
            float x = origin.X + (p.X - xMin) * kx;
            float y = origin.Y - (float)(Math.Log(yMin) - Math.Log(p.Y)) * ky;
            return new PointF(x, y);
        }
    }
}
