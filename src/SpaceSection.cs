/*
 * Builds a vertical cross-section through layered grid data along a straight line between two
 * lon/lat points, then maps it onto a chart rectangle. readFile checks its arguments and hands
 * loading to the inherited readData. getListPoints picks one getCross method by the line's
 * direction and slope; that method uses the first layer's grid to place points where the line
 * meets grid columns or rows. A matching getListForUnsure method then interpolates every layer's
 * value at those points into ListSelectValuePoints, and getListPoints records the line length and
 * value range. The grid steps and bounds the getCross methods copy into fields are reused by that
 * interpolation. xyChange relies on what getListPoints leaves: it turns the points into pixel
 * positions on a vertical scale built from natural logs of YMin and YMax, and fills xju and yju
 * with pixel offsets.
 */
using System;
using System.Collections;
using System.Drawing;
namespace NumSection
{
    /// <summary>
    /// 根据不规则要素场读取NC文件，生成切面数据，分别计算X和Y的距离
    /// 给出数值域
    /// 返回结果
    /// </summary>
    internal class SpaceSection:Section
    {
        public SpaceSection()
            : base()
        {
        }


        /// <summary>
        /// Runs its cleanup once; the _disposed flag makes later calls return at once. When
        /// disposing, it empties and drops the four point lists before passing on to the base
        /// class. xju, yju and the grid fields are left as they are.
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if (_disposed)
                return;
            if (isDisposing)
            {
                if (ListSelectValuePoints != null)
                {
                    ListSelectValuePoints.Clear();
                    ListSelectValuePoints = null;
                }
                if (ListPoints != null)
                {
                    ListPoints.Clear();
                    ListPoints = null;
                }
                if (Listxju != null)
                {
                    Listxju.Clear();
                    Listxju = null;
                }
                if (Listyju != null)
                {
                    Listyju.Clear();
                    Listyju = null;
                }
            }
            base.Dispose(isDisposing);

            _disposed = true;
        }

        #region 公共数据
        /// <summary>
        /// Guards Dispose against running its cleanup twice.
        /// </summary>
        private bool _disposed = false;
        //存储的点
        public ArrayList ListPoints;
        //没有插值过的仅有一个连线上的点
        public ArrayList ListSelectValuePoints;
        //最大最小值
        public float numMin = float.PositiveInfinity;
        /// <summary>
        /// numMin and numMax start at the infinities and stay there until getListPoints finds at
        /// least one interpolated value. From then on they hold the smallest and largest value over
        /// all layers.
        /// </summary>
        public float numMax = float.NegativeInfinity;
        //存储整条线的距离
        public float wholeLineDistance;
        //每个点的预绘制的像素坐标的x的距离，最终坐标，在最后循环时，初始的值
        public float[] xju = null;
        /// <summary>
        /// Filled by xyChange. Entry 0 is the first layer's pixel Y and each later entry is the
        /// signed difference from the layer before, so a running sum gives each layer's row.
        /// </summary>
        public float[] yju = null;
        //每个点的预绘制的像素坐标的x的距离，最终坐标，在要素点完成时，初始的值
        private ArrayList Listxju;
        /// <summary>
        /// Scratch lists that xyChange fills before copying into xju and yju; Dispose clears them.
        /// </summary>
        private ArrayList Listyju;
        #region 空间插值需要的数据
        //分辨率
        private float MinLon;//所有站点经度最小值
        /// <summary>
        /// Every getCross method copies these bounds from the first layer and then moves only the
        /// bounds on its own stepping axis. The other axis's minimum therefore stays the grid
        /// origin for the interpolation that follows.
        /// </summary>
        private float MinLat;//所有站点纬度最小值
        private float MaxLon;//所有站点经度最大值
        private float MaxLat;//所有站点纬度最大值
        /// <summary>
        /// Grid steps, also copied from the first layer. The interpolation divides by them to find
        /// the grid rows or columns on either side of a point.
        /// </summary>
        private float LonDistance;//x轴上采样分辨率
        private float LatDistance;//y轴上采样分辨率
        private bool flg;
        #endregion
        #endregion

        #region 读取数据
        /// <summary>
        /// 获取所有文件中的站点数据，完成插值，将插值结果保存到节点中
        /// </summary>
        public void readFile(string WeatherSDataPathName, string singleFileName, float sStartLon, float sStartLat, float sEndLon, float sEndLat)
        {
            // The path and the file name must both be non-null and non-empty; otherwise nothing is
            // read and all earlier state stays as it was. The four coordinates are passed on
            // unchecked.
            if (!(WeatherSDataPathName != null && singleFileName != "" && singleFileName != null && WeatherSDataPathName.Length >= 1 && singleFileName.Length >= 1))
            {
                return;
            }
            readData(WeatherSDataPathName, singleFileName, sStartLon, sStartLat, sEndLon, sEndLat);
        }
        #endregion

