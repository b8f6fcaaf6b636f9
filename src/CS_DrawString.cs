using System.Drawing;
using System.Drawing.Drawing2D;

namespace NumSection
{
    /// <summary>
    /// 绘制旋转文字
    /// </summary>
    static class CS_DrawString
    {
        /// <summary>
        /// Draws text centred on centre, rotated by angle degrees; the Graphics transform is
        /// restored afterwards.
        /// </summary>
        static public void DrawStringR(Graphics grap, string text, Font font, Brush brush, PointF centre, float angle)
        {
            Matrix old = grap.Transform;
            SizeF size = grap.MeasureString(text, font);
            grap.TranslateTransform(centre.X, centre.Y);
            grap.RotateTransform(angle);
            grap.DrawString(text, font, brush, -size.Width / 2, -size.Height / 2);
            grap.Transform = old;
            old.Dispose();
        }
    }
}
