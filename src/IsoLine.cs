/*
 * Paints a grid of points whose screen positions are already worked out as filled colour bands,
 * and can also trace the band boundaries as line segments. Both public methods hand off to one
 * routine. That routine copies the pixel positions and values out of the point list, fills each
 * cell, and then, if Property asks for lines, walks every inner band level over every cell.
 * Property is read only for the line switch and the line colour, so when it is null only the fill
 * is drawn.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NumSection
{
    /// <summary>
    /// 填色和等值线：点按行排列，yju.Length 行，xju.Length 列，每个点的像素坐标已算好
    /// </summary>
    public class IsoLine
    {
        public Property property;

        /// <summary>
        /// Both entry points draw alike; a list may mix JWPoint and JWPointLT.
        /// </summary>
        public void isoLine(Graphics grap, ArrayList points, float[] xju, float[] yju, float numMin, float numMax, ArrayList colors)
        {
            drawGrid(grap, points, xju, yju, numMin, numMax, colors);
        }

        public void isoLineLT(Graphics grap, ArrayList points, float[] xju, float[] yju, float numMin, float numMax, ArrayList colors)
        {
            drawGrid(grap, points, xju, yju, numMin, numMax, colors);
        }

        /// <summary>
        /// Fills each cell with the colour of the band its mean value falls in, bands as the
        /// legend draws them (numMin + (numMax - numMin) * i / colors.Count); with 等值线显示 the band
        /// edges are drawn too, found by linear interpolation on each cell's edges.
        /// </summary>
        private void drawGrid(Graphics grap, ArrayList points, float[] xju, float[] yju, float numMin, float numMax, ArrayList colors)
        {
            if (points == null || xju == null || yju == null || colors == null || colors.Count < 1)
                return;
            int cols = xju.Length;
            int rows = yju.Length;
            // A cell needs a 2 by 2 block, so fewer rows or columns draw nothing; points past rows
            // * cols are ignored.
            if (rows < 2 || cols < 2 || points.Count < rows * cols)
                return;
            PointF[] pix = new PointF[rows * cols];
            float[] val = new float[rows * cols];
            for (int i = 0; i < pix.Length; i++)
            {
                if (points[i] is JWPoint)
                {
                    JWPoint p = (JWPoint)points[i];
                    pix[i] = new PointF(p.X, p.Y);
                    val[i] = p.Value;
                }
                else
                {
                    // Anything that is not a JWPoint is cast to JWPointLT, so any other type
                    // throws InvalidCastException here.
                    JWPointLT p = (JWPointLT)points[i];
                    pix[i] = new PointF(p.X, p.Y);
                    val[i] = p.Value;
                }
            }
            int n = colors.Count;
            // Smoothing off while filling, so neighbouring cells leave no seams between them.
            SmoothingMode mode = grap.SmoothingMode;
            grap.SmoothingMode = SmoothingMode.None;
            for (int r = 0; r < rows - 1; r++)
            {
                for (int c = 0; c < cols - 1; c++)
                {
                    // Row-major index of the cell's first corner: a + 1 is the next column and a +
                    // cols the next row.
                    int a = r * cols + c;
                    float mean = (val[a] + val[a + 1] + val[a + cols] + val[a + cols + 1]) / 4;
                    // Example: with numMin 0, numMax 10 and five colours, a mean of 7 gives 7 / 10
                    // * 5 = 3.5, which is band 3. When numMax <= numMin, every cell falls in band
                    // 0.
                    int band = numMax > numMin ? (int)((mean - numMin) / (numMax - numMin) * n) : 0;
                    // Clamps means at or past the ends of the range; a mean equal to numMax gives
                    // band n, which becomes n - 1.
                    band = Math.Max(0, Math.Min(n - 1, band));
                    using (Brush brush = new SolidBrush((Color)colors[band]))
                    {
                        grap.FillPolygon(brush, new PointF[] { pix[a], pix[a + 1], pix[a + cols + 1], pix[a + cols] });
                    }
                }
            }
            grap.SmoothingMode = mode;
            if (property == null || !property.等值线显示)
                return;
            Pen pen = new Pen(property.等值线画笔颜色);
            // The levels are the n - 1 inner band edges, so a single colour draws no lines.
            for (int i = 1; i < n; i++)
            {
                float level = numMin + (numMax - numMin) * i / n;
                for (int r = 0; r < rows - 1; r++)
                {
                    for (int c = 0; c < cols - 1; c++)
                    {
                        // The cell's corners in turn, so that each pair below is one edge.
                        int a = r * cols + c;
                        int[] corner = new int[] { a, a + 1, a + cols + 1, a + cols, a };
                        ArrayList cross = new ArrayList();
                        for (int e = 0; e < 4; e++)
                        {
                            float v1 = val[corner[e]];
                            float v2 = val[corner[e + 1]];
                            // An edge is cut when exactly one end is below the level. Equal values
                            // count as not below, so v2 - v1 is never zero here.
                            if ((v1 < level) != (v2 < level))
                            {
                                // t is the fraction along the edge from the first corner; for
                                // example, v1 2, v2 6 and level 5 give t = 0.75.
                                float t = (level - v1) / (v2 - v1);
                                PointF p1 = pix[corner[e]];
                                PointF p2 = pix[corner[e + 1]];
                                cross.Add(new PointF(p1.X + (p2.X - p1.X) * t, p1.Y + (p2.Y - p1.Y) * t));
                            }
                        }
                        // The edges form a closed loop, so a cell has 0, 2 or 4 crossings. With 4,
                        // they are joined first to second and third to fourth, in edge order.
                        for (int k = 0; k + 1 < cross.Count; k += 2)
                        {
                            grap.DrawLine(pen, (PointF)cross[k], (PointF)cross[k + 1]);
                        }
                    }
                }
            }
            pen.Dispose();
        }
    }
}