        #region 计算像素坐标
        /// <summary>
        /// 读取要素场数据
        /// 按照要素场数据的边界和起止两点坐标获取中间的直线与要素场的交点插值计算
        /// </summary>
        /// <param name="startP">起点坐标</param>
        /// <param name="endP">止点坐标</param>
        public void getListPoints(PointF startP, PointF endP)
        {
            // A fresh list on every call, so crossings from an earlier section never mix in. If
            // the method ends early, this list is left empty and the other results keep their
            // previous values.
            ListPoints = new ArrayList();
            float k;                          //斜率
            float b;                          //y轴截距                 
            // Equal points give no line, so nothing more happens. For distinct points the sign and
            // slope tests below are disjoint, so at most one branch runs. Shallow and horizontal
            // lines (|slope| ≤ 1) are sampled at grid longitudes and interpolated between grid
            // rows. Steep and vertical lines are sampled at grid latitudes and interpolated
            // between grid columns.
            if (startP == endP)
            {
            }
            else
            {
                // Every getCross method reads its grid from ListValue[0], so at least one layer is
                // required.
                if (!(ListValue != null && ListValue.Count >= 1))
                {
                    return;
                }
                //求的数直线上的各点,周边(上下左右)站点的值
                //求斜率
                if (startP.Y == endP.Y && endP.X > startP.X) //直线平行于X轴
                {
                    // Horizontal line heading east. getCrossA already walks west to east, so the
                    // points need no reordering.
                    getCrossA(startP, endP);
                    getListForUnsureLat(MinLat, MaxLat, LatDistance);
                }
                // Rising to the north-east with slope in (0, 1], including exactly 1. startP is
                // the western point, which getCrossC expects first.
                if (endP.X > startP.X && endP.Y > startP.Y && (endP.Y - startP.Y) / (endP.X - startP.X) <= 1 && (endP.Y - startP.Y) / (endP.X - startP.X) > 0)
                {//第一类,平行于0X轴上方
                    // If getKandB reports failure, the method ends here with ListPoints empty and
                    // the other results unchanged.
                    if (!SectionGeometry.getKandB(startP, endP, out k, out b))
                        return;
                    getCrossC(startP, endP, k, b);
                    getListForUnsureLat(MinLat, MaxLat, LatDistance);
                }
                //y=1x+0也属于这中类型
                if (endP.X > startP.X && endP.Y > startP.Y && (endP.Y - startP.Y) / (endP.X - startP.X) > 1)
                {//第二类,平行于0Y轴上方
                    if (!SectionGeometry.getKandB(startP, endP, out k, out b))
                        return;
                    // Slope above 1: getCrossB steps latitude northward from startP and solves x =
                    // (y - b) / k for each row.
                    getCrossB(startP, endP, k, b);
                    getListForUnsureLon(MinLon, MaxLon, LonDistance);
                }
                if (startP.X == endP.X && endP.Y > startP.Y)//直线垂直于X轴
                {
                    // A vertical line has no finite slope, so getCrossD keeps x fixed and steps
                    // latitude without k and b.
                    getCrossD(startP, endP);
                    getListForUnsureLon(MinLon, MaxLon, LonDistance);
                }
                if (endP.Y > startP.Y && endP.X < startP.X && (endP.Y - startP.Y) / (endP.X - startP.X) < -1)
                {//第三类,垂直于0Y轴的上方
                    if (!SectionGeometry.getKandB(startP, endP, out k, out b))
                        return;
                    // Steep line heading north-west. The points are passed swapped so that
                    // getCrossL gets the upper point first. getCrossL returns them from endP down
                    // to startP, and the Reverse that follows restores start-to-end order.
                    getCrossL(endP, startP, k, b);
                    ListPoints.Reverse();
                    getListForUnsureLon(MinLon, MaxLon, LonDistance);
                }
                if (endP.Y > startP.Y && endP.X < startP.X && (endP.Y - startP.Y) / (endP.X - startP.X) >= -1 && (endP.Y - startP.Y) / (endP.X - startP.X) < 0)
                {//第四类,平行于0X轴的上方
                    if (!SectionGeometry.getKandB(startP, endP, out k, out b))
                        return;
                    // North-west with slope in [-1, 0). getCrossK walks east from its first
                    // argument, which here is endP, so the list runs end to start until the
                    // Reverse that follows.
                    getCrossK(endP, startP, k, b);
                    ListPoints.Reverse();
                    getListForUnsureLat(MinLat, MaxLat, LatDistance);
                }
                //y=-1*x
                if (startP.Y == endP.Y && startP.X > endP.X)    //直线平行于X轴
                {
                    // Horizontal line heading west. getCrossA only walks east, so it gets the
                    // western point first and the list is reversed afterwards.
                    getCrossA(endP, startP);
                    ListPoints.Reverse();
                    getListForUnsureLat(MinLat, MaxLat, LatDistance);
                }
                //第五类，平行于X轴下方
                if (endP.X < startP.X && endP.Y < startP.Y && (endP.Y - startP.Y) / (endP.X - startP.X) <= 1 && (endP.Y - startP.Y) / (endP.X - startP.X) > 0)
                {
                    if (!SectionGeometry.getKandB(startP, endP, out k, out b))
                        return;
                    // South-west with slope in (0, 1]. getCrossC walks east from endP, and the
                    // Reverse puts startP's end first.
                    getCrossC(endP, startP, k, b);
                    ListPoints.Reverse();
                    getListForUnsureLat(MinLat, MaxLat, LatDistance);
                }
                //第六类，垂直于Y轴下方
                if (endP.X < startP.X && endP.Y < startP.Y && (endP.Y - startP.Y) / (endP.X - startP.X) > 1)
                {
                    if (!SectionGeometry.getKandB(startP, endP, out k, out b))
                        return;
                    // South-west with slope above 1. getCrossB walks north from endP, and the
                    // Reverse puts startP's end first.
                    getCrossB(endP, startP, k, b);
                    ListPoints.Reverse();
                    getListForUnsureLon(MinLon, MaxLon, LonDistance);
                }
                //第七类，垂直于Y轴负向
                if (startP.X == endP.X && endP.Y < startP.Y)
                {
                    // Vertical line heading south. getCrossD walks north from endP, so the list is
                    // reversed afterwards.
                    getCrossD(endP, startP);
                    ListPoints.Reverse();
                    getListForUnsureLon(MinLon, MaxLon, LonDistance);
                }
                // Steep line heading south-east. startP is already the upper point getCrossL
                // expects, and its own reversal leaves the points in start-to-end order, so no
                // Reverse is needed.
                if (endP.Y < startP.Y && endP.X > startP.X && (endP.Y - startP.Y) / (endP.X - startP.X) < -1)
                {//第八类,垂直于0Y轴的下方
                    if (!SectionGeometry.getKandB(startP, endP, out k, out b))
                        return;
                    getCrossL(startP, endP, k, b);
                    getListForUnsureLon(MinLon, MaxLon, LonDistance);
                }
                // South-east with slope in [-1, 0). startP is the western point, so getCrossK's
                // eastward walk is already in start-to-end order.
                if (endP.Y < startP.Y && endP.X > startP.X && (endP.Y - startP.Y) / (endP.X - startP.X) >= -1 && (endP.Y - startP.Y) / (endP.X - startP.X) < 0)
                {//第九类,平行于0X轴的下方
                    if (!SectionGeometry.getKandB(startP, endP, out k, out b))
                        return;
                    getCrossK(startP, endP, k, b);
                    getListForUnsureLat(MinLat, MaxLat, LatDistance);
                }
                //求线段的长度
                if (ListPoints != null && ListPoints.Count >= 1)
                {
                    // The length is taken between the first and last grid crossings, not between
                    // startP and endP. xyChange divides the chart width by it. When there are no
                    // crossings it keeps its previous value.
                    wholeLineDistance = (float)SectionGeometry.PointLength(((System.Drawing.PointF)ListPoints[0]).X, ((System.Drawing.PointF)ListPoints[0]).Y, ((System.Drawing.PointF)ListPoints[ListPoints.Count - 1]).X, ((System.Drawing.PointF)ListPoints[ListPoints.Count - 1]).Y);
                }
                #region 找出最大值，最小值
                // The range spans the interpolated values of all layers together. Sorting the
                // boxed values ascending puts the minimum first and the maximum last.
                ArrayList listNumber = new ArrayList();
                foreach (JWPoint point in ListSelectValuePoints)
                {
                    listNumber.Add(point.Value);
                }
                // With no interpolated values, numMin and numMax keep whatever they held before.
                if (listNumber == null || listNumber.Count < 1)
                    return;
                listNumber.Sort();
                numMin = (float)listNumber[0];
                numMax = (float)listNumber[listNumber.Count - 1];
                listNumber = null;
                #endregion
            }
        }
        #region 8个方向获取对角交点方法
        /// <summary>
        /// 获取第四类(K)型角与直线的交点
        /// </summary>
        public void getCrossK(PointF startP, PointF endP, float k, float b)//值已响应
        {
            // Serves lines falling to the east with slope in [-1, 0) and expects their western
            // point first. It appends one point on y = kx + b at each grid longitude inside both
            // the line's span and the data extent, in eastward order. It then drops the points
            // whose latitude falls outside the data extent.
            LayerJWPoints temp;
            float startLon;  //获取一条直线的起始经度
            float endLon;    //结束经度
            float Lon;
            float StartLon;  //数据起始经度
            float StartLat;  //数据起始纬度
            float EndLon;    //数据终止经度
            float EndLat;    //数据终止纬度
            PointF middleP; //中间节点
            ArrayList listTemp;
            int i;
            #region 取得数据
            // Only the first layer's grid is used to place points; the other layers are consulted
            // only later, by the interpolation.
            if (ListValue[0] == null)
            {
                return;
            }
            temp = (LayerJWPoints)ListValue[0];
            startLon = startP.X; //获取一条直线的起始经度
            endLon = endP.X;     //结束经度
            // These assignments overwrite the shared fields on each call. The steps and bounds
            // used by the interpolation afterwards therefore come from this layer.
            LonDistance = temp.LonDistance;
            LatDistance = temp.LatDistance;
            StartLon = temp.StartLon;  //数据起始经度
            StartLat = temp.StartLat;  //数据起始纬度
            EndLon = temp.EndLon;    //数据终止经度
            EndLat = temp.EndLat;    //数据终止纬度
            MinLon = temp.MinLon;
            MinLat = temp.MinLat;
            MaxLon = temp.MaxLon;
            MaxLat = temp.MaxLat;
            // checkIN is strict, so an endpoint lying exactly on the grid's outer edge also ends
            // the method with no points.
            if (!checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) || !checkIN(endP, MinLon, MaxLon, MinLat, MaxLat))
            {
                return;
            }
            // A line lying wholly west, east, south or north of the data extent yields no points.
            if (endLon < StartLon || startLon > EndLon || startP.Y < StartLat || endP.Y > EndLat)
            {
                return;
            }
            #endregion
            //求出横向坐标范围
            while (MinLon < startLon || MinLon < StartLon)
            {
                // MinLon climbs from the grid minimum until it is at or past both the line's
                // western end and the data start, so every sample sits on a grid column. Example:
                // minimum 100, step 0.5 and a line starting at 101.2 give 100, 100.5, 101, 101.5,
                // stopping at 101.5.
                MinLon += LonDistance;
            }
            while (MaxLon > endLon || MaxLon > EndLon)
            {
                // In the same way, MaxLon drops to the last grid column not east of the line's end
                // or the data end.
                MaxLon -= LonDistance;
            }
            for (Lon = MinLon; Lon <= MaxLon; Lon += LonDistance)
            {
                if (Lon <= endLon && Lon >= MinLon && Lon <= EndLon)
                {
                    if (Lon >= StartLon)
                    {
                        middleP = new PointF();
                        middleP.X = Lon;
                        // The line's latitude at this grid longitude usually falls between two
                        // grid rows, which is why the latitude interpolation follows.
                        middleP.Y = Lon * k + b;
                        ListPoints.Add(middleP);
                    }
                }

            }
            #region 删除超出上下界的点
            // Points whose latitude leaves [StartLat, EndLat] are removed. The list is rebuilt in
            // place, so ListPoints stays the same object and keeps its order.
            listTemp = new ArrayList();
            for (i = 0; i < ListPoints.Count; i++)
            {
                if (((PointF)ListPoints[i]).Y <= EndLat && ((PointF)ListPoints[i]).Y >= StartLat)
                {
                    listTemp.Add(ListPoints[i]);
                }
            }
            ListPoints.Clear();
            for (i = 0; i < listTemp.Count; i++)
            {
                ListPoints.Add(listTemp[i]);
            }
            listTemp.Clear();
            #endregion
        }
        /// <summary>
        /// 获取第八类(L)型角与直线的交点
        /// 垂直于y轴的下方
        /// </summary>
        public void getCrossL(PointF startP, PointF endP, float k, float b)//值已响应
        {
            // Serves steep lines falling to the east (slope below -1) and expects their upper,
            // western point first. It places a point at each grid latitude between the two ends,
            // with x = (y - b) / k. It then reverses them so they run from the first argument down
            // to the second, and drops points whose longitude leaves the data extent.
            LayerJWPoints temp;
            float endLat;  //获取一条直线的起始纬度
            float startLat;//结束纬度
            float Lat;
            float StartLon;  //数据起始经度
            float StartLat;  //数据起始纬度
            float EndLon;    //数据终止经度
            float EndLat;    //数据终止纬度
            PointF middleP; //中间节点
            ArrayList listTemp;
            int i;
            #region 取值,判断
            // x = (y - b) / k below would divide by zero, so a zero slope returns before any
            // shared field changes.
            if (k == 0)
                return;
            if (ListValue[0] == null)
            {
                return;
            }
            temp = (LayerJWPoints)ListValue[0];
            endLat = endP.Y;  //获取一条直线的起始纬度
            startLat = startP.Y;//结束纬度
            LonDistance = temp.LonDistance;
            LatDistance = temp.LatDistance;
            StartLon = temp.StartLon;  //数据起始经度
            StartLat = temp.StartLat;  //数据起始纬度
            EndLon = temp.EndLon;    //数据终止经度
            EndLat = temp.EndLat;    //数据终止纬度
            MinLon = temp.MinLon;
            MinLat = temp.MinLat;
            MaxLon = temp.MaxLon;
            MaxLat = temp.MaxLat;
            if (!checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) || !checkIN(endP, MinLon, MaxLon, MinLat, MaxLat))
            {
                return;
            }
            if (startLat < StartLat || endLat > EndLat || startP.X > EndLon || endP.X < StartLon)
            {
                return;
            }
            #endregion
            #region 求出纵向坐标范围
            // Here endLat is the lower end. MinLat climbs to the first grid row at or north of it,
            // and MaxLat drops to the last row at or south of the upper end. Only the latitude
            // bounds move, so MinLon stays the origin for the longitude interpolation.
            while (MinLat < endLat || MinLat < StartLat)
            {
                MinLat += LatDistance;
            }
            while (MaxLat > startLat || MaxLat > EndLat)
            {
                MaxLat -= LatDistance;
            }
            for (Lat = MinLat; Lat <= MaxLat; Lat += LatDistance)
            {
                if (Lat <= startLat && Lat >= MinLat && Lat <= EndLat)
                {
                    if (Lat >= StartLat)
                    {
                        middleP = new PointF();
                        middleP.Y = Lat;
                        // The line is solved for x at this grid latitude; the result usually falls
                        // between two grid columns.
                        middleP.X = (Lat - b) / k;
                        ListPoints.Add(middleP);
                    }
                }
            }
            // The loop built the points south to north. Reversing makes them run from the first
            // argument's upper end to the second's lower end.
            ListPoints.Reverse();
            #endregion
            #region 删除超出上下界的点
            // Points whose longitude leaves [StartLon, EndLon] are removed, rebuilding the same
            // list in place.
            listTemp = new ArrayList();
            for (i = 0; i < ListPoints.Count; i++)
            {
                if (((PointF)ListPoints[i]).X <= EndLon && ((PointF)ListPoints[i]).X >= StartLon)
                {
                    listTemp.Add(ListPoints[i]);
                }
            }
            ListPoints.Clear();
            for (i = 0; i < listTemp.Count; i++)
            {
                ListPoints.Add(listTemp[i]);
            }
            listTemp.Clear();
            #endregion
        }
        /// <summary>
        /// 获取第一类(C)与直线的交点
        /// </summary>
        public void getCrossC(PointF startP, PointF endP, float k, float b)//值已响应
        {
            // Serves lines rising to the east with slope in (0, 1] and expects their western,
            // lower point first. It works like getCrossK: it steps east over grid longitudes on y
            // = kx + b and keeps only points whose latitude stays inside the data extent.
            LayerJWPoints temp;
            float startLon;  //获取一条直线的起始经度
            float endLon;    //结束经度
            float Lon;
            float StartLon;  //数据起始经度
            float StartLat;  //数据起始纬度
            float EndLon;    //数据终止经度
            float EndLat;    //数据终止纬度
            PointF middleP; //中间节点
            ArrayList listTemp;
            int i;
            #region 取得数据
            if (ListValue[0] == null)
            {
                return;
            }
            temp = (LayerJWPoints)ListValue[0];
            startLon = startP.X; //获取一条直线的起始经度
            endLon = endP.X;     //结束经度
            LonDistance = temp.LonDistance;
            LatDistance = temp.LatDistance;
            StartLon = temp.StartLon;  //数据起始经度
            StartLat = temp.StartLat;  //数据起始纬度
            EndLon = temp.EndLon;    //数据终止经度
            EndLat = temp.EndLat;    //数据终止纬度
            MinLon = temp.MinLon;
            MinLat = temp.MinLat;
            MaxLon = temp.MaxLon;
            MaxLat = temp.MaxLat;
            if (!checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) || !checkIN(endP, MinLon, MaxLon, MinLat, MaxLat))
            {
                return;
            }
            // The lower point north of the data, or the upper point south of it, means the line
            // misses the extent entirely.
            if (endLon < StartLon || startLon > EndLon || startP.Y > EndLat || endP.Y < StartLat)
            {
                return;
            }
            #endregion
            //求出横向坐标范围
            while (MinLon < startLon || MinLon < StartLon)
            {
                MinLon += LonDistance;
            }
            while (MaxLon > endLon || MaxLon > EndLon)
            {
                MaxLon -= LonDistance;
            }
            for (Lon = MinLon; Lon <= MaxLon; Lon += LonDistance)
            {
                if (Lon <= endLon && Lon >= MinLon && Lon <= EndLon)
                {
                    if (Lon >= StartLon)
                    {
                        middleP = new PointF();
                        middleP.X = Lon;
                        middleP.Y = Lon * k + b;
                        ListPoints.Add(middleP);
                    }
                }
            }
            #region 删除超出上下界的点
            listTemp = new ArrayList();
            for (i = 0; i < ListPoints.Count; i++)
            {
                if (((PointF)ListPoints[i]).Y <= EndLat && ((PointF)ListPoints[i]).Y >= StartLat)
                {
                    listTemp.Add(ListPoints[i]);
                }
            }
            ListPoints.Clear();
            for (i = 0; i < listTemp.Count; i++)
            {
                ListPoints.Add(listTemp[i]);
            }
            listTemp.Clear();
            #endregion
        }
        /// <summary>
        /// 获取第二类(B)与直线的交点
        /// </summary>
        public void getCrossB(PointF startP, PointF endP, float k, float b)//值已响应
        {
            // Serves lines rising to the east with slope above 1 and expects their lower, western
            // point first. It places a point at each grid latitude from the south end northward,
            // with x = (y - b) / k, and keeps those whose longitude stays in the data extent.
            // Unlike getCrossL, it leaves them south to north.
            LayerJWPoints temp;
            float endLat;  //获取一条直线的起始纬度
            float startLat;//结束纬度
            float Lat;
            float StartLon;  //数据起始经度
            float StartLat;  //数据起始纬度
            float EndLon;    //数据终止经度
            float EndLat;    //数据终止纬度
            PointF middleP; //中间节点
            ArrayList listTemp;
            int i;
            #region 取值，判断
            if (k == 0)
                return;
            if (ListValue[0] == null)
            {
                return;
            }
            temp = (LayerJWPoints)ListValue[0];
            endLat = endP.Y;  //获取一条直线的起始纬度
            startLat = startP.Y;//结束纬度
            LonDistance = temp.LonDistance;
            LatDistance = temp.LatDistance;
            StartLon = temp.StartLon;  //数据起始经度
            StartLat = temp.StartLat;  //数据起始纬度
            EndLon = temp.EndLon;    //数据终止经度
            EndLat = temp.EndLat;    //数据终止纬度
            MinLon = temp.MinLon;
            MinLat = temp.MinLat;
            MaxLon = temp.MaxLon;
            MaxLat = temp.MaxLat;
            if (!checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) || !checkIN(endP, MinLon, MaxLon, MinLat, MaxLat))
            {
                return;
            }
            if (endLat < StartLat || startLat > EndLat || startP.X > EndLon || endP.X < StartLon)
            {
                return;
            }
            #endregion
            #region 求出纵向坐标范围
            // Only the latitude bounds are moved to grid rows inside the line's span; MinLon stays
            // the grid origin for the longitude interpolation.
            while (MinLat < startLat || MinLat < StartLat)
            {
                MinLat += LatDistance;
            }
            while (MaxLat > endLat || MaxLat > EndLat)
            {
                MaxLat -= LatDistance;
            }
            for (Lat = MinLat; Lat <= MaxLat; Lat += LatDistance)
            {
                if (Lat <= endLat && Lat >= MinLat && Lat <= EndLat)
                {
                    if (Lat >= StartLat)
                    {
                        middleP = new PointF();
                        middleP.Y = Lat;
                        middleP.X = (Lat - b) / k;
                        ListPoints.Add(middleP);
                    }
                }
            }
            #endregion
            #region 删除超出上下界的点
            listTemp = new ArrayList();
            for (i = 0; i < ListPoints.Count; i++)
            {
                if (((PointF)ListPoints[i]).X <= EndLon && ((PointF)ListPoints[i]).X >= StartLon)
                {
                    listTemp.Add(ListPoints[i]);
                }
            }
            ListPoints.Clear();
            for (i = 0; i < listTemp.Count; i++)
            {
                ListPoints.Add(listTemp[i]);
            }
            listTemp.Clear();
            #endregion
        }
        /// <summary>
        /// 获取第七类(D)直线垂直于x轴
        /// </summary>
        public void getCrossD(PointF startP, PointF endP)//值已响应
        {
            // Handles vertical lines and expects the lower point first. It adds a point at the
            // fixed longitude for each grid latitude between the ends, south to north. The
            // longitude is checked once against the data extent, so no filtering pass follows.
            LayerJWPoints temp;
            float startLat;//获取一条直线的起始纬度
            float endLat;  //结束纬度
            float Lat;
            float StartLon;  //数据起始经度
            float StartLat;  //数据起始纬度
            float EndLon;    //数据终止经度
            float EndLat;    //数据终止纬度
            PointF middleP; //中间节点
            #region 取值，判断
            // Anything but an exactly vertical line is rejected.
            if (startP.X != endP.X)
                return;
            if (ListValue[0] == null)
            {
                return;
            }
            temp = (LayerJWPoints)ListValue[0];
            startLat = startP.Y;//获取一条直线的起始纬度
            endLat = endP.Y;  //结束纬度
            LonDistance = temp.LonDistance;
            LatDistance = temp.LatDistance;
            StartLon = temp.StartLon;  //数据起始经度
            StartLat = temp.StartLat;  //数据起始纬度
            EndLon = temp.EndLon;    //数据终止经度
            EndLat = temp.EndLat;    //数据终止纬度
            MinLon = temp.MinLon;
            MinLat = temp.MinLat;
            MaxLon = temp.MaxLon;
            MaxLat = temp.MaxLat;
            if (!checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) || !checkIN(endP, MinLon, MaxLon, MinLat, MaxLat))
            {
                return;
            }
            // startP.X stands for the longitude of the whole line.
            if (endLat < StartLat || startLat > EndLat || startP.X < StartLon || startP.X > EndLon)
            {
                return;
            }
            #endregion
            #region 求出纵向坐标范围
            while (MinLat < startLat || MinLat < StartLat)
            {
                MinLat += LatDistance;
            }
            while (MaxLat > endLat || MaxLat > EndLat)
            {
                MaxLat -= LatDistance;
            }
            for (Lat = MinLat; Lat <= MaxLat; Lat += LatDistance)
            {
                if (Lat <= endLat && Lat >= MinLat && Lat <= EndLat)
                {
                    if (Lat >= StartLat)
                    {
                        middleP = new PointF();
                        middleP.X = startP.X;
                        middleP.Y = Lat;
                        ListPoints.Add(middleP);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// 获取(A)直线平行于x轴与要素场的交点
        /// </summary>
        public void getCrossA(PointF startP, PointF endP)
        {
            // Handles horizontal lines and expects the western point first. It adds a point at the
            // fixed latitude for each grid longitude, west to east. The latitude is checked once
            // against the data extent, so no filtering pass follows.
            LayerJWPoints temp;
            float startLon;  //获取一条直线的起始经度
            float endLon;    //结束经度
            float Lon;
            float StartLon;  //数据起始经度
            float StartLat;  //数据起始纬度
            float EndLon;    //数据终止经度
            float EndLat;    //数据终止纬度
            PointF middleP; //中间节点
            #region 取值,判断
            // Anything but an exactly horizontal line is rejected.
            if (startP.Y != endP.Y)
                return;
            if (ListValue[0] == null)
            {
                return;
            }
            temp = (LayerJWPoints)ListValue[0];
            startLon = startP.X; //获取一条直线的起始经度
            endLon = endP.X;     //结束经度
            LonDistance = temp.LonDistance;
            LatDistance = temp.LatDistance;
            StartLon = temp.StartLon;  //数据起始经度
            StartLat = temp.StartLat;  //数据起始纬度
            EndLon = temp.EndLon;    //数据终止经度
            EndLat = temp.EndLat;    //数据终止纬度
            MinLon = temp.MinLon;
            MinLat = temp.MinLat;
            MaxLon = temp.MaxLon;
            MaxLat = temp.MaxLat;
            if (!checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) || !checkIN(endP, MinLon, MaxLon, MinLat, MaxLat))
            {
                return;
            }
            if (endLon < StartLon || startLon > EndLon || endP.Y < StartLat || endP.Y > EndLat)
            {
                return;
            }
            #endregion
            #region 求出横向坐标范围
            while (MinLon < startLon || MinLon < StartLon)
            {
                MinLon += LonDistance;
            }
            while (MaxLon > endLon || MaxLon > EndLon)
            {
                MaxLon -= LonDistance;
            }
            for (Lon = MinLon; Lon <= MaxLon; Lon += LonDistance)
            {
                if (Lon <= endLon && Lon >= MinLon && Lon <= EndLon)
                {
                    if (Lon >= StartLon)
                    {
                        middleP = new PointF();
                        middleP.X = Lon;
                        middleP.Y = startP.Y;
                        ListPoints.Add(middleP);
                    }
                }
            }
            #endregion
        }
        #endregion
        //从第一个集合根据条件筛选返回第二个集合
        private void getListForUnsureLat(float MinLat, float MaxLat, float LatDistance)
        {
            //保证点不重复
            deleteRe();
            // Interpolates every layer at each crossing point between the grid rows just south and
            // north of it. A new list replaces ListSelectValuePoints on each call and is filled
            // layer by layer, so it holds at most ListValue.Count × ListPoints.Count points, in
            // that order.
            ListSelectValuePoints = new ArrayList();
            float sum;
            int i;  //对于每周边的站点
            int j;  //对于每一个预获取列表的x.y坐标
            PointF pointTempStart; //一个插值周围站点的起始点坐标
            PointF pointTempEnd;//一个插值周围站点的终止点坐标
            JWPoint tempStartPoint;//辅助点，起始点
            JWPoint tempEndPoint;  //辅助点,终止点
            JWPoint point;
            // If either list is missing, the method returns with the new list empty.
            if (ListValue == null || ListPoints == null)
                return;
            for (i = 0; i < ListValue.Count; i++)
            {
                for (j = 0; j < ListPoints.Count; j++)
                {
                    // For a point at or north of MinLat, the (int) cast floors the number of
                    // steps. Example: MinLat 20, step 1 and latitude 22.25 give 2.25, which
                    // truncates to 2, so the rows are 22 and 23.
                    pointTempStart = new PointF(((PointF)ListPoints[j]).X, (int)((((PointF)ListPoints[j]).Y - MinLat) / LatDistance) * LatDistance + MinLat);
                    pointTempEnd = new PointF(((PointF)ListPoints[j]).X, (int)((((PointF)ListPoints[j]).Y - MinLat) / LatDistance + 1) * LatDistance + MinLat);
                    // A null from getPoint is treated below as a missing neighbour.
                    tempStartPoint = ((LayerJWPoints)ListValue[i]).getPoint(pointTempStart.X, pointTempStart.Y);
                    tempEndPoint = ((LayerJWPoints)ListValue[i]).getPoint(pointTempEnd.X, pointTempEnd.Y);
                    if (tempStartPoint != null && tempEndPoint != null)
                    {
                        // Linear interpolation: each neighbour's value is weighted by the point's
                        // distance from the other neighbour, measured in grid steps. The height
                        // and time are taken from the lower neighbour.
                        sum = Math.Abs((((PointF)ListPoints[j]).Y - tempEndPoint.Lat) / LatDistance) * tempStartPoint.Value + Math.Abs((((PointF)ListPoints[j]).Y - tempStartPoint.Lat) / LatDistance) * tempEndPoint.Value;
                        // Continuing the example, values of 10 at row 22 and 14 at row 23 give
                        // 0.75 × 10 + 0.25 × 14 = 11. The point keeps its own position on the
                        // line.
                        point = new JWPoint(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, tempStartPoint.height, tempStartPoint.time, sum);
                        ListSelectValuePoints.Add(point);
                    }
                    else
                    {
                        // With one neighbour missing, the other neighbour's value is copied
                        // unchanged. With both missing, the point is skipped for this layer, so
                        // layers can contribute different numbers of points.
                        if (tempStartPoint != null && tempEndPoint == null)
                        {
                            point = new JWPoint(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, tempStartPoint.height, tempStartPoint.time, tempStartPoint.Value);
                            ListSelectValuePoints.Add(point);
                        }
                        else
                        {
                            if (tempStartPoint == null && tempEndPoint != null)
                            {
                                point = new JWPoint(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, tempEndPoint.height, tempEndPoint.time, tempEndPoint.Value);
                                ListSelectValuePoints.Add(point);
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                }
            }
        }
        private void getListForUnsureLon(float MinLon, float MaxLon, float LonDistance)
        {
            //保证点不重复
            deleteRe();
            // Works like the latitude version with the axes swapped. Each point sits on a grid row
            // and is interpolated between the grid columns to its west and east.
            ListSelectValuePoints = new ArrayList();
            float sum;
            int i;  //对于每周边的站点
            int j;  //对于每一个预获取列表的x.y坐标
            PointF pointTempStart; //一个插值周围站点的起始点坐标
            PointF pointTempEnd;//一个插值周围站点的终止点坐标
            JWPoint tempStartPoint;//辅助点，起始点
            JWPoint tempEndPoint;  //辅助点,终止点
            JWPoint point;
            if (ListValue == null || ListPoints == null)
                return;
            for (i = 0; i < ListValue.Count; i++)
            {
                for (j = 0; j < ListPoints.Count; j++)
                {
                    // The west and east columns are found the same way as the rows in the latitude
                    // version. MinLon is still the grid minimum here, because the crossing methods
                    // that lead to this one move only latitude bounds.
                    pointTempStart = new PointF((int)((((PointF)ListPoints[j]).X - MinLon) / LonDistance) * LonDistance + MinLon, ((PointF)ListPoints[j]).Y);
                    pointTempEnd = new PointF((int)((((PointF)ListPoints[j]).X - MinLon) / LonDistance + 1) * LonDistance + MinLon, ((PointF)ListPoints[j]).Y);
                    tempStartPoint = ((LayerJWPoints)ListValue[i]).getPoint(pointTempStart.X, pointTempStart.Y);
                    tempEndPoint = ((LayerJWPoints)ListValue[i]).getPoint(pointTempEnd.X, pointTempEnd.Y);
                    if (tempStartPoint != null && tempEndPoint != null)
                    {
                        // The weights are the distances to the other column in grid steps, as in
                        // the latitude case.
                        sum = Math.Abs((((PointF)ListPoints[j]).X - tempEndPoint.Lon) / LonDistance) * tempStartPoint.Value + Math.Abs((((PointF)ListPoints[j]).X - tempStartPoint.Lon) / LonDistance) * tempEndPoint.Value;
                        point = new JWPoint(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, tempStartPoint.height, tempStartPoint.time, sum);
                        ListSelectValuePoints.Add(point);
                    }
                    else
                    {
                        // A single available neighbour supplies the value directly; points with
                        // neither neighbour are skipped for this layer.
                        if (tempStartPoint != null && tempEndPoint == null)
                        {
                            point = new JWPoint(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, tempStartPoint.height, tempStartPoint.time, tempStartPoint.Value);
                            ListSelectValuePoints.Add(point);
                        }
                        else
                        {
                            if (tempStartPoint == null && tempEndPoint != null)
                            {
                                point = new JWPoint(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, tempEndPoint.height, tempEndPoint.time, tempEndPoint.Value);
                                ListSelectValuePoints.Add(point);
                            }
                            else
                            {
                                continue;
                            }

                        }
                    }

                }
            }
        }
        #endregion
        #region 像素坐标
        /// <summary>
        /// 点击确定时计算
        /// </summary>
        /// <param name="XOYR">剖面的矩形</param>
        /// <param name="YMin">高度转成气压值得最小值</param>
        /// <param name="YMax">高度转成气压值得最大值</param>
        public void xyChange(RectangleF XOYR, float YMin, float YMax)//XOY_Rect三个参数
        {
            // Reads ListSelectValuePoints, ListPoints and wholeLineDistance as getListPoints left
            // them. It writes pixel coordinates onto the selected points and fills xju and yju.
            if (ListSelectValuePoints == null)
                return;
            float W, X0, kx, ky, layerY, gap;
            W = wholeLineDistance;
            // X0 is fixed at 0, so the full line length W spans the chart width.
            X0 = 0;
            kx = 0;
            if ((W - X0) != 0)
            {
                // kx is pixels per unit of along-line distance. When the line length is
                // zero it stays 0, and every point maps to the chart's left edge.
                kx = XOYR.Width / (W - X0);
            }
            // ky is pixels per unit of natural-log pressure. For example, with a height of 400,
            // YMin 1000 and YMax 100, ln 1000 - ln 100 ≈ 2.303, giving about 173.7 px per unit.
            ky = (float)(XOYR.Height / (Math.Log(YMin) - Math.Log(YMax)));
            // The bottom-left corner of XOYR is the origin handed to every LnPXYChange call.
            PointF originalPoint = new PointF(XOYR.X, XOYR.Y + XOYR.Height);
            if (!(ListPoints != null && ListPoints.Count >= 1))
            {
                return;
            }
            // Each along-line distance below is measured from the first crossing point, the same
            // point wholeLineDistance starts from.
            float startx = ((PointF)ListPoints[0]).X;
            float starty = ((PointF)ListPoints[0]).Y;
            float tempLength = 0;
            PointF tp;
            PointF changePoint;
            int i = 0;
            #region 需要插值的点换算成像素坐标
            #region 换算X坐标
            // Each selected point's distance along the line and its own height become a chart
            // position, written back onto that JWPoint. Points from every layer are converted the
            // same way.
            while (i < ListSelectValuePoints.Count)
            {
                tempLength = (float)SectionGeometry.PointLength(startx, starty, ((JWPoint)ListSelectValuePoints[i]).Lon, ((JWPoint)ListSelectValuePoints[i]).Lat);
                tp = new PointF(tempLength, ((JWPoint)ListSelectValuePoints[i]).height);
                changePoint = PointChange.LnPXYChange(tp, originalPoint, X0, YMin, kx, ky);
                ((JWPoint)ListSelectValuePoints[i]).X = changePoint.X;
                ((JWPoint)ListSelectValuePoints[i]).Y = changePoint.Y;
                i++;
            }
            #endregion
            #region 换算Y坐标
            // Gives one pixel row per layer, taken from the layer's height at distance 0. yju
            // keeps the first row, then signed differences. Example: rows 380, 300 and 250 give
            // 380, -80 and -50.
            Listyju = new ArrayList();
            //取高度
            for (i = 0; i < ListValue.Count; i++)
            {
                tp = new PointF(0, ((LayerJWPoints)ListValue[i]).height);
                changePoint = PointChange.LnPXYChange(tp, originalPoint, X0, YMin, kx, ky);
                layerY = changePoint.Y;
                Listyju.Add(layerY);
            }
            yju = new float[Listyju.Count];
            if (Listyju.Count > 0 && Listyju[0] != null)
            {
                yju[0] = (float)Listyju[0];
            }
            //求距离
            for (i = 1; i < Listyju.Count; i++)
            {
                yju[i] = (float)Listyju[i] - (float)Listyju[(i - 1)];
            }
            #endregion
            #region 换算整条线的X坐标
            // xju starts with the chart's left pixel X and then holds the absolute pixel gap
            // between each pair of neighbouring crossing points. It has one entry per crossing
            // point, and a running sum gives each point's pixel X. Example: left edge 50 and gaps
            // 20, 20 give 50, 70, 90.
            Listxju = new ArrayList();
            Listxju.Add(originalPoint.X);
            for (i = 0; i < ListPoints.Count - 1; i++)
            {
                // Both ends of each gap are converted with height 0, and only their X components
                // are used.
                tempLength = (float)SectionGeometry.PointLength(startx, starty, ((PointF)ListPoints[i]).X, ((PointF)ListPoints[i]).Y);
                tp = new PointF(tempLength, 0);
                changePoint = PointChange.LnPXYChange(tp, originalPoint, X0, YMin, kx, ky);
                #region 循环得出X坐标的距离
                tempLength = (float)SectionGeometry.PointLength(startx, starty, ((PointF)ListPoints[i + 1]).X, ((PointF)ListPoints[i + 1]).Y);
                PointF tempPoint = new PointF(tempLength, 0);
                PointF nextChangePoint = PointChange.LnPXYChange(tempPoint, originalPoint, X0, YMin, kx, ky);
                gap = Math.Abs(changePoint.X - nextChangePoint.X);
                #endregion
                Listxju.Add(gap);
            }
            xju = (float[])Listxju.ToArray(typeof(float));
            #endregion
            #endregion
        }
        //删除重复项
        private void deleteRe()
        {
            // Removes later copies of a point with exactly the same X and Y, keeping the first
            // occurrence and the original order. The points are copied out and re-added to the
            // same list. Each point is compared with every point already kept, so the cost grows
            // with the square of the count.
            ArrayList temp;
            int i;
            if (ListPoints == null)
            {
                return;
            }
            temp = new ArrayList();
            for (i = 0; i < ListPoints.Count; i++)
            {
                temp.Add(ListPoints[i]);
            }
            ListPoints.Clear();
            for (i = 0; i < temp.Count; i++)
            {
                if (!InOrNot(ListPoints, (PointF)temp[i]))
                    ListPoints.Add(temp[i]);
            }
            temp.Clear();
        }
        private bool InOrNot(ArrayList ListT, PointF jpoint)
        {
            // A linear scan for a point with exactly equal X and Y; no tolerance is applied to the
            // floats.
            bool r = false;
            for (int i = 0; i < ListT.Count; i++)
            {
                if ((((PointF)ListT[i]).X == jpoint.X) && (((PointF)ListT[i]).Y == jpoint.Y))
                {
                    r = true;
                    break;
                }
            }
            return r;
        }
        private bool checkIN(PointF tmpPoint, float startLon, float endLon, float startLat, float endLat)
        {
            // Strict on all four sides, so a point lying on an edge counts as outside.
            if (tmpPoint.X > startLon && tmpPoint.X < endLon && tmpPoint.Y > startLat && tmpPoint.Y < endLat)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
