/*
 * Builds a time–distance section from gridded data files: starting from one selected file, it
 * gathers the files in the same directory within an hour window before and after it, thins them to
 * a minimum hour spacing, and loads each one clipped to a lon/lat box into ListFileValues.
 * getListPoints then intersects a straight line with the grid of the first loaded layer, which
 * fills ListPoints. It interpolates a value at every crossing point for every layer into
 * ListSelectValuePoints and sets numMin/numMax. changeMatrix regroups those values by crossing
 * point, and xyChange maps them onto a drawing rectangle and fills xju/yju. The grid bound fields
 * (MinLon, MaxLon, LonDistance and the rest) are shared: the getCross methods overwrite them, and
 * the interpolation step reads them afterwards.
 */
using System;
using System.Collections;
using System.Drawing;

namespace NumSection
{
    /// <summary>
    /// Holds per-selection state across calls, so the methods must run in order: file loading
    /// first, then line sampling, then the matrix and drawing transforms.
    /// </summary>
    class LevelTimeSection: Section
    {
        private const double MaxDistance = double.PositiveInfinity;
        /// <summary>
        /// 是否析构
        /// </summary>
        private bool _disposed = false;
             /// <summary>
        ///清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            // Guards against running the cleanup twice; base.Dispose is only reached on the first
            // call.
            if (this._disposed == false)
            {
                // The lists are managed objects, so they are released only on the explicit Dispose
                // path (isDisposing true).
                if (isDisposing == true)
                {
                    // Each list is cleared and then set to null, so later callers see null rather
                    // than stale data.
                    if (ListSelectValuePoints != null)
                    {
                        ListSelectValuePoints.Clear();
                        ListSelectValuePoints = null;
                    }
                    if (ListFileValues != null)
                    {
                        ListFileValues.Clear(); // 删除文件层
                        ListFileValues = null;
                    }
                    if (Listxju != null)
                    {
                        Listxju.Clear();  // 文件拼接x轴
                        Listxju = null;
                    }
                    if (Listyju != null)
                    {
                        Listyju.Clear();  // 文件拼接y轴
                        Listyju = null;
                    }
                }
                // Called inside the guard, so the base class is disposed exactly once however
                // often Dispose is invoked.
                base.Dispose(isDisposing);
            }
            this._disposed = true;
        }
        /// <summary>
        /// 查找出近数据距离数值最小的下标，距离相同，选出时间较小的数据返回其下标
        /// </summary>
        /// <param name="distance">距离数组</param>
        /// <param name="index">输出距离数组中距离最小数值的下标，若无最小距离则返回-1</param>
        /// <returns>若查找出距离最小值下标返回true,否则返回false</returns>
        private bool indexOfShort(double[] distance,out int index)
        {
            // index stays 0 when the method returns false for a null or empty array, so callers
            // must check the return value rather than the index.
            index = 0;
            if (distance == null || distance.Length < 1)
            {
                return false;
            }
            //防止距离数组的原值被改变进行的中间步骤
            double[] distancebuf=new double[distance.Length];  
            // The copy leaves the caller's array in its original order, which the index search
            // below depends on.
            for (int i = 0; i < distancebuf.Length; i++)
            {
                distancebuf[i] = distance[i];
            }
            //排序数组
            Array.Sort(distancebuf);
            // After sorting, element 0 is the minimum. For {3, 1, 2, 1} the sorted copy starts
            // with 1.
            double min = distancebuf[0];
            // Scans the original order, so when several entries tie the lowest index wins; for {3,
            // 1, 2, 1} the result is index 1.
            for (int i = 0; i < distance.Length; i++)
            {
                if (distance[i] == min)      // 按顺序查找出数值第一个和距离数值最小相等元素的下标
                {
                    index = i;  
                    return true;
                }
            }
            // Reached only when the minimum is NaN: Array.Sort puts NaN first, and NaN never
            // compares equal to itself.
            return false;
        }
        /// <summary>
        /// 根据当前文件获取所有文件的文件名
        /// </summary>
        /// <param name="heightPath">当前文件所在盘符读取路径</param>
        /// <param name="filePathName">当前文件的文件名</param>
        /// <param name="hourDist">文件时间范围限制</param>
        /// <param name="FormerListFile">当前文件之前的有效文件名列表</param>
        /// <param name="BehindListFile">当前文件之后的有效文件名列表</param>
        /// <returns></returns>
        private bool getFilesList(string heightPath, string filePathName,int formerHour,int behindHour, int hourDist, ref ArrayList FormerListFile, ref ArrayList BehindListFile)
        {
            // Builds two date-sorted lists, both containing the selected file. FormerListFile
            // holds earlier files within formerHour and ends with the selected file;
            // BehindListFile holds later files within behindHour and starts with it.
            if (heightPath == null || heightPath.Length < 1)
            {
                return false;
            }
            FormerListFile = new ArrayList();
            BehindListFile = new ArrayList();
            // Takes the text after the last backslash; with no backslash, LastIndexOf returns -1
            // and the whole string is used.
            string filename = filePathName.Substring(filePathName.LastIndexOf('\\') + 1, filePathName.Length - filePathName.LastIndexOf('\\') - 1); // 文件名称
            DateTime runTime = new DateTime(1, 1, 1, 0, 0, 0);     // 文件的日期
            // Only names of exactly 12 characters are accepted, because the first eight are parsed
            // as YYMMDDHH below.
            if (filename.Length != 12)
            {
                return false;
            }
            // Digits 0–1 are the year, 2–3 the month, 4–5 the day and 6–7 the hour; for example
            // "23071508" gives 15 July 2023 at 08:00.
            string strYear = filename.Substring(0, 2);
            string strMonth = filename.Substring(2, 2);
            string strDay = filename.Substring(4, 2);
            string strHour = filename.Substring(6, 2);
            ////必须要有这一步，得到当前系统的设置，如地域语言等
            System.Globalization.Calendar c = System.Globalization.CultureInfo.InvariantCulture.Calendar;
            // A non-numeric field, or an impossible date such as month 13, throws in
            // Convert.ToInt32 or the DateTime constructor; the catch turns that into a false
            // return.
            try
            {
                // Two-digit year pivot: 00–50 map to 2000–2050 and 51–99 map to 1951–1999, so "49"
                // becomes 2049 and "87" becomes 1987.
                if (Convert.ToInt32(strYear) <= 50)
                {
                    runTime = new DateTime(Convert.ToInt32(strYear) + 2000, Convert.ToInt32(strMonth), Convert.ToInt32(strDay), Convert.ToInt32(strHour), 0, 0);
                }
                else
                {
                    runTime = new DateTime(Convert.ToInt32(strYear) + 1900, Convert.ToInt32(strMonth), Convert.ToInt32(strDay), Convert.ToInt32(strHour), 0, 0);
                }
            }
            catch
            {
                return false;
            }
            // NumSingleLayerData lists the file names in heightPath; if the listing fails or
            // yields null, no list is built.
            NumSingleLayerData numSingleLayer = new NumSingleLayerData();  // 获取当前路径下的文件名列表
            numSingleLayer.FilePath = heightPath;
            if (numSingleLayer.getPathFileNames() == false || numSingleLayer.ListPathFileName == null)
            {
                numSingleLayer = null;
                return false;
            }
            DateTime selectedTime = new DateTime(1, 1, 1, 0, 0, 0);    // 当前层时间
            // selectedTime is the date getDateFromFilename gives for the selected file; runTime is
            // the whole hour parsed from its name, and the two are compared separately below.
            if (getDateFromFilename(filePathName, out selectedTime) == false)
            {
                return false;
            }
            try
            {
                // The selected file is added to both lists first, so it survives even if the
                // directory listing does not return it under the same path.
                FormerListFile.Add(filePathName);       // 要加入当前选中文件
                BehindListFile.Add(filePathName);
                foreach (string name in numSingleLayer.ListPathFileName)
                {
                    DateTime dates = new DateTime(1, 1, 1, 0, 0, 0);
                    if (getDateFromFilename(name, out dates) == false)
                    {
                        continue;
                    }
                    // Takes the three characters after the last dot. A name with fewer than three
                    // characters there throws, and the catch below then fails the whole method.
                    string lead = name.Substring(name.LastIndexOf('.')+1, 3);
                    // ts is measured from the selected file's date; ts2 is measured from the start
                    // of the selected file's hour.
                    TimeSpan ts = dates - selectedTime;
                    TimeSpan ts2 = dates - runTime;
                    // The strict < 0 excludes files with exactly the selected file's date, and
                    // those also fail the > 0 test below, so they enter neither list.
                    if (ts.TotalHours <0 && Math.Abs(ts.TotalHours) <=formerHour)  //在选中文件之前取formerHour小时之内的文件
                    {
                        // Earlier files dated before the selected file's whole hour are kept only
                        // when the extension is "000"; earlier files inside that hour are kept
                        // whatever their extension.
                        if(ts2.TotalHours<0)    // 比本小时小
                        {
                            if (lead == "000")    // 只取整小时文件
                            {
                                FormerListFile.Add(name);   
                            }
                        }
                        else
                        {
                            FormerListFile.Add(name);
                        }
                    }
                    // Later files need only lie within behindHour; no extension filter applies on
                    // this side.
                    if (ts.TotalHours > 0 && Math.Abs(ts.TotalHours) <= behindHour)  //在选中文件之后取behindHour小时之内的文件
                    {
                        BehindListFile.Add(name);
                    }
                }
            }
            catch
            {
                return false;
            }
            finally 
            {
                numSingleLayer = null;
            }
            // Keys are dates, so at most one file per date survives; files whose date cannot be
            // read are skipped.
            Hashtable fileByTime = new Hashtable();
            foreach (string name in FormerListFile)
            {
                DateTime dates = new DateTime(1, 1, 1, 0, 0, 0);
                if (getDateFromFilename(name, out dates) == false)
                {
                    continue;
                }
                if (fileByTime.ContainsKey(dates) == false)
                {
                    fileByTime.Add(dates, name);                // 加入新的时间和文件列表,键值为文件时间
                }
                else
                {
                    // Tie-break for two files with the same date. The selected file always wins.
                    // Otherwise the newcomer replaces the stored file when the number in name
                    // characters 9–11 is less than or equal, unless the stored one is the selected
                    // file. So for suffixes 060 and 030 the 030 file is kept.
                    string tmpname = (string)fileByTime[dates];
                    // 获取文件名（不要路径名）进行比较
                    string tmpfilename = name.Substring(name.LastIndexOf('\\') + 1, name.Length - name.LastIndexOf('\\') - 1);
                    string tmpfilename2 = tmpname.Substring(tmpname.LastIndexOf('\\') + 1, tmpname.Length - tmpname.LastIndexOf('\\') - 1);
                    // 文件名相同时，选中文件不替换。（相同文件与源文件的区别是路径不同）
                    // 当两文件名不同时，文件名大的点层的时间间隔不同，去掉
                    if ((int.Parse(tmpfilename.Substring(9, 3)) <= int.Parse(tmpfilename2.Substring(9, 3)) && tmpname!=filePathName) || name==filePathName )
                    {
                        fileByTime[dates] = name;
                    }
                }
            }
            // The list is rebuilt in ascending date order, so the selected file, being latest
            // among earlier files, ends up last.
            FormerListFile.Clear();
            // Sorting boxed DateTime keys works because DateTime implements IComparable.
            ArrayList datelist = new ArrayList(fileByTime.Keys);
            datelist.Sort();
            foreach (DateTime dates in datelist)
            {
                FormerListFile.Add(fileByTime[dates]);
            }
            datelist.Clear();
            datelist = null;
            fileByTime.Clear();

            // Same deduplication for the later files; the selected file is earliest here and ends
            // up first.
            foreach (string name in BehindListFile)
            {
                DateTime dates = new DateTime(1, 1, 1, 0, 0, 0);
                if (getDateFromFilename(name, out dates) == false)
                {
                    continue;
                }
                if (fileByTime.ContainsKey(dates) == false)
                {
                    fileByTime.Add(dates, name);                // 加入新的时间和文件列表
                }
                else
                {
                    string tmpname = (string)fileByTime[dates];
                    // 获取文件名（不要路径名）进行比较
                    string tmpfilename = name.Substring(name.LastIndexOf('\\') + 1, name.Length - name.LastIndexOf('\\') - 1);
                    string tmpfilename2 = tmpname.Substring(tmpname.LastIndexOf('\\') + 1, tmpname.Length - tmpname.LastIndexOf('\\') - 1);
                    // 文件名相同时，选中文件不替换。（相同文件与源文件的区别是路径不同）
                    // 当两文件名不同时，文件名大的点层的时间间隔不同，去掉
                    if ((int.Parse(tmpfilename.Substring(9, 3)) <= int.Parse(tmpfilename2.Substring(9, 3)) && tmpname!=filePathName) || name==filePathName)
                    {
                        // Applies the same preference as the earlier list: the selected file
                        // first, then the smaller three-digit suffix.
                        fileByTime[dates] = name;
                    }
                }
            }
            // The rebuilt list is chronological and starts with the selected file, which
            // getMinFilesList relies on.
            BehindListFile.Clear();
            datelist = new ArrayList(fileByTime.Keys);
            datelist.Sort();
            foreach (DateTime dates in datelist)
            {
                BehindListFile.Add(fileByTime[dates]);
            }
            fileByTime.Clear();
            fileByTime = null;
            datelist.Clear();
            datelist = null;
             return true;
        }
        /// <summary>
        /// 根据当前选中文件获取时间列表（对时间进行筛选）
        /// </summary>
        /// <param name="path">当前文件的汉英读取路径</param>
        /// <param name="minHoursDist">时间最小间距</param>
        /// <param name="FormerFile">当前文件前的所有文件</param>
        /// <param name="BehindFile">当前文件后的所有文件</param>
        /// <param name="ListFile">筛选后的文件路径列表</param>
        /// <returns></returns>
        private bool getMinFilesList(string path, int minHoursDist, ref ArrayList FormerFile, ref ArrayList BehindFile, ref ArrayList ListFile)
        {
            ArrayList getlist = new ArrayList();
            // Needs both lists non-empty. The selected file is assumed to be FormerFile's last
            // element and BehindFile's first, as getFilesList arranges.
            if (path == null || path.Length < 1 || FormerFile == null || BehindFile == null || FormerFile.Count < 1 || BehindFile.Count < 1)
            {
                ListFile = null;
                return false;
            }

            /**********筛选当前文件以前的文件列表***********/
            bool f = false;
            bool l = false;
            // The walk back in time starts from the selected file, which is always kept.
            string tmpFile = (string)FormerFile[FormerFile.Count-1];
            getlist.Add(tmpFile);
            bool islook = false;
            // j is the current anchor. The inner loop searches backwards for the nearest earlier
            // file at least minHoursDist older, adds it and makes it the next anchor. Example with
            // dates 0, 2, 3 and 6 hours and minHoursDist 3: anchor 6 picks 3, anchor 3 picks 0,
            // giving 6, 3, 0.
            for(int j=FormerFile.Count-1; j>=0; )
            {
                islook = false;    // 是否找到文件
                int i;
                // The loop stops as soon as islook becomes true; when nothing qualifies, i ends at
                // -1, which ends the outer loop through j = i.
                for (i = j - 1; i >= 0 && islook==false; i--)
                {
                    DateTime fdate = new DateTime();
                    DateTime ldate = new DateTime();
                    // 获取文件名（不要路径名）进行比较
                    try
                    {
                        f = getDateFromFilename((string)FormerFile[j], out fdate);     //比较较大时间
                        l = getDateFromFilename((string)FormerFile[i], out ldate);     //比较较小时间
                    }
                    catch (Exception)
                    {
                        fdate = new DateTime();
                        ldate = new DateTime();
                        f = false;
                        l = false;
                    }
                    // A file whose date cannot be read is skipped; continue still runs i--, so the
                    // search moves on to the next earlier file.
                    if (f == false || l == false)   // 较大时间未获取到时间做应用部分中的过滤方法检查其时间
                    {                               // 较小时间未获取到时间做应用部分进行过滤
                        continue;
                    }                    
                    // FormerFile is sorted ascending, so fdate is the later date and ts is
                    // non-negative.
                    TimeSpan ts=fdate-ldate;              // 计算较大时间和较小时间的时间时间
                    if (ts.TotalHours >= minHoursDist)  //两时间差大于等于最小小时间间距时查找到文件
                    {
                        getlist.Add(FormerFile[i]);
                        islook = true;
                        // Cancels the loop's coming i--, so i still points at the file just found
                        // when it becomes the new anchor.
                        i++;
                    }
                }
                j = i;      // 从找到的文件处继续查找
            }
            // Reversing turns the backward walk into chronological order ending with the selected
            // file.
            getlist.Reverse();          // 将getlist文件列表反转

            // ListFile and getlist are the same instance, so the later files are appended after
            // the selected file.
            ListFile = getlist;         // 返回通过时间筛选的文件列表
            /***********筛选选中文件以后的文件列表，顺序和上面的不同*************/
            bool f1 = false;
            bool l1 = false;
            // Mirror of the backward walk. BehindFile[0] is the selected file, already in the
            // list, so only later files are added.
            for (int j = 0; j < BehindFile.Count; )
            {
                islook = false;
                int i;
                // Stops on the first later file at least minHoursDist after the anchor, or runs
                // off the end, which ends the outer loop.
                for (i = j + 1; i < BehindFile.Count && islook == false; i++)
                {
                    DateTime fdate = new DateTime();
                    DateTime ldate = new DateTime();
                    // 获取文件名（不要路径名）进行比较
                    try
                    {
                        f1 = getDateFromFilename((string)BehindFile[j], out fdate);
                        l1 = getDateFromFilename((string)BehindFile[i], out ldate);
                    }
                    catch (Exception)
                    {
                        fdate = new DateTime();
                        ldate = new DateTime();
                        f1 = false;
                        l1 = false;
                        
                    }
                    if (f1 == false || l1 == false)   // 较大时间未获取到时间做应用部分中的过滤方法检查其时间
                    {                               // 较小时间未获取到时间做应用部分进行过滤
                        continue;
                    }
                    // BehindFile is ascending, so ldate is the later date here and the subtraction
                    // order is the reverse of the backward walk.
                    TimeSpan ts = ldate - fdate;              // 计算较大时间和较小时间的时间时间
                    if (ts.TotalHours >= minHoursDist)  //两时间差大于等于最小小时间间距时查找到文件
                    {
                        ListFile.Add(BehindFile[i]);
                        islook = true;
                        // Cancels the coming i++, so j = i lands on the file just added.
                        i--;
                    }
                }
                // With dates 6, 7, 9 and 12 hours and minHoursDist 3, anchor 6 picks 9 and anchor
                // 9 picks 12.
                j = i;      // 从找到的文件处继续查找
            }
            // Records how many files passed both walks, including the selected file once.
            xCount = ListFile.Count;   // 筛选后的文件数

            return true;
        }
        /// <summary>
        ///检查这PointF是否在等候的范围
        /// </summary>
        /// <param name="tmpPoint"> 指定x, y检查 坐标</param>
        /// <returns></returns>
        private bool checkPointF(PointF point, RectangleF ret)
        {
            // Bounds are inclusive, so a point exactly on the rectangle's edge counts as inside.
            if (point.X >= ret.X && point.X <= ret.X + ret.Width && point.Y >= ret.Y && point.Y <= ret.Y + ret.Height)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 文件列表中的文件读取时间传出
        /// </summary>
        /// <param name="filePathName">当前文件路径名</param>
        /// <param name="formerHour">文件时间的上限时间</param>
        /// <param name="behindHour">文件时间的下限时间</param>
        /// <param name="hourDist">文件i时间与文件j时间之间的最小小时间间距</param>
        /// <param name="sStartLon">时间层的范围起点</param>
        /// <param name="sStartLat"></param>
        /// <param name="sEndLon">时间层的范围终点</param>
        /// <param name="sEndLat"></param>
        public void readAllFiles(string filePathName,int formerHour,int behindHour,int hourDist,float sStartLon, float sStartLat, float sEndLon, float sEndLat)
        {
            // Entry point for loading. Empty input returns at once and leaves ListFileValues as it
            // was.
            if (filePathName == null || filePathName.Length < 1)  
              {
                  return;
              }
            // Requires the path to contain a backslash; the directory part is what getFilesList
            // lists.
            string heightPath = filePathName.Substring(0, filePathName.LastIndexOf('\\'));      // 当前文件的盘符路径
            ArrayList FormerListFile = new ArrayList();
            ArrayList BehindListFile = new ArrayList();
            // ListFileValues is reset before any check, so every early return below leaves it
            // empty rather than holding an older selection.
            ListFileValues = null;
            ListFileValues=new ArrayList();
            ArrayList ListFile = new ArrayList();
            // getFilesList replaces both lists through ref, so the null and count checks test the
            // lists it built.
            if (getFilesList(heightPath, filePathName,formerHour,behindHour,hourDist, ref FormerListFile, ref BehindListFile) == false || FormerListFile == null || BehindListFile == null || FormerListFile.Count < 1 || BehindListFile.Count < 1)      
            {                                           // 根据当前选中文件通过读取文件路径获取热温层数据文件列表
                return;
            }
            // Thins the files to the minimum hour spacing; ListFile comes back chronological with
            // the selected file in it.
            if (getMinFilesList(heightPath,hourDist, ref FormerListFile, ref BehindListFile, ref ListFile) == false || FormerListFile == null || BehindListFile == null || ListFile==null || FormerListFile.Count < 1 || BehindListFile.Count < 1 || ListFile.Count < 1)
            {                                           // 对文件列表进行时间筛选
                return;
            }
            // 50 or more files abort the load with a message box, and ListFileValues stays empty.
            if (ListFile.Count >= 50)
            {
                System.Windows.Forms.MessageBox.Show("所选时间段文件数超过50，请重新设置时间段!");
                ListFile.Clear();
                ListFile = null;
                return;
            }
            // Fills ListFileValues in ListFile order, that is, chronologically.
            readFileData(ListFile, sStartLon, sStartLat, sEndLon, sEndLat);   // 经过时间筛选后的多个文件数据读取
            ListFile.Clear();   // 文件列表日常清除
            ListFile=null;
        }
        /// <summary>
        /// 给出起点终点，求出起点终点穿过第一个文件的交点列表
        /// </summary>
        /// <param name="startP">起点的值（经纬度）</param>
        /// <param name="endP">终点的值（经纬度）</param>
        /// <returns>起点和终点穿过第一个文件的所有交点</returns>
        public void getListPoints(PointF startP, PointF endP)       // 与文件条数有关
        {
            // ListPoints is recreated on every call, so crossing points never carry over between
            // lines.
            ListPoints = new ArrayList();
            // Identical points give no direction, so ListPoints stays empty and the remaining
            // state is left unchanged.
            if (startP == endP)         // 起点和终点重合时，没法获取重合轨迹，无返回值
            {
                return;
            }
            if (ListFileValues == null || ListFileValues.Count < 1)
            {
                return;
            }
            // Placeholders only: every branch that uses K and B first overwrites them through
            // getKandB.
            float K = 1.0f;     // 和单参数类都有KB参数值
            float B = 1.0f;
            // When the line lies within 2 degrees of angle of the horizontal or the vertical, it
            // is snapped to exactly that. For example, from (100,30) to (110,30.3) the end becomes
            // (110,30).
            float axisAngle = (float)(Math.Atan2(Math.Min(Math.Abs(startP.X - endP.X), Math.Abs(startP.Y - endP.Y)), Math.Max(Math.Abs(startP.X - endP.X), Math.Abs(startP.Y - endP.Y))) * 180 / Math.PI);
            // atan2(min, max) of the coordinate differences gives the angle to the nearer axis,
            // from 0 to 45 degrees.
            if (axisAngle <= 2.0f)     // 接近水平或垂直时进行调整，构造水平和垂直求交点
            {
                // When the X difference is the smaller one the line is near vertical, so X is
                // equalised; otherwise Y is equalised.
                if (Math.Abs(startP.X - endP.X) <= Math.Abs(startP.Y - endP.Y))
                {
                    endP.X = startP.X;
                }
                else
                {
                    endP.Y = startP.Y;
                }
            }
            /*************** 1 4 5 8象限垂直情况**************/
            if (startP.Y == endP.Y)     // 当直线垂直与数据块时
            {
                // Horizontal line running east: getCrossA places points on grid longitudes, so
                // each value is interpolated between the two neighbouring latitudes.
                if (endP.X > startP.X)
                { getCrossA(startP, endP); getListForUnsureLat(MinLat, MaxLat, LatDistance); }             // 横向寻找交点
            }
            /************ 1象限情况 ***********/
            if (endP.X > startP.X && endP.Y > startP.Y && ((endP.Y - startP.Y) / (endP.X - startP.X)) <= 1.0f && ((endP.Y - startP.Y) / (endP.X - startP.X)) > 0)
            {
                // Slope in (0, 1]: the X comparisons in the condition run first, so the slope
                // division only happens when X differs. getCrossC steps over grid longitudes, and
                // the values are then interpolated along latitude.
                if (SectionGeometry.getKandB(startP, endP, out  K, out  B) == false) return;

                getCrossC(startP, endP, K, B);
                getListForUnsureLat(MinLat,MaxLat,LatDistance);
            }
            // Slope above 1 going north-east: getCrossB steps over grid latitudes, so the values
            // are interpolated along longitude instead.
            if (endP.X > startP.X && endP.Y > startP.Y && ((endP.Y - startP.Y) / (endP.X - startP.X)) > 1.0f)
            {
                if (SectionGeometry.getKandB(startP, endP, out  K, out  B) == false) return;
                getCrossB(startP, endP, K, B);
                getListForUnsureLon(MinLon , MaxLon , LonDistance);
            }
             /*********** 2 4象限的0读取问题 **********/
            if (startP.X == endP.X && endP.Y > startP.Y)
            { getCrossD(startP, endP); getListForUnsureLon(MinLon, MaxLon, LonDistance); }        // 纵向寻找交点,只用取一边但各边的点区别需要获取
            // North-west with slope below -1: the points are generated with the ends swapped, then
            // reversed so the list runs from startP toward endP.
            if (endP.Y > startP.Y && endP.X < startP.X && ((endP.Y - startP.Y) / (endP.X - startP.X)) < -1.0f)
            {
                if (SectionGeometry.getKandB(startP, endP, out  K, out  B) == false) return;
                // endP is passed first because getCrossL expects its first point to be the
                // northern end.
                getCrossL(endP, startP, K, B);
                ListPoints.Reverse();
                getListForUnsureLon(MinLon, MaxLon, LonDistance);
            }
            // North-west with slope between -1 and 0: getCrossK steps longitudes from its first
            // argument eastward, so endP goes first and the result is reversed.
            if (endP.Y > startP.Y && endP.X < startP.X && (((endP.Y - startP.Y) / (endP.X - startP.X)) >= -1.0f) && (((endP.Y - startP.Y) / (endP.X - startP.X)) < 0))
            {
                if (SectionGeometry.getKandB(startP, endP, out  K, out  B) == false) return;
                // After the Reverse, ListPoints runs from startP toward endP, like every other
                // branch.
                getCrossK(endP, startP, K, B);
                ListPoints.Reverse();
                getListForUnsureLat(MinLat,MaxLat,LatDistance);
            }
            // Horizontal line running west: built eastward from endP, then reversed.
            if (startP.Y == endP.Y && startP.X > endP.X)
            {
                getCrossA(endP, startP);
                ListPoints.Reverse();
                getListForUnsureLat(MinLat,MaxLat,LatDistance);
            }
            // South-west with slope in (0, 1]: the same stepping as the north-east case, with the
            // ends swapped and reversed.
            if (endP.X < startP.X && endP.Y < startP.Y && ((endP.Y - startP.Y) / (endP.X - startP.X)) <= 1.0f && ((endP.Y - startP.Y) / (endP.X - startP.X)) > 0)
            {
                if (SectionGeometry.getKandB(startP, endP, out  K, out  B) == false) return;
                getCrossC(endP, startP, K, B);
                ListPoints.Reverse();
                getListForUnsureLat(MinLat,MaxLat,LatDistance);
            }
            // South-west with slope above 1: getCrossB runs from endP northward; the reverse
            // restores start-to-end order.
            if (endP.X < startP.X && endP.Y < startP.Y && ((endP.Y - startP.Y) / (endP.X - startP.X)) > 1.0f)
            {
                if (SectionGeometry.getKandB(startP, endP, out  K, out  B) == false) return;
                getCrossB(endP, startP, K, B);
                ListPoints.Reverse();
                getListForUnsureLon(MinLon,MaxLon,LonDistance);
            }
            // Vertical line running south: getCrossD needs ascending latitude, so endP goes first.
            if (startP.X == endP.X && endP.Y < startP.Y)
            {
                getCrossD(endP, startP);
                ListPoints.Reverse();
                getListForUnsureLon(MinLon,MaxLon,LonDistance);
            }
            // South-east with slope below -1: startP is already the northern end, so no outer
            // reverse is needed.
            if (endP.Y < startP.Y && endP.X > startP.X && ((endP.Y - startP.Y) / (endP.X - startP.X)) < -1.0f)
            {
                if (SectionGeometry.getKandB(startP, endP, out  K, out  B) == false) return;
                // getCrossL reverses internally, so its output already runs from startP southward.
                getCrossL(startP, endP, K, B);
                getListForUnsureLon(MinLon, MaxLon, LonDistance);
            }
            // South-east with slope between -1 and 0: getCrossK steps east from startP, which is
            // already the correct order.
            if (endP.Y < startP.Y && endP.X > startP.X && (((endP.Y - startP.Y) / (endP.X - startP.X)) >= -1.0f) && (((endP.Y - startP.Y) / (endP.X - startP.X)) < 0))
            {
                if (SectionGeometry.getKandB(startP, endP, out  K, out  B) == false) return;
                getCrossK(startP, endP, K, B);
                getListForUnsureLat(MinLat,MaxLat,LatDistance);
            }
            // Span between the first and last crossing points, as computed by
            // SectionGeometry.PointLength; stays unchanged if no points were found.
            if (ListPoints != null && ListPoints.Count>=1)
            {
                wholeLineDistance = (float)SectionGeometry.PointLength(((PointF)ListPoints[0]).X, ((PointF)ListPoints[0]).Y, ((PointF)ListPoints[ListPoints.Count - 1]).X, ((PointF)ListPoints[ListPoints.Count - 1]).Y);      // 两点之间真实距离
            }

            // Collects the sampled values across all layers to find the range.
            ArrayList listbuff = new ArrayList();
            foreach (JWPointLT jp in ListSelectValuePoints)
            {
                listbuff.Add(jp.Value);
            }
            // If no value could be sampled, numMin and numMax keep their previous values.
            if (listbuff == null || listbuff.Count < 1)
            {
                return;
            }
            // Sorting the boxed floats puts the smallest first; for values 3.2, 1.5 and 7.0,
            // numMin is 1.5 and numMax is 7.0.
            listbuff.Sort();
            numMin = (float)listbuff[0];
            numMax = (float)listbuff[listbuff.Count - 1];
            listbuff = null;
        }
        /// <summary>
        /// 根据提供文件坐标列表读取文件数据
        /// </summary>
        /// <param name="ListFile">经过hour筛选后的选中范围文件列表</param>
        /// <returns>返回data列表，顺序和ListFile顺序一致，不要调用sort()函数</returns>
        public void readFileData(ArrayList ListFile, float sStartLon, float sStartLat, float sEndLon, float sEndLat)
        {
            // Replaces any earlier layer list; the order of the result follows ListFile.
            ListFileValues = null;
            ListFileValues = new ArrayList();

            // A file that LoadFileLT fails to read is skipped; the rest still load.
            foreach (string name in ListFile)
            {
                NumSingleFileStruct numSingle = new NumSingleFileStruct();
                numSingle.FileName = name;
                 bool readsuccess=numSingle.LoadFileLT(sStartLon, sStartLat, sEndLon, sEndLat);
                 if (readsuccess==false)
                 {
                     numSingle = null;
                     continue;
                 }
                // LayerJWPoints copies the file's grid description and values, plus the clipped
                // box computed next.
                LayerJWPoints layerpoint = new LayerJWPoints();
                layerpoint.filePathName = numSingle.FileName;
                // StartLon/EndLon and StartLat/EndLat become the overlap of the requested box with
                // the file's extent. Example: request 95–125 on a file covering 100–120 gives
                // 100–120.
                if (sStartLon >= numSingle.MinLonValue)    // 选定数据查找的边界赋值
                {
                    layerpoint.StartLon = sStartLon;
                }
                else
                {
                    layerpoint.StartLon = numSingle.MinLonValue;
                }
                if (sEndLon <= numSingle.MaxLonValue)
                {
                    layerpoint.EndLon = sEndLon;
                }
                else
                {
                    layerpoint.EndLon = numSingle.MaxLonValue;
                }
                if (sStartLat >= numSingle.MinLatValue)
                {
                    layerpoint.StartLat = sStartLat;
                }
                else
                {
                    layerpoint.StartLat = numSingle.MinLatValue;
                }
                if (sEndLat <= numSingle.MaxLatValue)
                {
                    layerpoint.EndLat = sEndLat;
                }
                else
                {
                    layerpoint.EndLat = numSingle.MaxLatValue;
                }
                // Height and time come from the file; time is what xyChange later uses to space
                // the layers.
                layerpoint.heightLT = numSingle.layerHeightLT;
                layerpoint.time = numSingle.time;
                layerpoint.LonNum = numSingle.LonNumValue;
                layerpoint.LatNum = numSingle.LatNumValue;
                layerpoint.LonDistance = numSingle.LonDistanceValue;
                layerpoint.LatDistance = numSingle.LatDistanceValue;
                layerpoint.MinLon = numSingle.MinLonValue;
                layerpoint.MinLat = numSingle.MinLatValue;
                layerpoint.MaxLon = numSingle.MaxLonValue;
                layerpoint.MaxLat = numSingle.MaxLatValue;
                layerpoint.numMax = numSingle.numMaxValue;
                layerpoint.numMin = numSingle.numMinValue;
                layerpoint.ListPointsValue = numSingle.ListValueData;

                // A layer is kept only if its grid counts, spacings and extents equal those of the
                // previously kept layer. Because every kept layer matches its predecessor, they
                // all match the first, and the getCross methods can take their grid from
                // ListFileValues[0] alone.
                if (ListFileValues.Count > 0
                    && (((LayerJWPoints)ListFileValues[ListFileValues.Count - 1]).LonNum != layerpoint.LonNum
                    || ((LayerJWPoints)ListFileValues[ListFileValues.Count - 1]).LatNum != layerpoint.LatNum
                    || ((LayerJWPoints)ListFileValues[ListFileValues.Count - 1]).LonDistance != layerpoint.LonDistance
                    || ((LayerJWPoints)ListFileValues[ListFileValues.Count - 1]).LatDistance !=
                    layerpoint.LatDistance
                    || ((LayerJWPoints)ListFileValues[ListFileValues.Count - 1]).MinLon != layerpoint.MinLon
                    || ((LayerJWPoints)ListFileValues[ListFileValues.Count - 1]).MinLat != layerpoint.MinLat
                    || ((LayerJWPoints)ListFileValues[ListFileValues.Count - 1]).MaxLon != layerpoint.MaxLon
                    || ((LayerJWPoints)ListFileValues[ListFileValues.Count - 1]).MaxLat != layerpoint.MaxLat))
                {
                    layerpoint = null;
                    continue;
                }
                // Mismatched files are dropped silently, so ListFileValues can hold fewer layers
                // than ListFile.
                ListFileValues.Add(layerpoint);
            }
        }
        /// <summary>
        /// 求出与带点图层的交点并计算点数据
        /// </summary>
        /// <param name="startP"></param>
        /// <param name="endP"></param>
        /// <param name="k"></param>
        /// <param name="b"></param>
        public void getCrossK(PointF startP, PointF endP, float k, float b)
        {
            LayerJWPoints layerP;
            // Needs ListFileValues to be non-empty and ListPoints to exist, since it indexes
            // element 0 and appends to ListPoints; getListPoints checks both beforehand.
            if (ListFileValues[0] == null)
            {
                return;
            }
            layerP = (LayerJWPoints)ListFileValues[0];

            // Handles slopes between -1 and 0: startP must be the western, northern end, as the
            // range check below assumes.
            float startX = startP.X;     // 将输入起点终点的坐标进行调整，调整为含有数据点的范围
            float endX = endP.X;
            LonDistance = layerP.LonDistance;
            LatDistance = layerP.LatDistance;
            float startLon = layerP.StartLon;
            float startLat = layerP.StartLat;
            float endLon = layerP.EndLon;
            float endLat = layerP.EndLat;
            MinLon = layerP.MinLon;
            MinLat = layerP.MinLat;
            MaxLon = layerP.MaxLon;
            MaxLat = layerP.MaxLat;
            // Both ends must lie strictly inside the full grid extent; a point on the boundary
            // rejects the whole line.
            if (checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) == false || checkIN(endP, MinLon, MaxLon, MinLat, MaxLat) == false)
            {
                return;
            }

            // The line must overlap the clipped box. Since this line descends, startP is tested
            // against the top and endP against the bottom.
            if (endX < startLon || startX > endLon || startP.Y < startLat || endP.Y > endLat)
            {
                return;
            }
            // Steps MinLon up in whole grid spacings to the first grid longitude at or past both
            // the line start and the clipped start. Example: MinLon 100, spacing 0.5, startX 101.2
            // gives 101.5.
            while (MinLon < startX || MinLon < startLon)
            {
                MinLon = MinLon + LonDistance;
            }
            // Likewise steps MaxLon down to the last grid longitude not past endX or the clipped
            // end.
            while (MaxLon > endX || MaxLon > endLon)
            {
                MaxLon = MaxLon - LonDistance; // 将起点和终点的经度范围进行合理取值（点的取值范围）
            }
            // Each generated point lies on a grid longitude, so getListForUnsureLat can later
            // interpolate between the two grid latitudes around it.
            for (float itmpNum = MinLon; itmpNum <= MaxLon; itmpNum += LonDistance) // 获取满足条件的点列表
            {

                if (itmpNum <= endX && itmpNum >= MinLon && itmpNum <= endLon && itmpNum >= startLon)
                {
                    PointF tmp = new PointF();
                    tmp.X = itmpNum;
                    // Y comes from the line y = kx + b at that grid longitude.
                    tmp.Y = itmpNum * k + b;
                    ListPoints.Add(tmp);
                }
            }
            // The line can leave the clipped box vertically, so points whose latitude falls
            // outside it are dropped.
            ArrayList ltmpbuf = new ArrayList(); // 去除不在范围内纵坐标
            for (int i = 0; i < ListPoints.Count; i++)
            {
                if (((PointF)ListPoints[i]).Y <= endLat && ((PointF)ListPoints[i]).Y >= startLat)
                {
                    ltmpbuf.Add(ListPoints[i]);
                }
            }
            // The kept points are copied back into the same ListPoints instance, not into a new
            // one.
            ListPoints.Clear();
            for (int j = 0; j < ltmpbuf.Count; j++)
            {
                ListPoints.Add(ltmpbuf[j]);
            }
            ltmpbuf.Clear();
        }
        public void getCrossL(PointF startP, PointF endP, float k, float b)
        {
            LayerJWPoints layerP;
            // X is derived from (y - b) / k, so a zero slope returns without adding points.
            if (k == 0)
            {
                return;
            }
            if (ListFileValues[0] == null)
            {
                return;
            }
            layerP = (LayerJWPoints)ListFileValues[0];

            // startP is the northern end here, so the lower latitude comes from endP and the upper
            // one from startP.
            float startY = endP.Y;     // 将输入起点终点的坐标进行调整，调整为含有数据点的范围
            float endY = startP.Y;
            LonDistance = layerP.LonDistance;
            LatDistance = layerP.LatDistance;
            float startLon = layerP.StartLon;
            float startLat = layerP.StartLat;
            float endLon = layerP.EndLon;
            float endLat = layerP.EndLat;
            MinLon = layerP.MinLon;
            MinLat = layerP.MinLat;
            MaxLon = layerP.MaxLon;
            MaxLat = layerP.MaxLat;
            // Both ends must lie strictly inside the full grid extent.
            if (checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) == false || checkIN(endP, MinLon, MaxLon, MinLat, MaxLat) == false)
            {
                return;
            }

