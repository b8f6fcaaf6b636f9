/*
 * Saves display and range settings from a Property into an INI file and loads them back, with
 * extra sections for the time and level-time variants. setSectionIni and getSectionIni handle the
 * fields that every variant shares. Each setIni/getIni overload runs that shared step first, stops
 * if it fails, and then handles its own section. Writes go through Ini.IniWriteValue, which only
 * succeeds on a file that already exists, so the file must be created beforehand. Reads treat an
 * empty value as missing and return false, and fields already assigned to the object keep their
 * new values.
 */
using System;
using System.Collections;

namespace NumSection
{
    static public class IniIO
    {
        /// <summary>
        /// 将剖面属性写如Ini中
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pro"></param>
        /// <returns></returns>
        static public bool setSectionIni(string path,Property pro)
        {
            Ini ini = new Ini(path);
            // These are three parallel lists: entry i of each forms one section, key and value to
            // write, so every setting adds exactly one item to each.
            ArrayList ListSection = new ArrayList();
            ArrayList ListKey = new ArrayList();
            ArrayList ListValue = new ArrayList();

            //显影
            //是否显示标题
            ListSection.Add("显隐设置");
            ListKey.Add("标题显示");
            // bool.ToString writes "True" or "False", which Convert.ToBoolean accepts when reading
            // back.
            ListValue.Add(pro.标题显示.ToString());

            //等值线设置
            //是否显示等值线
            ListSection.Add("等值线设置");
            ListKey.Add("等值线显示");
            ListValue.Add(pro.等值线显示.ToString());
            //等值线的线数
            ListSection.Add("等值线设置");
            ListKey.Add("等值线的线数");
            // The count is written as is; on reading, any count below 13 is raised to 13.
            ListValue.Add(pro.等值线的线数.ToString());
            //等值线画笔颜色
            ListSection.Add("等值线设置");
            ListKey.Add("等值线画笔颜色");
            // ToHtml stores a named color by its name and other colors as #RRGGBB, so RGB
            // 255,128,0 becomes "#FF8000"; getSectionIni turns the text back with FromHtml.
            ListValue.Add(System.Drawing.ColorTranslator.ToHtml(pro.等值线画笔颜色));
            //配色方案
            ListSection.Add("等值线设置");
            ListKey.Add("配色方案");
            // Stored with ToString and read back as a plain string without parsing.
            ListValue.Add(pro.配色方案.ToString());

            //点设置
            //是否显示点
            ListSection.Add("点设置");
            ListKey.Add("点显示");
            ListValue.Add(pro.点显示.ToString());
            //点画笔颜色
            ListSection.Add("点设置");
            ListKey.Add("点画笔颜色");
            ListValue.Add(System.Drawing.ColorTranslator.ToHtml(pro.点画笔颜色));

            //数据范围设置
            //起始点经度
            ListSection.Add("数据范围设置");
            ListKey.Add("起始点经度");
            // Written with ToString but read with int.Parse, so a fractional value such as "116.5"
            // makes getSectionIni fail.
            ListValue.Add(pro.起始点经度.ToString());
            //起始点纬度
            ListSection.Add("数据范围设置");
            ListKey.Add("起始点纬度");
            ListValue.Add(pro.起始点纬度.ToString());
            //终止点经度   
            ListSection.Add("数据范围设置");
            ListKey.Add("终止点经度");
            ListValue.Add(pro.终止点经度.ToString());
            //终止点纬度
            ListSection.Add("数据范围设置");
            ListKey.Add("终止点纬度");
            ListValue.Add(pro.终止点纬度.ToString());

            //坐标字体字号
            //字体名
            ListSection.Add("经纬度字体设置");
            ListKey.Add("name");
            // Only the font name and size are stored, and getSectionIni rebuilds the Font from
            // these two, so the style is not kept.
            ListValue.Add(pro.字体字号.Name);

            //字号
            ListSection.Add("经纬度字体设置");
            ListKey.Add("size");
            ListValue.Add(pro.字体字号.Size.ToString());
            // Guards the parallel-list invariant: any length mismatch returns false before a
            // single key is written.
            if (ListSection.Count != ListValue.Count || ListValue.Count != ListKey.Count)
            {
                ListSection.Clear();
                ListKey.Clear();
                ListValue.Clear();
                return false;  
            }
            bool bl=true;
            // The loop ends at the first failed write, so keys already written stay in the file,
            // the rest are skipped and false is returned.
            for (int i = 0; i < ListSection.Count && bl; ++i)
            {
                // IniWriteValue returns false when the file is missing or the API reports a
                // failure.
                bl = ini.IniWriteValue(ListSection[i].ToString(), ListKey[i].ToString(), ListValue[i].ToString());
            }
            ListSection.Clear();
            ListKey.Clear();
            ListValue.Clear();
            if (!bl)
                return false;
            return true;
        }

