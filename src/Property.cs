/*
 * Holds the settings for contour plots, exposed to a PropertyGrid-style editor through Category,
 * Description, TypeConverter and Browsable attributes. The base class keeps every setting in
 * protected fields: visibility flags, pen colours, iso-line count, colour scheme, font and a
 * longitude/latitude data box. SpaceProperty, TimeProperty and LevelTimeProperty redeclare some
 * inherited properties with Browsable(false) over those same fields, so the editor can leave them
 * out while the values stay shared. TimeProperty and LevelTimeProperty also add their own hour
 * settings in private fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using NumWeather;

namespace NumSection
{
    /// <summary>
    /// Every property here is a direct get/set over a protected field, so the derived classes can
    /// redeclare a property and still read and write the same storage.
    /// </summary>
    public class Property
    {
        /// <summary>
        /// The constructor assigns nothing, so until set the bools are false, the colours are
        /// Color.Empty, the ints are 0, and s_PeiSe and font are null.
        /// </summary>
        protected bool titleShow;
        protected bool showCircle;
        protected bool showIso;
        protected Color sectionPenColor;
        protected Color circlePenColor;
        /// <summary>
        /// The 等值线的线数 setter stores this unchanged, so the minimum given in its description is not
        /// applied here.
        /// </summary>
        protected int lineNum;
        /// <summary>
        /// The four data-box bounds are stored exactly as given; nothing here requires start to be
        /// below end.
        /// </summary>
        protected int dataStartLon;
        protected int dataStartLat;
        protected int dataEndLon;
        protected int dataEndLat;
        /// <summary>
        /// The colour scheme is kept as a string; an editor edits it through ColorKindConverter
        /// from NumWeather rather than as free text.
        /// </summary>
        protected string s_PeiSe;
        protected Font font;
        //初始化构造函数
        public Property() { }
        /// <summary>
        /// Category sets the group the property appears under in the grid, and Description is shown
        /// as its help text; the accessors only map to titleShow.
        /// </summary>
        [Category("显隐设置"), Description("右上角的标题显隐设置,双击可切换")]
        public Boolean 标题显示
        {
            get { return titleShow; }
            set { titleShow = value; }
        }
        [Category("点设置"), Description("隐现点，双击可切换")]
        public Boolean 点显示
        {
            get { return showCircle; }
            set { showCircle = value; }

        }
        [Category("点设置"), Description("点画笔颜色")]
        public Color 点画笔颜色
        {
            set { circlePenColor = value; }
            get { return circlePenColor; }
        }
        [Category("等值线设置"), Description("隐现等值线，双击可切换")]
        public Boolean 等值线显示
        {
            get { return showIso; }
            set { showIso = value; }
        }
        [Category("等值线设置"), Description("等值线画笔颜色")]
        public Color 等值线画笔颜色
        {
            set { sectionPenColor = value; }
            get { return sectionPenColor; }
        }
        /// <summary>
        /// No range check: any Int32, including zero or negative, is stored as is.
        /// </summary>
        [Category("等值线设置"), Description("等值线的线数，最小值为13。")]
        public Int32 等值线的线数
        {
            set { lineNum = value; }
            get { return lineNum; }
        }
        /// <summary>
        /// TypeConverter tells the grid to use ColorKindConverter when showing and parsing this
        /// string; Browsable(true) keeps it listed.
        /// </summary>
        [Category("等值线设置"), Description("配色方案"), TypeConverter(typeof(ColorKindConverter)), Browsable(true)]
        public string 配色方案
        {
            set { s_PeiSe = value; }
            get { return s_PeiSe; }
        }

        /// <summary>
        /// The four data-range properties below are the only browsable copies of the box bounds;
        /// each derived class hides its own copies.
        /// </summary>
        [Category("数据范围设置"), Description("数据读取范围起始点经度")]
        public int 起始点经度
        {
            set
            {
                dataStartLon = value;
            }
            get
            {
                return dataStartLon;
            }
        }
        [Category("数据范围设置"), Description("数据读取范围起始点纬度")]
        public int 起始点纬度
        {
            set
            {
                dataStartLat = value;
            }
            get
            {
                return dataStartLat;
            }
        }
        [Category("数据范围设置"), Description("数据读取范围终止点经度")]
        public int 终止点经度
        {
            set
            {
                dataEndLon = value;
            }
            get
            {
                return dataEndLon;
            }
        }
        [Category("数据范围设置"), Description("数据读取范围终止点纬度")]
        public int 终止点纬度
        {
            set
            {
                dataEndLat = value;
            }
            get
            {
                return dataEndLat;
            }
        }
        /// <summary>
        /// Holds a Font reference as given; it stays null until assigned.
        /// </summary>
        [Category("经纬度字体设置"), Description("设置X轴经纬度字体、字号")]
        public Font 字体字号
        {
            set
            {
                font = value;
            }
            get
            {
                return font;
            }
        }
    }
    /// <summary>
    /// Redeclares the four data-range properties without the new keyword, so they hide the
    /// inherited ones; Browsable(false) tells a grid to omit them. Both declarations use the same
    /// protected fields, so a bound set through a Property reference is read back unchanged through
    /// a SpaceProperty reference.
    /// </summary>
    public class SpaceProperty : Property
    {
        /// <summary>
        /// Both the field initializer and the constructor leave this false; nothing in this class
        /// changes it.
        /// </summary>
        public bool iniOK = false;
        //初始化构造函数
        public SpaceProperty()
        {
            iniOK = false;
        }

        [Category("数据范围设置"), Browsable(false), Description("数据读取范围起始点经度")]
        public int 起始点经度
        {
            set
            {
                dataStartLon = value;
            }
            get
            {
                return dataStartLon;
            }
        }
        [Category("数据范围设置"), Browsable(false), Description("数据读取范围起始点纬度")]
        public int 起始点纬度
        {
            set
            {
                dataStartLat = value;
            }
            get
            {
                return dataStartLat;
            }
        }
        [Category("数据范围设置"), Browsable(false), Description("数据读取范围终止点经度")]
        public int 终止点经度
        {
            set
            {
                dataEndLon = value;
            }
            get
            {
                return dataEndLon;
            }
        }
        [Category("数据范围设置"), Browsable(false), Description("数据读取范围终止点纬度")]
        public int 终止点纬度
        {
            set
            {
                dataEndLat = value;
            }
            get
            {
                return dataEndLat;
            }
        }

    }
    /// <summary>
    /// Hides the data-range properties like SpaceProperty and adds two hour settings in fields of
    /// its own, grouped under 常用设置.
    /// </summary>
    public class TimeProperty : Property
    {

        /// <summary>
        /// Set to false by the constructor; nothing in this class sets it to true.
        /// </summary>
        public bool iniOK;
        private float lon;
        private float lat;
        /// <summary>
        /// hourDist and minhourDist are private, so only the two properties below reach them.
        /// </summary>
        private int hourDist;
        private int minhourDist;
        //天气类型 ： 任意，台风，雨雪，雷电
        protected string weatherKind;
        //初始化构造函数
        public TimeProperty()
        {
            iniOK = false;
        }
        [Category("数据范围设置"), Browsable(false), Description("数据读取范围起始点经度")]
        public int 起始点经度
        {
            set
            {
                dataStartLon = value;
            }
            get
            {
                return dataStartLon;
            }
        }
        [Category("数据范围设置"), Browsable(false), Description("数据读取范围起始点纬度")]
        public int 起始点纬度
        {
            set
            {
                dataStartLat = value;
            }
            get
            {
                return dataStartLat;
            }
        }
        [Category("数据范围设置"), Browsable(false), Description("数据读取范围终止点经度")]
        public int 终止点经度
        {
            set
            {
                dataEndLon = value;
            }
            get
            {
                return dataEndLon;
            }
        }
        [Category("数据范围设置"), Browsable(false), Description("数据读取范围终止点纬度")]
        public int 终止点纬度
        {
            set
            {
                dataEndLat = value;
            }
            get
            {
                return dataEndLat;
            }
        }
        /// <summary>
        /// The cap of 20 time slots in the description is not enforced here; the setter stores any
        /// int.
        /// </summary>
        [Category("常用设置"), Description("距终止时间的最长时间限制（单位：小时），显示的时次最多为20个")]
        public int 最长时间限制
        {
            set
            {
                hourDist = value;
            }
            get
            {
                return hourDist;
            }
        }
        [Category("常用设置"), Description("显示时段的最小时间间隔（单位：小时）")]
        public int 最小间隔时间限制
        {
            set
            {
                minhourDist = value;
            }
            get
            {
                return minhourDist;
            }
        }
    }
    /// <summary>
    /// Hides the title, point, iso visibility, point colour, data range and font properties. That
    /// leaves iso-line colour, line count and colour scheme from the base, plus its own forward,
    /// backward and step hours, as the browsable set.
    /// </summary>
    public class LevelTimeProperty : Property
    {
        public bool iniOK;
        private int formerHour;
        private int behindHour;
        /// <summary>
        /// This minhourDist is private to LevelTimeProperty and separate from the private field of
        /// the same name in TimeProperty.
        /// </summary>
        private int minhourDist;
        //初始化构造函数
        public LevelTimeProperty()
        {
            iniOK = false;
        }
        [Category("显隐设置"), Browsable(false), Description("右上角的标题显隐设置,双击可切换")]
        public Boolean 标题显示
        {
            get { return titleShow; }
            set { titleShow = value; }
        }
        [Category("点设置"), Browsable(false), Description("隐现点，双击可切换")]
        public Boolean 点显示
        {
            get { return showCircle; }
            set { showCircle = value; }

        }
        [Category("点设置"), Browsable(false), Description("点画笔颜色")]
        public Color 点画笔颜色
        {
            set { circlePenColor = value; }
            get { return circlePenColor; }
        }
        [Category("等值线设置"), Browsable(false), Description("隐现等值线，双击可切换")]
        public Boolean 等值线显示
        {
            get { return showIso; }
            set { showIso = value; }
        }
        [Category("数据范围设置"), Browsable(false), Description("数据读取范围起始点经度")]
        public int 起始点经度
        {
            set
            {
                dataStartLon = value;
            }
            get
            {
                return dataStartLon;
            }
        }
        [Category("数据范围设置"), Browsable(false), Description("数据读取范围起始点纬度")]
        public int 起始点纬度
        {
            set
            {
                dataStartLat = value;
            }
            get
            {
                return dataStartLat;
            }
        }
        [Category("数据范围设置"), Browsable(false), Description("数据读取范围终止点经度")]
        public int 终止点经度
        {
            set
            {
                dataEndLon = value;
            }
            get
            {
                return dataEndLon;
            }
        }
        /// <summary>
        /// Putting Browsable(false) in a second attribute list has the same effect as listing it
        /// with the others.
        /// </summary>
        [Category("数据范围设置"), Description("数据读取范围终止点纬度")]
        [Browsable(false)]
        public int 终止点纬度
        {
            set
            {
                dataEndLat = value;
            }
            get
            {
                return dataEndLat;
            }
        }
        [Category("经纬度字体设置"), Browsable(false), Description("设置X轴经纬度字体、字号")]
        public Font 字体字号
        {
            set
            {
                font = value;
            }
            get
            {
                return font;
            }
        }
        /// <summary>
        /// formerHour, behindHour and minhourDist are stored unchanged; no sign or ordering rule is
        /// applied.
        /// </summary>
        [Category("常用设置"), Description("向前的时间（单位：小时）")]
        public int 向前时间
        {
            set
            {
                formerHour = value;
            }
            get
            {
                return formerHour;
            }
        }
        [Category("常用设置"), Description("向后的时间（单位：小时）")]
        public int 向后时间
        {
            set
            {
                behindHour = value;
            }
            get
            {
                return behindHour;
            }
        }
        [Category("常用设置"), Description("时间间隔（单位：小时）")]
        public int 时间间隔
        {
            set
            {
                minhourDist = value;
            }
            get
            {
                return minhourDist;
            }
        }
    }
}
