/*
 * Two plain point records for grid values: coordinates, screen position, layer height, time and
 * value. They differ only in height, which is an int in JWPoint and folder-name text in JWPointLT.
 */
using System;

namespace NumSection
{
    public class JWPoint
    {
        
        public float Lon;
        public float Lat;
        public float X;
        public float Y;
        public int height;
        public DateTime time;
        public int hour;
        public float Value;
        public JWPoint()
        { }
        public JWPoint(float flon,float flat)
        {
            Lon=flon;
            Lat=flat;
        }
        /// <summary>
        /// Used by the grid loaders; X, Y and hour stay at their default 0.
        /// </summary>
        public JWPoint(float flon, float flat,int iheight,DateTime ttime,float fvalue)
        {
            Lon = flon;
            Lat = flat;
            height = iheight;
            time = ttime;
            Value = fvalue;
        }
    }
    public class JWPointLT
    {

        public float Lon;
        public float Lat;
        public float X;
        public float Y;
        /// <summary>
        /// Kept as text, so any folder name is accepted, not only numbers.
        /// </summary>
        public string height;
        public DateTime time;
        public int hour;
        public float Value;
        public JWPointLT()
        { }
        public JWPointLT(float flon, float flat)
        {
            Lon = flon;
            Lat = flat;
        }
        public JWPointLT(float flon, float flat, string iheight, DateTime ttime, float fvalue)
        {
            Lon = flon;
            Lat = flat;
            height = iheight;
            time = ttime;
            Value = fvalue;
        }
    }
}