        /// <summary>
        /// 将单站剖面属性写入Ini
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sProperty"></param>
        /// <returns></returns>
        static public bool setIni(string path,SpaceProperty sProperty)
        {
            // The single-station variant has no section of its own, so only the shared fields are
            // written.
            if (setSectionIni(path, sProperty))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 将时间剖面属性写入Ini
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sProperty"></param>
        /// <returns></returns>
        static public bool setIni(string path,TimeProperty sProperty)
        {
            // Shared fields are written first; if they fail, the time section is not touched.
            if (!setSectionIni(path, sProperty))
                return false;
            Ini ini = new Ini(path);
            ArrayList ListSection = new ArrayList();
            ArrayList ListKey = new ArrayList();
            ArrayList ListValue = new ArrayList();

            //时间剖面设置
            //最长时间限制
            ListSection.Add("时间剖面设置");
            ListKey.Add("最长时间限制");
            ListValue.Add(sProperty.最长时间限制.ToString());

            //最短时间限制
            ListSection.Add("时间剖面设置");
            // The key differs from the property name; getIni reads the same "最小时间限制" key, so both
            // must change together.
            ListKey.Add("最小时间限制");
            ListValue.Add(sProperty.最小间隔时间限制.ToString());


            if (ListSection.Count != ListValue.Count || ListValue.Count != ListKey.Count)
            {
                ListSection.Clear();
                ListKey.Clear();
                ListValue.Clear();
                return false;
            }
            bool bl = true;
            for (int i = 0; i < ListSection.Count && bl; ++i)
            {
                bl = ini.IniWriteValue(ListSection[i].ToString(), ListKey[i].ToString(), ListValue[i].ToString());
            }
            ListSection.Clear();
            ListKey.Clear();
            ListValue.Clear();
            if (!bl)
                return false;
            return true;
        }

        /// <summary>
        /// 将水平剖面属性写入Ini
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sProperty"></param>
        /// <returns></returns>
        static public bool setIni(string path,LevelTimeProperty sProperty)
        {
            // Follows the same pattern as the time overload: shared section first, then three
            // integer values under the level-time section.
            if (!setSectionIni(path, sProperty))
                return false;
            Ini ini = new Ini(path);
            ArrayList ListSection = new ArrayList();
            ArrayList ListKey = new ArrayList();
            ArrayList ListValue = new ArrayList();

            //水平时间剖面设置
            //向前时间
            ListSection.Add("水平时间剖面设置");
            ListKey.Add("向前时间");
            ListValue.Add(sProperty.向前时间.ToString());

            //向后时间
            ListSection.Add("水平时间剖面设置");
            ListKey.Add("向后时间");
            ListValue.Add(sProperty.向后时间.ToString());

            //时间间隔
            ListSection.Add("水平时间剖面设置");
            ListKey.Add("时间间隔");
            ListValue.Add(sProperty.时间间隔.ToString());

            if (ListSection.Count != ListValue.Count || ListValue.Count != ListKey.Count)
            {
                ListSection.Clear();
                ListKey.Clear();
                ListValue.Clear();
                return false;
            }
            bool bl = true;
            for (int i = 0; i < ListSection.Count && bl; ++i)
            {
                bl = ini.IniWriteValue(ListSection[i].ToString(), ListKey[i].ToString(), ListValue[i].ToString());
            }

            ListSection.Clear();
            ListKey.Clear();
            ListValue.Clear();
            if (!bl)
                return false;
            return true;
        }



        /// <summary>
        /// 读取Section配置文件
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pro"></param>
        /// <returns></returns>
        static public bool getSectionIni(string path,Property pro)
        {
            Ini ini = new Ini(path);
            string s=string.Empty;
            string s2 = string.Empty ;

            // With a null target nothing is read and false is returned.
            if (pro == null)
                return false;
            try
            {
                //显隐设置
                //是否显示标题
                s = ini.IniReadValue("显隐设置", "标题显示");
                // IniReadValue returns empty for a missing file, section or key, so any of these
                // ends the load here, and fields set before this point stay changed.
                if (s == string.Empty)
                    return false;
                pro.标题显示 = System.Convert.ToBoolean(s);

                //等值线设置
                //是否显示等值线
                s = ini.IniReadValue("等值线设置", "等值线显示");
                if (s == string.Empty)
                    return false;
                pro.等值线显示 = System.Convert.ToBoolean(s);
                //等值线的线数
                s = ini.IniReadValue("等值线设置", "等值线的线数");
                if (s == string.Empty)
                    return false;
                // Counts below 13 are replaced by 13, so "8" loads as 13 and "20" as 20;
                // non-numeric text throws and is caught below.
                if (int.Parse(s) >= 13)
                {
                    pro.等值线的线数 = int.Parse(s);
                }
                else
                {
                    pro.等值线的线数 = 13;
                }
                //等值线画笔颜色
                s = ini.IniReadValue("等值线设置", "等值线画笔颜色");
                if (s == string.Empty)
                    return false;
                // FromHtml accepts what ToHtml wrote, either a color name or #RRGGBB text; text it
                // cannot parse throws into the catch.
                pro.等值线画笔颜色 = System.Drawing.ColorTranslator.FromHtml(s);
                //配色方案
                s = ini.IniReadValue("等值线设置", "配色方案");
                if (s == string.Empty)
                    return false;
                pro.配色方案 = s;

                //点设置
                //是否显示点
                s = ini.IniReadValue("点设置", "点显示");
                if (s == string.Empty)
                    return false;
                pro.点显示 = System.Convert.ToBoolean(s);
                //点画笔颜色
                s = ini.IniReadValue("点设置", "点画笔颜色");
                if (s == string.Empty)
                    return false;
                pro.点画笔颜色 = System.Drawing.ColorTranslator.FromHtml(s);

                //数据范围设置
                //起始点经度
                s = ini.IniReadValue("数据范围设置", "起始点经度");
                if (s == string.Empty)
                    return false;
                // int.Parse needs whole-number text in the current culture; any failure throws and
                // makes the method return false.
                pro.起始点经度 = int.Parse(s);
                //起始点纬度
                s = ini.IniReadValue("数据范围设置", "起始点纬度");
                if (s == string.Empty)
                    return false;
                pro.起始点纬度 = int.Parse(s);
                //终止点经度   
                s = ini.IniReadValue("数据范围设置", "终止点经度");
                if (s == string.Empty)
                    return false;
                pro.终止点经度 = int.Parse(s);
                //终止点纬度
                s = ini.IniReadValue("数据范围设置", "终止点纬度");
                if (s == string.Empty)
                    return false;
                pro.终止点纬度 = int.Parse(s);

                //坐标字体字号
                //字体名
                s= ini.IniReadValue("经纬度字体设置", "name");
                //字号
                s2 = ini.IniReadValue("经纬度字体设置", "size");
                // Both font keys are read before the check, so a missing name or a missing size
                // alone fails the load.
                if (s == string.Empty||s2==string.Empty)
                    return false;
                // float.Parse uses the current culture, the same culture as the float ToString
                // used when writing.
                pro.字体字号 = new System.Drawing.Font(s, float.Parse(s2));
            }
            catch
            {
                // Any parse or conversion exception becomes false, again leaving earlier fields
                // assigned.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取单站剖面设置
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pro"></param>
        /// <returns></returns>
        static public bool getIni(string path, SpaceProperty pro)
        {

            // This variant has no extra section, so the shared read decides the result.
            if (getSectionIni(path, pro))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 读取时间剖面设置
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pro"></param>
        /// <returns></returns>
        static public bool getIni(string path, TimeProperty pro)
        {
            // If the shared read fails, the time section is not read; on success the object holds
            // the shared values even if this part then fails.
            if (!getSectionIni(path, pro))
                return false;
            Ini ini = new Ini(path);
            try
            {

                //时间剖面设置
                //最长时间限制
                string s = ini.IniReadValue("时间剖面设置", "最长时间限制");
                if (s == string.Empty)
                    return false;
                // Convert.ToInt32 throws on text that is not an integer, and the catch turns that
                // into false.
                pro.最长时间限制 = System.Convert.ToInt32(s);

                //最短时间限制
                s = ini.IniReadValue("时间剖面设置", "最小时间限制");
                if (s == string.Empty)
                    return false;
                pro.最小间隔时间限制 = System.Convert.ToInt32(s);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取水平剖面设置
        /// </summary>
        /// <param name="path"></param>
        /// <param name="pro"></param>
        /// <returns></returns>
        static public bool getIni(string path, LevelTimeProperty pro)
        {
            // Mirrors the time overload for the three level-time integers written by the matching
            // setIni.
            if (!getSectionIni(path, pro))
                return false;
            Ini ini = new Ini(path);
            try
            {
                //水平时间剖面设置
                //向前时间
                string s = ini.IniReadValue("水平时间剖面设置", "向前时间");
                if (s == string.Empty)
                    return false;
                pro.向前时间 = System.Convert.ToInt32(s);

                //向后时间
                s = ini.IniReadValue("水平时间剖面设置", "向后时间");
                if (s == string.Empty)
                    return false;
                pro.向后时间 = System.Convert.ToInt32(s);

                //时间间隔
                s = ini.IniReadValue("水平时间剖面设置", "时间间隔");
                if (s == string.Empty)
                    return false;
                pro.时间间隔 = System.Convert.ToInt32(s);
            }
            catch
            {
                return false;
            }
            return true;


        }
    }
}