            // Rejects lines lying wholly outside the clipped box in latitude or longitude.
            if (endY < startLat || startY > endLat || startP.X > endLon || endP.X < startLon)
            {
                return;
            }
            // Moves MinLat and MaxLat in whole spacings onto the grid latitudes inside the line's
            // span and the clipped box.
            while (MinLat < startY || MinLat < startLat)
            {
                MinLat = MinLat + LatDistance;
            }
            while (MaxLat > endY || MaxLat > endLat)
            {
                MaxLat = MaxLat - LatDistance; // 将起点和终点的纬度范围进行合理取值（点的取值范围）
            }
            for (float itmpNum = MinLat; itmpNum <= MaxLat; itmpNum += LatDistance) // 获取满足条件的点列表
            {
                if (itmpNum <= endY && itmpNum >= MinLat && itmpNum <= endLat && itmpNum >= startLat)
                {
                    PointF tmp = new PointF();
                    tmp.Y = itmpNum;
                    // X is the point of the line at this grid latitude; the value is later
                    // interpolated along longitude.
                    tmp.X = (itmpNum - b) / k;
                    ListPoints.Add(tmp);
                }
            }
            // Points were generated south to north; reversing them makes the list run from startP,
            // the northern end.
            ListPoints.Reverse();
            ArrayList ltmpbuf = new ArrayList(); // 去除不在范围内横坐标
            for (int i = 0; i < ListPoints.Count; i++)
            {
                if (((PointF)ListPoints[i]).X <= endLon && ((PointF)ListPoints[i]).X >= startLon)
                {
                    ltmpbuf.Add(ListPoints[i]);
                }
            }
            ListPoints.Clear();
            for (int j = 0; j < ltmpbuf.Count; j++)
            {
                ListPoints.Add(ltmpbuf[j]);
            }
            ltmpbuf.Clear();
        }
        /// <summary>
        /// Same stepping as getCrossK, but for ascending lines with slope in (0, 1]: startP is the
        /// south-western end.
        /// </summary>
        public void getCrossC(PointF startP, PointF endP, float k, float b)
        {
            LayerJWPoints layerP;
            if (ListFileValues[0] == null)
            {
                return;
            }
            layerP = (LayerJWPoints)ListFileValues[0];

            float startX = startP.X;     // 将输入起点终点的坐标进行调整，调整为含有数据点的范围
            float endX = endP.X;
            LonDistance = layerP.LonDistance;
            LatDistance = layerP.LatDistance;
            float startLon = layerP.StartLon;
            float startLat = layerP.StartLat;
            float endLon = layerP.EndLon;
            float endLat = layerP.EndLat;
            MinLon = layerP.MinLon;
            MinLat = layerP.MinLat;
            MaxLon = layerP.MaxLon;
            MaxLat = layerP.MaxLat;
            if (checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) == false || checkIN(endP, MinLon, MaxLon, MinLat, MaxLat) == false)
            {
                return;
            }
            // The range check differs from getCrossK's: startP is tested against the top of the
            // box and endP against the bottom, matching an ascending line.
            if (endX < startLon || startX > endLon || startP.Y > endLat || endP.Y < startLat)
            {
                return;
            }
            while (MinLon < startX || MinLon < startLon)
            {
                MinLon = MinLon + LonDistance;
            }
            while (MaxLon > endX || MaxLon > endLon)
            {
                MaxLon = MaxLon - LonDistance; // 将起点和终点的经度范围进行合理取值（点的取值范围）
            }
            for (float itmpNum = MinLon; itmpNum <= MaxLon; itmpNum += LonDistance) // 获取满足条件的点列表
            {

                if (itmpNum <= endX && itmpNum >= MinLon && itmpNum <= endLon && itmpNum >= startLon)
                {
                    PointF tmp = new PointF();
                    tmp.X = itmpNum;
                    tmp.Y = itmpNum * k + b;
                    ListPoints.Add(tmp);
                }
            }
            ArrayList ltmpbuf = new ArrayList(); // 去除不在范围内纵坐标
            for (int i = 0; i < ListPoints.Count; i++)
            {
                if (((PointF)ListPoints[i]).Y <= endLat && ((PointF)ListPoints[i]).Y >= startLat)
                {
                    ltmpbuf.Add(ListPoints[i]);
                }
            }
            ListPoints.Clear();
            for (int j = 0; j < ltmpbuf.Count; j++)
            {
                ListPoints.Add(ltmpbuf[j]);
            }
            ltmpbuf.Clear();
        }
        /// <summary>
        /// Ascending lines with slope above 1: latitudes are stepped from startP northward, with no
        /// reversal.
        /// </summary>
        public void getCrossB(PointF startP, PointF endP, float k, float b)
        {
            LayerJWPoints layerP;
            if (k == 0)
            {
                return;
            }
            if (ListFileValues[0] == null)
            {
                return;
            }
            layerP = (LayerJWPoints)ListFileValues[0];

            // startP is the southern end, so the latitudes run from startY up to endY.
            float startY = startP.Y;     // 将输入起点终点的坐标进行调整，调整为含有数据点的范围
            float endY = endP.Y;
            LonDistance = layerP.LonDistance;
            LatDistance = layerP.LatDistance;
            float startLon = layerP.StartLon;
            float startLat = layerP.StartLat;
            float endLon = layerP.EndLon;
            float endLat = layerP.EndLat;
            MinLon = layerP.MinLon;
            MinLat = layerP.MinLat;
            MaxLon = layerP.MaxLon;
            MaxLat = layerP.MaxLat;
            if (checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) == false || checkIN(endP, MinLon, MaxLon, MinLat, MaxLat) == false)
            {
                return;
            }
            if (endY < startLat || startY > endLat || startP.X > endLon || endP.X < startLon)
            {
                return;
            }
            while (MinLat < startY || MinLat < startLat)
            {
                MinLat = MinLat + LatDistance;
            }
            while (MaxLat > endY || MaxLat > endLat)
            {
                MaxLat = MaxLat - LatDistance; // 将起点和终点的纬度范围进行合理取值（点的取值范围）
            }
            for (float itmpNum = MinLat; itmpNum <= MaxLat; itmpNum += LatDistance) // 获取满足条件的点列表
            {
                if (itmpNum <= endY && itmpNum >= MinLat && itmpNum <= endLat && itmpNum >= startLat)
                {
                    PointF tmp = new PointF();
                    tmp.Y = itmpNum;
                    // Gives the line's longitude at each grid latitude; points outside the clipped
                    // longitudes are removed below.
                    tmp.X = (itmpNum - b) / k;
                    ListPoints.Add(tmp);
                }
            }
            ArrayList ltmpbuf = new ArrayList(); // 去除不在范围内横坐标
            for (int i = 0; i < ListPoints.Count; i++)
            {
                if (((PointF)ListPoints[i]).X <= endLon && ((PointF)ListPoints[i]).X >= startLon)
                {
                    ltmpbuf.Add(ListPoints[i]);
                }
            }
            ListPoints.Clear();
            for (int j = 0; j < ltmpbuf.Count; j++)
            {
                ListPoints.Add(ltmpbuf[j]);
            }
            ltmpbuf.Clear();
        }
        /// <summary>
        /// Vertical lines: both ends must share X, and startP must be the southern end.
        /// </summary>
        public void getCrossD(PointF startP, PointF endP)
        {
            LayerJWPoints layerP;
            // Any difference in X stops the method with no points, so callers must have snapped
            // the line first.
            if (startP.X != endP.X)
            {
                return;
            }
            if (ListFileValues[0] == null)
            {
                return;
            }
            layerP = (LayerJWPoints)ListFileValues[0];

            float startY = startP.Y;     // 将输入起点终点的坐标进行调整，调整为含有数据点的范围
            float endY = endP.Y;
            LonDistance = layerP.LonDistance;
            LatDistance = layerP.LatDistance;
            float startLon = layerP.StartLon;
            float startLat = layerP.StartLat;
            float endLon = layerP.EndLon;
            float endLat = layerP.EndLat;
            MinLon = layerP.MinLon;
            MinLat = layerP.MinLat;
            MaxLon = layerP.MaxLon;
            MaxLat = layerP.MaxLat;
            if (checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) == false || checkIN(endP, MinLon, MaxLon, MinLat, MaxLat) == false)
            {
                return;
            }
            // The fixed longitude must lie within the clipped box; no per-point longitude filter
            // follows.
            if (endY < startLat || startY > endLat || startP.X < startLon || startP.X > endLon)
            {
                return;
            }
            while (MinLat < startY || MinLat < startLat)
            {
                MinLat = MinLat + LatDistance;
            }
            while (MaxLat > endY || MaxLat > endLat)
            {
                MaxLat = MaxLat - LatDistance; // 将起点和终点的纬度范围进行合理取值（点的取值范围）
            }
            for (float itmpNum = MinLat; itmpNum <= MaxLat; itmpNum += LatDistance) // 获取满足条件的点列表
            {
                if (itmpNum <= endY && itmpNum >= MinLat && itmpNum <= endLat && itmpNum >= startLat)
                {
                    PointF tmp = new PointF();
                    // Every point keeps the line's longitude and takes a grid latitude, so values
                    // are interpolated along longitude.
                    tmp.X = startP.X;
                    tmp.Y = itmpNum;
                    ListPoints.Add(tmp);
                }
            }
        }
        /// <summary>
        /// Horizontal lines: both ends share Y, and startP must be the western end.
        /// </summary>
        public void getCrossA(PointF startP, PointF endP)
        {
            LayerJWPoints layerP;
            if (startP.Y != endP.Y)
            {
                return;
            }
            if (ListFileValues[0] == null)
            {
                return;
            }
            layerP = (LayerJWPoints)ListFileValues[0];

            float startX = startP.X;     // 将输入起点终点的坐标进行调整，调整为含有数据点的范围
            float endX = endP.X;
            LonDistance = layerP.LonDistance;
            LatDistance = layerP.LatDistance;
            float startLon = layerP.StartLon;
            float startLat = layerP.StartLat;
            float endLon = layerP.EndLon;
            float endLat = layerP.EndLat;
            MinLon = layerP.MinLon;
            MinLat = layerP.MinLat;
            MaxLon = layerP.MaxLon;
            MaxLat = layerP.MaxLat;
            if (checkIN(startP, MinLon, MaxLon, MinLat, MaxLat) == false || checkIN(endP, MinLon, MaxLon, MinLat, MaxLat) == false)
            {
                return;
            }
            // The shared latitude must lie within the clipped box; points are then placed on grid
            // longitudes between the ends.
            if (endX < startLon || startX > endLon || endP.Y < startLat || endP.Y > endLat)
            {
                return;
            }
            while (MinLon < startX || MinLon < startLon)
            {
                MinLon = MinLon + LonDistance;
            }
            while (MaxLon > endX || MaxLon > endLon)
            {
                MaxLon = MaxLon - LonDistance; // 将起点和终点的经度范围进行合理取值（点的取值范围）
            }
            for (float itmpNum = MinLon; itmpNum <= MaxLon; itmpNum += LonDistance) // 获取满足条件的点列表
            {
                if (itmpNum <= endX && itmpNum >= MinLon && itmpNum <= endLon && itmpNum >= startLon)
                {
                    PointF tmp = new PointF();
                    tmp.X = itmpNum;
                    tmp.Y = startP.Y;
                    ListPoints.Add(tmp);
                }
            }
        }
        /// <summary>
        /// 对横侧纵坐标值或数据值进行插值处理,获取满足条件的层数据点
        /// </summary>
        /// <param name="MinLat"></param>
        /// <param name="MaxLat"></param>
        /// <param name="LatDistance"></param>
        private void getListForUnsureLat(float MinLat, float MaxLat, float LatDistance)
        {
            // Duplicates are removed first, so each crossing point is sampled once per layer.
            deleteRe();     // 去除重复点
            // The result is rebuilt from scratch, in layer-major order: all points of layer 0,
            // then all points of layer 1, and so on.
            ListSelectValuePoints = new ArrayList();
            if (ListFileValues == null || ListPoints == null)
            {
                return;
            }
            // The parameters shadow the fields of the same name; getListPoints passes the field
            // values.
            for (int i = 0; i < ListFileValues.Count; i++)
            {
                for (int j = 0; j < ListPoints.Count; j++)
                {
                    // The (int) cast truncates toward zero, which gives the grid latitude at or
                    // below the point. Example: MinLat 20, spacing 0.5, Y 21.3 gives 21.0 below
                    // and 21.5 above.
                    PointF tmpmin = new PointF(((PointF)ListPoints[j]).X, (int)((((PointF)ListPoints[j]).Y - MinLat) / LatDistance) * LatDistance + MinLat);
                    PointF tmpmax = new PointF(((PointF)ListPoints[j]).X, (int)((((PointF)ListPoints[j]).Y - MinLat) / LatDistance + 1) * LatDistance + MinLat);
                    // 获取确定的lt值
                    JWPointLT minElement = ((LayerJWPoints)ListFileValues[i]).getPointLT(tmpmin.X, tmpmin.Y);
                    JWPointLT maxElement = ((LayerJWPoints)ListFileValues[i]).getPointLT(tmpmax.X, tmpmax.Y);
                    if (minElement != null && maxElement != null)
                    {
                        // Linear interpolation: each neighbour is weighted by the distance to the
                        // other one. For Y 21.3 the weights are 0.4 on the 21.0 value and 0.6 on
                        // the 21.5 value.
                        float ltValue = Math.Abs((((PointF)ListPoints[j]).Y - maxElement.Lat) / LatDistance) * minElement.Value + Math.Abs((((PointF)ListPoints[j]).Y - minElement.Lat) / LatDistance) * maxElement.Value;
                        JWPointLT returnLT = new JWPointLT(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, minElement.height, minElement.time, ltValue);
                        ListSelectValuePoints.Add(returnLT);
                    }
                    else if (minElement != null && maxElement == null)
                    {
                        // At the top edge the upper neighbour may be missing, so the lower value
                        // is used as it stands. A point with both neighbours missing is skipped,
                        // which makes the per-layer counts uneven.
                        JWPointLT returnLT = new JWPointLT(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, minElement.height, minElement.time, minElement.Value);
                        ListSelectValuePoints.Add(returnLT);
                    }
                    else if (minElement == null && maxElement != null)
                    {
                        JWPointLT returnLT = new JWPointLT(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, maxElement.height, maxElement.time, maxElement.Value);
                        ListSelectValuePoints.Add(returnLT);
                    }
                }
            }

        }

        /// <summary>
        /// 横纵坐标插值或数值的求解
        /// </summary>
        /// <param name="MinLon">所给点所在范围求解</param>
        /// <param name="MaxLon"></param>
        /// <param name="LonDistance"></param>
        private void getListForUnsureLon(float MinLon, float MaxLon, float LonDistance)
        {
            // The longitude counterpart: it interpolates along X for points that lie on grid
            // latitudes.
            deleteRe();     // 去除重复点
            ListSelectValuePoints = new ArrayList();
            if (ListFileValues == null || ListPoints == null)
            {
                return;
            }
            for (int i = 0; i < ListFileValues.Count; i++)
            {
                for (int j = 0; j < ListPoints.Count; j++)
                {

                    // Bracketing grid longitudes. Example: MinLon 100, spacing 0.25, X 100.6 gives
                    // 100.5 and 100.75.
                    PointF tmpmin = new PointF((int)((((PointF)ListPoints[j]).X - MinLon) / LonDistance) * LonDistance + MinLon, ((PointF)ListPoints[j]).Y);
                    PointF tmpmax = new PointF((int)((((PointF)ListPoints[j]).X - MinLon) / LonDistance + 1) * LonDistance + MinLon, ((PointF)ListPoints[j]).Y);

                    // 获取确定的lt值
                    JWPointLT minElement = ((LayerJWPoints)ListFileValues[i]).getPointLT(tmpmin.X, tmpmin.Y);
                    JWPointLT maxElement = ((LayerJWPoints)ListFileValues[i]).getPointLT(tmpmax.X, tmpmax.Y);
                    if (minElement != null && maxElement != null)
                    {
                        // For X 100.6 the weights are 0.6 on the 100.5 value and 0.4 on the 100.75
                        // value.
                        float ltValue = Math.Abs((((PointF)ListPoints[j]).X - maxElement.Lon) / LonDistance) * minElement.Value + Math.Abs((((PointF)ListPoints[j]).X - minElement.Lon) / LonDistance) * maxElement.Value;
                        JWPointLT returnLT = new JWPointLT(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, minElement.height, minElement.time, ltValue);
                        ListSelectValuePoints.Add(returnLT);
                    }
                    else if (minElement != null && maxElement == null)
                    {
                        JWPointLT returnLT = new JWPointLT(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, minElement.height, minElement.time, minElement.Value);
                        ListSelectValuePoints.Add(returnLT);
                    }
                    else if (minElement == null && maxElement != null)
                    {
                        JWPointLT returnLT = new JWPointLT(((PointF)ListPoints[j]).X, ((PointF)ListPoints[j]).Y, maxElement.height, maxElement.time, maxElement.Value);
                        ListSelectValuePoints.Add(returnLT);
                    }
                }
            }

        }

        /// <summary>
        /// 矩阵的变换适应层数拼接
        /// </summary>
        /// <returns></returns>
        public bool changeMatrix()
        {
            // Regroups the layer-major samples into point-major order.
            if (ListSelectValuePoints == null || ListSelectValuePoints.Count < 1
                || ListFileValues == null || ListFileValues.Count < 1)
            {
                return false;
            }
            // 拼接x轴Listxju，为各层时间数值间隔;拼接y轴Listyju，为时间间隔层数与列表数量倍数
            if (ListSelectValuePoints.Count % ListFileValues.Count != 0)
            {
                return false;
            }
            // Points per layer; the modulo check above makes this exact, so any skipped sample
            // causes a false return.
            int xcou = ListSelectValuePoints.Count / ListFileValues.Count;
            if (xcou == 0)
                return false;
            int ycou = ListFileValues.Count;
            // With an exact division, this product always equals the count.
            if (ycou * xcou != ListSelectValuePoints.Count)
            {
                return false;
            }
            // Example with 2 layers and 3 points: [L0P0, L0P1, L0P2, L1P0, L1P1, L1P2] becomes
            // [L0P2, L1P2, L0P1, L1P1, L0P0, L1P0]. Points run from last to first, and the layers
            // stay chronological within each point.
            ArrayList Listbuff = new ArrayList();
            for (int i = 1; i <= xcou; i++)
            {
                for (int j = 1; j <= ycou; j++)
				{
                    // j*xcou - i is layer j-1, point xcou-i.
                    Listbuff.Add(ListSelectValuePoints[j*xcou-i]);
				}
            }
            ListSelectValuePoints = Listbuff;
            return true;
        }
        /// <summary>
        /// Filled by xyChange: xju holds the rectangle's left X followed by the pixel gaps between
        /// consecutive layers, and yju holds the first point's Y followed by the gaps between
        /// points.
        /// </summary>
        public float[] xju = null;
        public float[] yju = null;
        /// <summary>
        /// Scratch lists for xyChange; it sets them to null on success, and Dispose clears them.
        /// </summary>
        private ArrayList Listxju = new ArrayList();
        private ArrayList Listyju = new ArrayList();
        /// <summary>
        ///   XY对应转换标识
        /// </summary>
        public bool xychangeflg = false;
        /// <summary>
        /// 筛选后的所有文件个数
        /// </summary>
        private int xCount = 0;
        private int wholeTimeDist;
        public ArrayList ListSelectValuePoints = new ArrayList();
        /// <summary>
        /// One LayerJWPoints per accepted file, in chronological order, all sharing the grid of the
        /// first.
        /// </summary>
        public ArrayList ListFileValues;
        /// <summary>
        /// Crossing points of the current line with the first layer's grid, ordered from the line's
        /// start to its end.
        /// </summary>
        public ArrayList ListPoints;
        /// <summary>
        /// Distance from the first crossing point to the last, set by getListPoints.
        /// </summary>
        public float wholeLineDistance;
        private int yCount = 0;
        /// <summary>
        /// Start as copies of the first layer's grid bounds; the getCross methods narrow the
        /// stepped axis to the grid lines inside the line's span.
        /// </summary>
        private float MinLon;
        private float MinLat;
        private float MaxLon;
        private float MaxLat;
        private float LonDistance;
        private float LatDistance;
        /// <summary>
        /// These stay at the infinities until getListPoints samples at least one value.
        /// </summary>
        public float numMin=float.PositiveInfinity;
        public float numMax = float.NegativeInfinity;
        /// <summary>
        /// 
        /// y是当前层的时间坐标
        ///x是当前层时间距开始层时间的间隔
        ///准备进行的转换的坐标点，都初始化为开始点的坐标
        ///要求得每个坐标的时间 在从开始日期到结束日期中的比值
        ///在w'中的时间等于 这个比值乘上w值
        ///最后放到一个列表里
        /// </summary>
        /// <returns></returns>
        public void xyChange(RectangleF XOYR)
        {

            // The flag becomes true only when the method runs to the end, so a caller can tell
            // whether xju and yju are current.
            xychangeflg = false;
            if (ListSelectValuePoints == null || ListSelectValuePoints.Count < 1
                || ListFileValues == null || ListFileValues.Count < 1)
            {
                return;
            }

            // The first and last samples give the line ends. After changeMatrix, the first one
            // sits at the last crossing point.
            PointF startPoint = new PointF(((JWPointLT)ListSelectValuePoints[0]).Lon, ((JWPointLT)ListSelectValuePoints[0]).Lat);
            PointF endPoint = new PointF(((JWPointLT)ListSelectValuePoints[ListSelectValuePoints.Count - 1]).Lon, ((JWPointLT)ListSelectValuePoints[ListSelectValuePoints.Count - 1]).Lat);
            if (endPoint == startPoint)
            {                   // 两点重合时，直接赋值为null;两点校正后合成一点或者两点在同一点时，赋值为null
                xju = null;
                yju = null;
                return;
            }
            // Pixels per unit of PointLength distance along the line, so the full line spans
            // XOYR.Height.
            float yBili = (float)(XOYR.Height / SectionGeometry.PointLength(endPoint.X, endPoint.Y, startPoint.X, startPoint.Y));

            //根据选中列表的最后时间和第一个时间求得相差小时数
            //根据画板的宽度和当前画板值求得纵轴的比例

            TimeSpan Ts = ((JWPointLT)ListSelectValuePoints[ListSelectValuePoints.Count - 1]).time - ((JWPointLT)ListSelectValuePoints[0]).time;
            // The time span between the first and last samples, truncated to whole hours. A span
            // under one hour returns here, leaving xju and yju as they were.
            int totalHours = Math.Abs((int)Ts.TotalHours);
            if (totalHours == 0)
                return;

            // Example: width 400 and 8 hours give 50 pixels per hour, so a layer 2 hours in sits
            // at XOYR.X + 100.
            float xbili = XOYR.Width / totalHours;
            for (int i = 0; i < ListSelectValuePoints.Count; i++)
            {
                TimeSpan tts = ((JWPointLT)ListSelectValuePoints[i]).time - ((JWPointLT)ListSelectValuePoints[0]).time;  // 相差总小时数
                // X depends only on the sample's time, so all samples of one layer share a column.
                float tmpX = (float)Math.Abs(tts.TotalHours) * xbili;

                ((JWPointLT)ListSelectValuePoints[i]).X = XOYR.X + tmpX;
                // Y is the distance from startPoint scaled by yBili; every layer of the same point
                // gets the same Y.
                float tmpY = (float)SectionGeometry.PointLength(((JWPointLT)ListSelectValuePoints[i]).Lon, ((JWPointLT)ListSelectValuePoints[i]).Lat, startPoint.X, startPoint.Y);   // 求得横纵坐标
                tmpY = tmpY * yBili;                              // XY比例求得
                ((JWPointLT)ListSelectValuePoints[i]).Y = XOYR.Y + tmpY;                    // 起点向上移动
            }
            
            // 计算理论拼接y轴，拼接y轴Listyju，为时间间隔层数与列表数量倍数
            int TotalLine = ListSelectValuePoints.Count / ListFileValues.Count;
            Listyju = new ArrayList();
            for (int i = 0; i < TotalLine; i++)
            {
                // After changeMatrix, each group of ListFileValues.Count entries is one point, so
                // indexL is that point's first-layer entry.
                int indexL = i * ListFileValues.Count;
                if (indexL >= 0 && indexL < ListSelectValuePoints.Count)
                {
                    Listyju.Add(((JWPointLT)ListSelectValuePoints[indexL]).Y);
                }
            }
            // 求数组yju
            yju = new float[Listyju.Count];
            // yju[0] is an absolute Y and the rest are differences: Ys of 10, 40 and 70 give yju
            // [10, 30, 30].
            if (Listyju.Count>0 && Listyju[0] != null)
            {
                yju[0] = (float)Listyju[0];
            }
            // Each entry is the step from the previous point's row.
            for (int i = 1; i < Listyju.Count; i++)
            {
                yju[i] = (float)Listyju[i] - (float)Listyju[i - 1];
            }

            // 数值转换为拼接后理想值
            // xju第一值为画板起点X，后续为层差小时值*宽度/总小时数
            PointF PictureStart=new PointF(XOYR.X,XOYR.Y+XOYR.Height);
            // Starts with the rectangle's left X; each later entry is one layer gap in pixels.
            Listxju = new ArrayList();
            Listxju.Add(PictureStart.X);
            TimeSpan Tspic = ((LayerJWPoints)ListFileValues[ListFileValues.Count - 1]).time - ((LayerJWPoints)ListFileValues[0]).time;
            // Hours from the first layer to the last. If they are under one hour, the loop returns
            // with xju unchanged and the flag still false, although the samples' X/Y were already
            // updated.
            int xTotalHours = (int)Tspic.TotalHours;            
            for (int i = 0; i < ListFileValues.Count-1; i++)
            {
                TimeSpan TsLayer = ((LayerJWPoints)ListFileValues[i+1]).time - ((LayerJWPoints)ListFileValues[i]).time;
                int layerHours = (int)TsLayer.TotalHours;
                if (xTotalHours == 0) return;
                // Example: layers at 0, 3 and 8 hours with width 400 give xju [X, 150, 250].
                Listxju.Add(layerHours*XOYR.Width/xTotalHours);
            }
            xju=(float[])Listxju.ToArray(typeof(float));
            Listxju.Clear();
            Listyju.Clear();
            Listxju=null;
            Listyju=null;
            // Set only after xju and yju have both been rebuilt from the current samples.
            xychangeflg = true;
        }


        /// <summary>
        /// 清除重复 取值方式（ 横轴取lat最小的，纵坐标取lon最小的）
        /// </summary>
        private void deleteRe()
        {
            // Keeps the first occurrence of each exact (X, Y) pair and preserves the order; it
            // compares each point with all kept points, so the cost grows with the square of the
            // count.
            if (ListPoints == null)
            {
                return;
            }
            ArrayList tmplist = new ArrayList();
            for (int i = 0; i < ListPoints.Count; i++)
            {
                tmplist.Add(ListPoints[i]);
            }
            ListPoints.Clear();
            // InOrNot checks only the points already kept, so the first copy of any duplicate
            // wins.
            for (int j = 0; j < tmplist.Count; j++)
            {
                if (InOrNot(ListPoints, (PointF)tmplist[j]) == false)
                    ListPoints.Add(tmplist[j]);
            }
            tmplist.Clear();
        }
        /// <summary>
        /// 检查交点集是否有重复
        /// </summary>
        /// <param name="ListT"></param>
        /// <param name="jpoint"></param>
        /// <returns></returns>
        private bool InOrNot(ArrayList ListT, PointF jpoint)
        {
            bool ret = false;
            for (int i = 0; i < ListT.Count; i++)
            {
                // Exact float equality: points that differ only by rounding both survive.
                if (((PointF)ListT[i]).X == jpoint.X && ((PointF)ListT[i]).Y == jpoint.Y)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// 判断点是否在数据范围内
        /// </summary>
        /// <param name="tmpPoint"></param>
        /// <param name="startLon"></param>
        /// <param name="endLon"></param>
        /// <param name="startLat"></param>
        /// <param name="endLat"></param>
        private bool checkIN(PointF tmpPoint, float startLon, float endLon, float startLat, float endLat)
        {
            // Strict comparisons: a point exactly on the grid edge counts as outside, unlike
            // checkPointF.
            if (tmpPoint.X > startLon && tmpPoint.X < endLon && tmpPoint.Y > startLat && tmpPoint.Y < endLat)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
