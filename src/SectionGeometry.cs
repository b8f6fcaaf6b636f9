/*
 * Small plane-geometry helpers: a signed angle between two vectors, a line's slope and intercept,
 * and a distance.
 */
using System;
using System.Drawing;

namespace NumSection
{
    static class SectionGeometry
    {
        //计算角度
        static public double angle(PointF o,PointF s,PointF e)
        {
            double cosfi,dist,fi;
            double dx1 = s.X - o.X;
            double dy1 = s.Y - o.Y;
            double dx2 = e.X - o.X;
            double dy2 = e.Y - o.Y;

            // The cosine comes from the dot product over the product of the lengths, and the
            // cross-product sign then picks the sign of the angle, so o=(0,0), s=(1,0), e=(0,1)
            // gives +π/2. A zero-length vector gives NaN.
            cosfi=dx1*dx2+dy1*dy2;
            dist=(dx1*dx1+dy1*dy1)*(dx2*dx2+dy2*dy2);
            cosfi /=Math.Sqrt(dist);
            if(cosfi>=1.0)
                return 0;
            if(cosfi<=-1.0)
                return -Math.PI;
            fi=Math.Acos(cosfi);
            if( dx1*dy2-dy1*dx2 >0)
                return fi;
            return -fi;

        }

        //计算直线函数
        static public bool getKandB(PointF point1, PointF point2, out float k, out float b)
        {
            // Vertical lines have no slope, so this returns false with k and b set to 0; (0,1) and
            // (2,5) give k=2 and b=1.
            if (point1.X == point2.X)
            {
                k = 0;
                b = 0;
                return false;
            }
            k = (point1.Y - point2.Y) / (point1.X - point2.X);
            b = point1.Y - k * point1.X;
            return true;
        }

        //计算直线长度
        static public double PointLength(double P1x, double P1y, double P2x, double P2y)
        {
            return (Math.Sqrt(Math.Pow(P1x - P2x, 2) + Math.Pow(P1y - P2y, 2)));
        }
    }
}
