/*
 * Holds one layer's grid header and its list of points, with lookups that find a point by exact
 * longitude and latitude.
 */
using System;
using System.Collections;

namespace NumSection
{
    public class LayerJWPoints
    {
        public string filePathName;
        
        public float StartLat;
        public float EndLat;
        public float StartLon;
        public float EndLon;

        public int height;
        public DateTime time;

        /// <summary>
        /// May hold JWPoint or JWPointLT objects; each lookup casts every element it visits to its
        /// own type, so that type must match the list's contents or an InvalidCastException is
        /// thrown.
        /// </summary>
        public ArrayList ListPointsValue;
        public float LonNum;
        public float LatNum;
        public float LonDistance;
        public float LatDistance;

        public float MinLon;
        public float MinLat;
        public float MaxLon;
        public float MaxLat;
        public float numMax;
        public float numMin;

        public string heightLT;

        /// <summary>
        /// A linear scan returns the first exact float match, or null for a null list or no match;
        /// coordinates must equal the stored floats, so 30.0001 will not find 30.
        /// </summary>
        public JWPoint getPoint(float fLon,float fLat)
        {
            if (ListPointsValue == null) return null;
            for (int Num = 0; Num < ListPointsValue.Count; ++Num)
            {
                if (((JWPoint)ListPointsValue[Num]).Lon == fLon && ((JWPoint)ListPointsValue[Num]).Lat == fLat)
                {
                    return ((JWPoint)ListPointsValue[Num]);
                }
            }
            return null;
        }

        public JWPointLT getPointLT(float fLon, float fLat)
        {
            if (ListPointsValue == null) return null;
            for (int Num = 0; Num < ListPointsValue.Count; ++Num)
            {
                if (((JWPointLT)ListPointsValue[Num]).Lon == fLon && ((JWPointLT)ListPointsValue[Num]).Lat == fLat)
                {
                    return ((JWPointLT)ListPointsValue[Num]);
                }
            }
            return null;
        }
    }
}
