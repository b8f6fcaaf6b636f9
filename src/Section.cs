/*
 * Reads one named layer file from each of several numbered height subfolders, clips each layer to
 * a requested longitude/latitude box, and collects the layers into ListValue as LayerJWPoints
 * objects. readData gets its folder list from NumWeatherSData, while readDataForTimeSection takes
 * the list from its caller. Both keep only layers whose grid matches the layers already collected,
 * and stop at the first file that fails to load. getDateFromFilename and createFileFromDate
 * convert between a date-time and the 12-character file name. Dispose releases the two lists, and
 * a later read creates them again.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Windows.Forms;
using System.IO;


using NumWeather;

namespace NumSection
{
    /// <summary>
    /// Uses the standard dispose pattern: the finalizer and Dispose both go through Dispose(bool),
    /// and only the explicit call clears the lists.
    /// </summary>
    internal class Section : IDisposable
    {
        /// <summary>
        /// Once true, Dispose(bool) does nothing on later calls.
        /// </summary>
        private bool _alreadyDisposed = false;
        /// <summary>
        /// Each element added by the read methods is a LayerJWPoints, so readers must cast elements
        /// to that type.
        /// </summary>
        public System.Collections.ArrayList ListValue = null;//等值点集合 32位浮点型列表
        //它将保存搜索到的存放同一个地区的同名文件的高度文件夹目录名称集合
        //ListHeightFolderNames元素的类型为：Int32类型
        public System.Collections.ArrayList ListHeightFolderNames = null;//高度文件夹名称
        /// <summary>
        /// Only FilePath uses this field; both read methods take a parameter with the same name,
        /// which shadows it, so setting FilePath does not change where they read.
        /// </summary>
        protected string sPathName = null;//路径
        // 确保使用使用后，释放资源
        //~开头的管理名称规范表示析构函数
        ~Section()
        {
            // With isDisposing false, Dispose(bool) skips the list clean-up and only sets the
            // flag.
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true); //进行清理
            GC.SuppressFinalize(this); //阻止析构函数执行
        }
        /// <summary>
        /// The flag is set outside the if, so a finalizer call also marks the object disposed.
        /// Nothing blocks use after Dispose: a read method will allocate fresh lists again.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (!_alreadyDisposed)
            {
                if (isDisposing)
                {

                    if (ListValue != null)
                    {
                        ListValue.Clear();
                        ListValue = null;
                    }
                    if (ListHeightFolderNames != null)
                    {
                        ListHeightFolderNames.Clear();
                        ListHeightFolderNames = null;
                    }
                }
            }
            _alreadyDisposed = true;
        }
        //构造函数
        public Section()
        {
        }
        public string FilePath
        {
            set
            {
                sPathName = value;
            }
            get
            {
                return sPathName;
            }
        }
        /// <summary>
        /// 重新获得数据
        /// </summary>
        /// <param name="sPathName">路径</param>
        /// <param name="fileName">文件名</param>
        public void readData(string sPathName, string fileName, float sStartLon, float sStartLat, float sEndLon, float sEndLat)
        {
            // Both lists are replaced at the start, so a call that fails validation or stops early
            // still leaves empty lists rather than the previous call's data.
            ListValue = null;
            ListValue = new ArrayList();
            ListHeightFolderNames = null;
            ListHeightFolderNames = new ArrayList();
            ArrayList fullFileName = new ArrayList();
            // The Length < 1 test is covered by the exact-length test: any name that is not
            // exactly 12 characters is rejected, the same length getDateFromFilename accepts. On
            // rejection a message box appears, and the method returns with both lists empty.
            if (sPathName == null || sPathName.Length < 1 || fileName == null || fileName.Length < 1 || fileName.Length != 12)
            {
                MessageBox.Show("文件识别错误_请检查长度 文件名 路径_" + fileName);
            }
            else
            {
                NumWeatherSData nFile = new NumWeatherSData();
                nFile.FilePath = sPathName;
                // getHeightFolderNames must run before ListHeightFolderNames is read, because it
                // fills that list from nFile.FilePath.
                nFile.getHeightFolderNames();
                ListHeightFolderNames = nFile.ListHeightFolderNames;
                // The foreach casts each folder entry to int; a non-int entry throws and is caught
                // below. That early return leaves ListValue empty, while ListHeightFolderNames
                // keeps the folder list.
                try
                {
                    //文件列表
                    foreach (int current in nFile.ListHeightFolderNames)
                    {
                        // For root "data", folder 500 and a 12-character name N, this builds
                        // data\500\N; folders lacking the file are skipped without notice.
                        string currentFullFileName = sPathName + '\\' + current + '\\' + fileName;
                        if (System.IO.File.Exists(currentFullFileName) == true)
                        {
                            fullFileName.Add(currentFullFileName);
                        }
                    }
                }
                catch
                {
                    return;
                }
                finally
                {
                    // Runs on both the normal and the early-return path.
                    nFile = null;
                }
                //分析 每一个高度文件，依次将其内容写入ListValue
                //读取二进制数据文件
                foreach (string current in fullFileName)
                {
                    // Files are loaded in the order their folders appeared in the folder list, and
                    // that order is kept in ListValue.
                    NumSingleFileStruct ns = new NumSingleFileStruct();
                    ns.FileName = current;
                    // The requested box is passed to LoadFile, which may also fail on it; a failed
                    // load ends the loop at the else branch below.
                    if (ns.LoadFile(sStartLon, sStartLat, sEndLon, sEndLat) == true)
                    {
                        LayerJWPoints lj = new LayerJWPoints();
                        lj.filePathName = ns.FileName;
                        // The four tests clip the requested box to the file's extent: start =
                        // max(request, file min) and end = min(request, file max). A request of
                        // 100–130 longitude against a file covering 110–140 gives StartLon 110 and
                        // EndLon 130.
                        if (sStartLon >= ns.MinLonValue)
                        {
                            lj.StartLon = sStartLon;
                        }
                        else
                        {
                            lj.StartLon = ns.MinLonValue;
                        }
                        if (sEndLon <= ns.MaxLonValue)
                        {
                            lj.EndLon = sEndLon;
                        }
                        else
                        {
                            lj.EndLon = ns.MaxLonValue;
                        }
                        if (sStartLat >= ns.MinLatValue)
                        {
                            lj.StartLat = sStartLat;
                        }
                        else
                        {
                            lj.StartLat = ns.MinLatValue;
                        }
                        if (sEndLat <= ns.MaxLatValue)
                        {
                            lj.EndLat = sEndLat;
                        }
                        else
                        {
                            lj.EndLat = ns.MaxLatValue;
                        }
                        // Grid shape and value range come from the file itself, not the request,
                        // so they describe the whole layer and not just the clipped box.
                        lj.height = ns.layerHeight;
                        lj.time = ns.time;
                        lj.LonNum = ns.LonNumValue;
                        lj.LatNum = ns.LatNumValue;
                        lj.LonDistance = ns.LonDistanceValue;
                        lj.LatDistance = ns.LatDistanceValue;
                        lj.MinLon = ns.MinLonValue;
                        lj.MinLat = ns.MinLatValue;
                        lj.MaxLon = ns.MaxLonValue;
                        lj.MaxLat = ns.MaxLatValue;
                        lj.numMax = ns.numMaxValue;
                        lj.numMin = ns.numMinValue;
                        lj.ListPointsValue = ns.ListValueData;
                        //如果集合内已经包含有数据，则判断当前数据是否与其类似，如类似，则添加，否则取消添加
                        if (ListValue.Count > 0 && (
                            ((LayerJWPoints)ListValue[ListValue.Count - 1]).LonNum != lj.LonNum ||
                            ((LayerJWPoints)ListValue[ListValue.Count - 1]).LatNum != lj.LatNum ||
                            ((LayerJWPoints)ListValue[ListValue.Count - 1]).LonDistance != lj.LonDistance ||
                            ((LayerJWPoints)ListValue[ListValue.Count - 1]).LatDistance != lj.LatDistance ||
                            ((LayerJWPoints)ListValue[ListValue.Count - 1]).MinLon != lj.MinLon ||
                            ((LayerJWPoints)ListValue[ListValue.Count - 1]).MinLat != lj.MinLat ||
                            ((LayerJWPoints)ListValue[ListValue.Count - 1]).MaxLon != lj.MaxLon ||
                            ((LayerJWPoints)ListValue[ListValue.Count - 1]).MaxLat != lj.MaxLat))
                        {
                            // Each layer is compared with the last one kept, so every kept layer
                            // has the first layer's grid count, spacing and extent. For example,
                            // with a 121×61 first layer, a later 241×121 layer is dropped while
                            // the loop goes on.
                            lj = null;
                        }
                        else
                        {
                            ListValue.Add(lj);//在列表中增加新节点
                        }
                    }
                    else
                    {
                        // The first failed load stops the scan: earlier layers stay in ListValue,
                        // and later files are not tried even if they would load.
                        break;
                    }
                } 
            }
        }

        /// <summary>
        /// 变温度图，按时间序列重新获得数据
        /// </summary>
        /// <param name="sPathName">路径</param>
        /// <param name="fileName">文件名</param>
        public void readDataForTimeSection(string sPathName, string fileName, ArrayList ListHeight, float sStartLon, float sStartLat, float sEndLon, float sEndLat)
        {
            // Unlike readData, this never fills ListHeightFolderNames; it stays an empty list
            // after the call.
            ListValue = null;
            ListValue = new ArrayList();
            ListHeightFolderNames = null;
            ListHeightFolderNames = new ArrayList();
            ArrayList fullFileName = new ArrayList();
                        // A rejected path or name here returns silently with empty lists, with no
                        // message box.
                        if (sPathName == null || sPathName.Length < 1 || fileName == null || fileName.Length < 1 || fileName.Length != 12)
                        {
                        }
                        else
                        {
                            //二进制文件列表
                            try
                            {
                                //文件列表
                                foreach (int current in ListHeight)
                                {
                                    // Elements of ListHeight must be ints; a non-int element, or a
                                    // null ListHeight, throws inside the try and ends the call at
                                    // the catch with ListValue empty.
                                    string currentFullFileName = sPathName + '\\' + current + '\\' + fileName;
                                    if (System.IO.File.Exists(currentFullFileName) == true)
                                    {
                                        fullFileName.Add(currentFullFileName);
                                    }
                                }
                            }
                            catch
                            {
                                return;
                            }
                            //分析 每一个高度文件，依次将其内容写入ListValue

                            //读取二进制数据文件
                            foreach (string current in fullFileName)
                            {
                                NumSingleFileStruct ns = new NumSingleFileStruct();
                                ns.FileName = current;
                                // From here on the loading, box clipping, grid-match check and
                                // stop on the first failure work as in readData.
                                if (ns.LoadFile(sStartLon, sStartLat, sEndLon, sEndLat) == true)
                                {
                                    LayerJWPoints lj = new LayerJWPoints();
                                    lj.filePathName = ns.FileName;
                                    if (sStartLon >= ns.MinLonValue)
                                    {
                                        lj.StartLon = sStartLon;
                                    }
                                    else
                                    {
                                        lj.StartLon = ns.MinLonValue;
                                    }
                                    if (sEndLon <= ns.MaxLonValue)
                                    {
                                        lj.EndLon = sEndLon;
                                    }
                                    else
                                    {
                                        lj.EndLon = ns.MaxLonValue;
                                    }
                                    if (sStartLat >= ns.MinLatValue)
                                    {
                                        lj.StartLat = sStartLat;
                                    }
                                    else
                                    {
                                        lj.StartLat = ns.MinLatValue;
                                    }
                                    if (sEndLat <= ns.MaxLatValue)
                                    {
                                        lj.EndLat = sEndLat;
                                    }
                                    else
                                    {
                                        lj.EndLat = ns.MaxLatValue;
                                    }
                                    lj.height = ns.layerHeight;
                                    lj.time = ns.time;
                                    lj.LonNum = ns.LonNumValue;
                                    lj.LatNum = ns.LatNumValue;
                                    lj.LonDistance = ns.LonDistanceValue;
                                    lj.LatDistance = ns.LatDistanceValue;
                                    lj.MinLon = ns.MinLonValue;
                                    lj.MinLat = ns.MinLatValue;
                                    lj.MaxLon = ns.MaxLonValue;
                                    lj.MaxLat = ns.MaxLatValue;
                                    lj.numMax = ns.numMaxValue;
                                    lj.numMin = ns.numMinValue;
                                    lj.ListPointsValue = ns.ListValueData;
                                    //如果集合内已经包含有数据，则判断当前数据是否与其类似，如类似，则添加，否则取消添加
                                    if (ListValue.Count > 0 && (
                                        ((LayerJWPoints)ListValue[ListValue.Count - 1]).LonNum != lj.LonNum ||
                                        ((LayerJWPoints)ListValue[ListValue.Count - 1]).LatNum != lj.LatNum ||
                                        ((LayerJWPoints)ListValue[ListValue.Count - 1]).LonDistance != lj.LonDistance ||
                                        ((LayerJWPoints)ListValue[ListValue.Count - 1]).LatDistance != lj.LatDistance ||
                                        ((LayerJWPoints)ListValue[ListValue.Count - 1]).MinLon != lj.MinLon ||
                                        ((LayerJWPoints)ListValue[ListValue.Count - 1]).MinLat != lj.MinLat ||
                                        ((LayerJWPoints)ListValue[ListValue.Count - 1]).MaxLon != lj.MaxLon ||
                                        ((LayerJWPoints)ListValue[ListValue.Count - 1]).MaxLat != lj.MaxLat))
                                    {
                                        // The layer is dropped because its grid differs from the
                                        // last kept layer, as in readData.
                                        lj = null;
                                    }
                                    else
                                    {
                                        ListValue.Add(lj);//在列表中增加新节点
                                    }
                                }
                                else
                                {
                                    // Stops at the first file that fails to load, keeping the
                                    // layers read before it.
                                    break;
                                }
                            }
                            
                        }
        }

        /// <summary>
        /// 从文件名中获取当前文件的日期
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="fileDateTime">温度文件内的日期和时间</param>
        /// <returns></returns>
        public bool getDateFromFilename(string filename, out DateTime fileDateTime)
        {
            // This value is what callers see whenever the method returns false before the date is
            // built.
            fileDateTime = new DateTime(1, 1, 1, 0, 0, 0);
            string filename2 = filename;
            // Keeps the text after the last backslash; with no backslash, LastIndexOf gives -1 and
            // the whole string is kept. A null filename throws here, outside the try, so the
            // exception reaches the caller.
            filename2 = filename2.Substring(filename2.LastIndexOf("\\") + 1, filename2.Length - filename2.LastIndexOf("\\") - 1);

            //文件格式不正确的判断
            if (filename2.Length != 12)
            {
                return false;
            }

            string strYear = "";
            string strMonth = "";
            string strDay = "";
            string strHour = "";
            int forecastHour = 0;
            // Layout of the 12 characters: 0–1 year, 2–3 month, 4–5 day, 6–7 hour, 9–11 lead
            // hours; character 8 is never read.
            strYear = (filename2.Substring(0, 2));
            strMonth = (filename2.Substring(2, 2));
            strDay = (filename2.Substring(4, 2));
            strHour = (filename2.Substring(6, 2));

            //初始化日期时间

            Calendar cal = CultureInfo.InvariantCulture.Calendar;
            try
            {
                // The three lead-time digits are parsed as a whole number of hours, for example
                // 024 becomes 24.
                forecastHour = Convert.ToInt32((filename2.Substring((9), 3)));
                // Two-digit years above 50 go to the 1900s and the rest to the 2000s: 51 becomes
                // 1951, while 50 becomes 2050.
                if (Convert.ToInt32(strYear) > 50)
                {

                    fileDateTime =
                        new DateTime(Convert.ToInt32(strYear) + 1900, Convert.ToInt32(strMonth),
                        Convert.ToInt32(strDay), Convert.ToInt32(strHour), 0, 0);
                    // The lead time is added to the base time on the invariant (Gregorian)
                    // calendar, so base hour 18 plus lead 012 gives hour 06 of the next day.
                    fileDateTime = cal.AddHours(fileDateTime, forecastHour);

                }
                else
                {
                    fileDateTime =
                        new DateTime(Convert.ToInt32(strYear) + 2000, Convert.ToInt32(strMonth),
                        Convert.ToInt32(strDay), Convert.ToInt32(strHour), 0, 0);
                    fileDateTime = cal.AddHours(fileDateTime, forecastHour);
                }
                return true;
            }
            catch
            {
                // A lead time that is not a number, or an invalid month, day or hour, throws, and
                // that ends here as false.
                return false;
            }
        }
        /// <summary>
        /// Builds a full path whose name begins with the yyMMddHH form of myDateTime, followed by
        /// filePattern minus its first character.
        /// </summary>
        protected string createFileFromDate(string path, string filePattern, DateTime myDateTime)
        {
            string fileNameOut = "";
            string dateString = "";
            //定义文件名解析的格式
            dateString = myDateTime.ToString("yyyyMMddHHmmss");
            // Substring(2, 8) of the 14-digit string drops the century and the minutes and
            // seconds, leaving yyMMddHH. A 5-character pattern adds its last 4 characters, giving
            // the 12-character name the read methods require. An empty filePattern makes Substring
            // throw.
            fileNameOut = path + "\\" + dateString.Substring(2, 8) + filePattern.Substring(1, filePattern.Length - 1);

            return fileNameOut;
        }
    }

}
