/*
 * Loads one grid file through the native readMicaps4 call into a list of points, taking the layer
 * height from the parent folder name and the valid time from the file name. LoadFile and
 * LoadFileLT with four bounds keep only the cells inside that box and report success. The
 * parameterless versions keep every cell and return nothing. The LT variants keep the height as
 * folder text and build JWPointLT instead of JWPoint. IsRead is set once the guard passes, so an
 * instance reads its file at most once.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.IO;

namespace NumSection
{
    class NumSingleFileStruct
    {
        protected string sFileName = null;
        /// <summary>
        /// Until getDateFromFilename succeeds, this holds the earliest DateTime value.
        /// </summary>
        protected DateTime fileDateTime = new DateTime(1, 1, 1, 0, 0, 0);
        protected float LonNum;
        protected float LatNum;
        protected float LonDistance;
        protected float LatDistance;

        protected float MinLon;
        protected float MinLat;
        protected float MaxLon;
        protected float MaxLat;
        protected float numMax;
        protected float numMin;
        protected int height; //单位:hPa,单位用数值表示.下同
        protected string heightLT;

        //文件读取标志
        public bool IsRead=false;

        /// <summary>
        /// Holds JWPoint from LoadFile or JWPointLT from LoadFileLT; every load call replaces it
        /// with a new list, even a call that then reads nothing.
        /// </summary>
        public ArrayList ListValueData;

        //导入dll
        [DllImport("micapsBaseA.dll", CallingConvention = CallingConvention.StdCall)]
        unsafe public static extern float* readMicaps4(string filename);

        #region 属性
        public string FileName
        {
            get { return sFileName; }
            set { sFileName = value; }
        }
        public DateTime time
        {
            get { return fileDateTime; }
            set { fileDateTime = value; }
        }
        public float LonNumValue
        {
            get { return LonNum; }
            set { LonNum = value; }
        }

        public float LatNumValue
        {
            get { return LatNum; }
            set { LatNum = value; }
        }

        public float LonDistanceValue
        {
            get { return LonDistance; }
            set { LonDistance = value; }
        }

        public float LatDistanceValue
        {
            get { return LatDistance; }
            set { LatDistance = value; }
        }

        public float MinLonValue
        {
            get { return MinLon; }
            set { MinLon = value; }
        }
        public float MinLatValue
        {
            get { return MinLat; }
            set { MinLat = value; }
        }
        public float MaxLonValue
        {
            get { return MaxLon; }
            set { MaxLon = value; }
        }
        public float MaxLatValue
        {
            get { return MaxLat; }
            set { MaxLat = value; }
        }

        public float numMaxValue
        {
            get { return numMax; }
            set { numMax = value; }
        }

        public float numMinValue
        {
            get { return numMin; }
            set { numMin = value; }
        }

        /// <summary>
        /// A load overwrites this with the number parsed from the folder name.
        /// </summary>
        public int layerHeight
        {
            get { return height; }
            set { height = value; }
        }
        public string layerHeightLT
        {
            get { return heightLT; }
            set { heightLT = value; }
        }
        #endregion

        #region 非LT文件读取
        //同时获取文件数据
        /// <summary>
        /// 获取文件高度、时间，初始化数据
        /// </summary>
        /// <returns></returns>
        unsafe public bool LoadFile(float sStartLon, float sStartLat, float sEndLon, float sEndLat)
        {
            ListValueData = new ArrayList();
            // Short-circuit order matters: the name parsers run only for an existing, unread file,
            // and they set height and fileDateTime as a side effect. A second call after a load
            // gets an empty list and false.
            if (File.Exists(sFileName) && !IsRead && getHeightFromName() && getDateFromFilename())
            {
                // IsRead is set before reading, so a file whose header reports an error is also
                // not retried.
                IsRead = true;
                float* dllArray = readMicaps4(sFileName);
                // Slot 0 serves twice: a negative value signals a read error, and otherwise it
                // bounds the index read below.
                if (*dllArray < 0)
                {
                    System.Windows.Forms.MessageBox.Show("错误文件名或格式" + sFileName);
                    return false;
                }
                // The counts are truncated to whole numbers before being stored as floats.
                LonNum = (int)(*(dllArray+1));  
                LatNum = (int)(*(dllArray+2));
                LonDistance = *(dllArray+7);
                // The row loop subtracts LatDistance, so rows descend from MaxLat only when this
                // value is positive, that is, when slot 8 is negative.
                LatDistance = -1 * *(dllArray+8);
                MinLon = *(dllArray+3);
                // Slots 6 and 4 become MinLat and MaxLat, as in the other loaders.
                MinLat = *(dllArray+6);
                MaxLon = *(dllArray+5);
                MaxLat = *(dllArray+4);
                numMax = *(dllArray+9);
                numMin = *(dllArray + 10);
                // Starting at the extremes means the first kept value replaces both.
                float tempMax = float.NegativeInfinity;
                float tempMin = float.PositiveInfinity;

                // Cell values follow the header slots 0 to 10.
                int index = 11;
                // Rows run from MaxLat down and columns from MinLon up, matching row-major
                // storage: with 3 columns, row 1 column 0 reads slot 11 + 3 = 14.
                for (float lat = MaxLat; lat >= MinLat; lat -= LatDistance)
                {
                    for (float lon = MinLon; lon <= MaxLon; lon += LonDistance)
                    {
                        // The box is inclusive on all sides, and cells at or beyond the count in
                        // slot 0 are never read.
                        if (lat >= sStartLat && lat <= sEndLat && lon >= sStartLon && lon <= sEndLon && index < *dllArray)
                        {
                            // Every kept point carries the height and time parsed from the path,
                            // which are the same for the whole file.
                            JWPoint point = new JWPoint(lon, lat, height, fileDateTime, dllArray[index]);
                            ListValueData.Add(point);
                            if (dllArray[index] > tempMax)
                                tempMax = dllArray[index];
                            if (dllArray[index] < tempMin)
                                tempMin = dllArray[index];
                        }
                        // index advances for every cell, kept or not, so skipping cells outside
                        // the box keeps later cells aligned.
                        ++index;
                    }
                }
                // The header range is narrowed to the values actually kept, if any were.
                if(ListValueData.Count>0 && tempMax<numMax)
                    numMax=tempMax;
                if(ListValueData.Count>0 && tempMin>numMin)
                    numMin=tempMin; 
                return true;
            }
            // False when the file is missing, already read, or its name did not parse.
            return false;
        }

        /// <summary>
        /// Uses the same decoding as the bounded LoadFile but keeps every cell. It reports nothing,
        /// and a bad header returns silently without a message box, so callers must check IsRead
        /// and ListValueData.
        /// </summary>
        unsafe public void LoadFile()
        {
            ListValueData = new ArrayList();
            if (File.Exists(sFileName) && !IsRead && getHeightFromName() && getDateFromFilename())
            {
                IsRead = true;
                float* dllArray = readMicaps4(sFileName);

                if (*dllArray < 0)
                {
                    return ;
                }
                LonNum = (int)(*(dllArray + 1));
                LatNum = (int)(*(dllArray + 2));
                LonDistance = *(dllArray + 7);
                LatDistance = -1 * *(dllArray + 8);
                MinLon = *(dllArray + 3);
                MinLat = *(dllArray + 6);
                MaxLon = *(dllArray + 5);
                MaxLat = *(dllArray + 4);
                numMax = *(dllArray + 9);
                numMin = *(dllArray + 10);
                float tempMax = float.NegativeInfinity;
                float tempMin = float.PositiveInfinity;

                int index = 11;
                for (float lat = MaxLat; lat >= MinLat; lat -= LatDistance)
                {
                    for (float lon = MinLon; lon <= MaxLon; lon += LonDistance)
                    {
                        // Here only the slot-0 bound limits which cells are read.
                        if (index < *dllArray)
                        {
                            JWPoint point = new JWPoint(lon, lat, height, fileDateTime, dllArray[index]);
                            ListValueData.Add(point);
                            if (dllArray[index] > tempMax)
                                tempMax = dllArray[index];
                            if (dllArray[index] < tempMin)
                                tempMin = dllArray[index];
                        }
                        ++index;
                    }
                }
                if (tempMax < numMax)
                    numMax = tempMax;
                if (tempMin > numMin)
                    numMin = tempMin;
            }
        }
        #endregion

        #region  LT文件读取
        /// <summary>
        /// Works like the bounded LoadFile, except that the height comes from getHeightFromNameLT
        /// as text, so a folder name that is not a number still loads.
        /// </summary>
        unsafe public bool LoadFileLT(float sStartLon, float sStartLat, float sEndLon, float sEndLat)
        {
            ListValueData = new ArrayList();
            if (File.Exists(sFileName) && !IsRead && getHeightFromNameLT() && getDateFromFilename())
            {
                IsRead = true;
                float* dllArray = readMicaps4(sFileName);
                if (*dllArray < 0)
                {
                    System.Windows.Forms.MessageBox.Show("错误文件名或格式" + sFileName);
                    return false;
                }
                LonNum = (int)(*(dllArray + 1));
                LatNum = (int)(*(dllArray + 2));
                LonDistance = *(dllArray + 7);
                LatDistance = -1 * *(dllArray + 8);
                MinLon = *(dllArray + 3);
                MinLat = *(dllArray + 6);
                MaxLon = *(dllArray + 5);
                MaxLat = *(dllArray + 4);
                numMax = *(dllArray + 9);
                numMin = *(dllArray + 10);
                float tempMax = float.NegativeInfinity;
                float tempMin = float.PositiveInfinity;

                int index = 11;
                for (float lat = MaxLat; lat >= MinLat; lat -= LatDistance)
                {
                    for (float lon = MinLon; lon <= MaxLon; lon += LonDistance)
                    {
                        if (lat >= sStartLat && lat <= sEndLat && lon >= sStartLon && lon <= sEndLon && index < *dllArray)
                        {
                            // Each point carries the folder text in height rather than a parsed
                            // number.
                            JWPointLT point = new JWPointLT(lon, lat, heightLT, fileDateTime, dllArray[index]);
                            ListValueData.Add(point);
                            if (dllArray[index] > tempMax)
                                tempMax = dllArray[index];
                            if (dllArray[index] < tempMin)
                                tempMin = dllArray[index];
                        }
                        ++index;
                    }
                }
                if (ListValueData.Count > 0 && tempMax < numMax)
                    numMax = tempMax;
                if (ListValueData.Count > 0 && tempMin > numMin)
                    numMin = tempMin;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The parameterless LT load keeps every cell as JWPointLT and returns silently on a bad
        /// header.
        /// </summary>
        unsafe public void LoadFileLT()
        {
            ListValueData = new ArrayList();
            if (File.Exists(sFileName) && !IsRead && getHeightFromNameLT() && getDateFromFilename())
            {
                IsRead = true;
                float* dllArray = readMicaps4(sFileName);

                if (*dllArray < 0)
                {
                    return;
                }
                LonNum = (int)(*(dllArray + 1));
                LatNum = (int)(*(dllArray + 2));
                LonDistance = *(dllArray + 7);
                LatDistance = -1 * *(dllArray + 8);
                MinLon = *(dllArray + 3);
                MinLat = *(dllArray + 6);
                MaxLon = *(dllArray + 5);
                MaxLat = *(dllArray + 4);
                numMax = *(dllArray + 9);
                numMin = *(dllArray + 10);
                float tempMax = float.NegativeInfinity;
                float tempMin = float.PositiveInfinity;

                int index = 11;
                for (float lat = MaxLat; lat >= MinLat; lat -= LatDistance)
                {
                    for (float lon = MinLon; lon <= MaxLon; lon += LonDistance)
                    {
                        if (index < *dllArray)
                        {
                            JWPointLT point = new JWPointLT(lon, lat, heightLT, fileDateTime, dllArray[index]);
                            ListValueData.Add(point);
                            if (dllArray[index] > tempMax)
                                tempMax = dllArray[index];
                            if (dllArray[index] < tempMin)
                                tempMin = dllArray[index];
                        }
                        ++index;
                    }
                }
                if (tempMax < numMax)
                    numMax = tempMax;
                if (tempMin > numMin)
                    numMin = tempMin;
            }
        }
        #endregion

        #region 获取高度
        /// <summary>
        /// 从文件名获取高度
        /// </summary>
        /// <returns></returns>
        protected bool getHeightFromName()
        {
            try
            {
                string dir;
                dir = sFileName;

                // Cuts off the file name, then parses the last folder, so "D:\d\500\f" gives 500.
                // A path with no backslash or a non-numeric folder throws and returns false.
                dir = dir.Substring(0, dir.LastIndexOf('\\'));
                height = Convert.ToInt32(dir.Substring(dir.LastIndexOf("\\") + 1, dir.Length - dir.LastIndexOf("\\") - 1));
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 从文件名获取高度
        /// </summary>
        /// <returns></returns>
        protected bool getHeightFromNameLT()
        {
            try
            {
                string dir;
                dir = sFileName;

                dir = dir.Substring(0, dir.LastIndexOf('\\'));
                // Uses the same split as getHeightFromName but keeps the folder text unparsed.
                heightLT =  dir.Substring(dir.LastIndexOf("\\") + 1, dir.Length - dir.LastIndexOf("\\") - 1);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region 获取日期时间
        protected bool getDateFromFilename()
        {
            string filename=this.FileName;
            // Keeps only the part after the last backslash; a name without one is used whole.
            filename = filename.Substring(filename.LastIndexOf("\\") + 1, filename.Length - filename.LastIndexOf("\\") - 1);
            // The name must be exactly 12 characters: yyMMddHH, one character that is not read,
            // then three forecast-hour digits.
            if (filename.Length != 12)
            {
                return false;
            }
            string sYear, sMonth, sDay, sHour;
            int sForecastTime;
            System.Globalization.Calendar calendarDate;
            sYear = filename.Substring(0, 2);
            sMonth = filename.Substring(2, 2);
            sDay = filename.Substring(4, 2);
            sHour = filename.Substring(6, 2);
            calendarDate = System.Globalization.CultureInfo.InvariantCulture.Calendar;
            try
            {
                // Characters 9 to 11 give the hours added to the base time; non-digits throw and
                // return false.
                sForecastTime = Convert.ToInt32(filename.Substring(9, 3));
                // Two-digit years 0 to 50 map to 2000 to 2050, and 51 to 99 map to 1951 to 1999.
                if (Convert.ToInt32(sYear) <= 50)
                {
                    fileDateTime = new DateTime(Convert.ToInt32(sYear) + 2000, Convert.ToInt32(sMonth), Convert.ToInt32(sDay), Convert.ToInt32(sHour), 0, 0);
                    // AddHours rolls the day, month and year as needed, so base hour 20 with
                    // forecast 036 lands 2 days later at 08. An invalid month or day throws into
                    // the catch.
                    fileDateTime = calendarDate.AddHours(fileDateTime, sForecastTime);
                }
                else
                {
                    fileDateTime = new DateTime(Convert.ToInt32(sYear) + 1900, Convert.ToInt32(sMonth), Convert.ToInt32(sDay), Convert.ToInt32(sHour), 0, 0);
                    fileDateTime = calendarDate.AddHours(fileDateTime, sForecastTime);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
