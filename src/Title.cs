using System.Drawing;

namespace NumSection
{
    /// <summary>
    /// 绘制标题
    /// </summary>
    static class Title
    {
        /// <summary>
        /// Draws text in the pen's colour, vertically centred in rect: right-aligned when align is
        /// 3, centred otherwise.
        /// </summary>
        static public void DrawCaption(Graphics grap, RectangleF rect, string text, Pen pen, int align)
        {
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = align == 3 ? StringAlignment.Far : StringAlignment.Center;
            float fontSize = rect.Height * 0.4f;
            if (fontSize < 8) fontSize = 8;
            using (Font font = new Font("黑体", fontSize))
            using (Brush brush = new SolidBrush(pen.Color))
            {
                grap.DrawString(text, font, brush, rect, format);
            }
        }
    }
}
