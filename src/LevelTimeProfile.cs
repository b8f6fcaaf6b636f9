/*
 * A Windows form that draws a horizontal-time profile: values along a line between two lon/lat
 * points, shown over a span of times. LevelTimeSection reads and maps the data, and the form draws
 * the result into a screen-sized off-screen bitmap that its picture box displays. The caller first
 * calls init or setPath, then setSE or setLocation, then readFile, prepareData and drawProfile;
 * readFile does nothing while section is null. Settings come from an ini file into sProperty at
 * construction and are edited in a property grid. Changing the time settings rebuilds the section
 * and redraws it. Closing the form raises disposePanel with panel id 3.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;


using nmc.micaps3;


namespace NumSection
{
    public class LevelTimeProfile : System.Windows.Forms.Form, FORM_Interface
    {

        //用于窗口消息管理
        public event UIPanel disposePanel;

        /// <summary>   
        /// 实现向main窗口发送消息的接口程序   
        /// </summary>   
        /// <param name="panelDisposed">窗体显示还是隐藏</param>   
        /// <param name="fromPanel">这个窗口对应的panelID</param>   
        public void FireUIMessage(Boolean panelDisposed, int fromPanel)
        {
            // With no subscriber the call does nothing at all, not even the log line.
            if (disposePanel != null)
            {
                if (GlobalRes.micapsLog != null)
                {
                    GlobalRes.micapsLog.WriteLine("--调用接口通知主程序--关闭TlnP窗口" + DateTime.Now.ToLongTimeString() + "  " + fromPanel.ToString());
                }
                // Subscribers receive the shown or hidden flag and the panel id that was passed
                // in.
                disposePanel(panelDisposed, fromPanel);
            }
        }
        /// <summary>   
        /// Panel 的FormClosing事件，在这个事件中发送消息给main窗口   
        /// </summary>   
        /// <param name="sender"></param>   
        /// <param name="e"></param>   
        private void Panel_FormClosing(object sender, System.EventArgs e)
        {
            // 3 is the panel id this form always reports for itself, with the disposed flag set to
            // true.
            FireUIMessage(true, 3);
            if (GlobalRes.micapsLog != null)
            {
                GlobalRes.micapsLog.WriteLine("关闭TlnP窗口" + DateTime.Now.ToLongTimeString());
            }
        }

        //剖面起点和终点
        private PointF Start;
        /// <summary>
        /// Start and End are set by setSE or setLocation, and prepareData passes them to
        /// section.getListPoints.
        /// </summary>
        private PointF End;
        //绘图缓存
        private Bitmap bmp;
        /// <summary>
        /// g draws on bmp. Every on-screen redraw goes through it, and Dispose releases it before
        /// bmp.
        /// </summary>
        private Graphics g;

        /// <summary>
        /// Stays empty until init or setPath sets it. readFile passes it to the section, and
        /// drawCoordinateFont takes the title's element and level names from its two parent folder
        /// names.
        /// </summary>
        private String filePathName = "";
        //SE点是否确定
        private bool setSEflg = false;
      
        /// <summary>
        /// drawUpProfile hands the current sProperty to this contour drawer before each use.
        /// </summary>
        private IsoLine isoline = new IsoLine();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds the drawing surface and the controls, then loads the settings and colours, all
        /// before the form is shown.
        /// </summary>
        public LevelTimeProfile()
        {

                 
            // The bitmap matches the primary screen's working area, so the picture box can grow up
            // to that size without a new bitmap being made on resize.
            bmp = new Bitmap(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.HighQuality;
            InitializeComponent();
            // InitializeComponent must run first, because it creates profilePicture. From here on,
            // drawing into g followed by a Refresh shows the result.
            profilePicture.Image = bmp;

            // sProperty and colorBar must exist before propertyIni, which fills sProperty and loads
            // colours. Settings are then attached to the property grid in Load, and only if
            // loading succeeded.
            sProperty = new LevelTimeProperty();
            colorBar = new ColorLegend();
            colorBar.Parent = colorLegend1;
            propertyIni();

        }

        /// <summary>
        /// 剖面数据文件读入
        /// </summary>
        public void readFile()
        {
            // Reading is skipped when the settings failed to load, because every argument below
            // comes from sProperty.
            if (sProperty == null || !sProperty.iniOK)
            {
                return;
            }
            if (section != null)
            {
                // The endpoints come from the lon/lat values in the settings, not from the Start
                // and End fields. The time window and step come from the settings too.
                section.readAllFiles(filePathName, sProperty.向前时间, sProperty.向后时间, sProperty.时间间隔, sProperty.起始点经度, sProperty.起始点纬度, sProperty.终止点经度, sProperty.终止点纬度);
            }

        }
      
        /// <summary>
        /// 匹配单侧剖面数据文件和当前图片的大小
        /// </summary>
        public void prepareData()
        {
            //图片0长宽初始化
            initRectangle();

            // initRectangle runs first, so the mapping below uses the picture's current size. When
            // changeMatrix fails, xyChange is skipped.
            if (section != null && sProperty != null && sProperty.iniOK)
            {
                //设置位置
                section.getListPoints(Start, End);
                //改变数据矩阵
                if (!section.changeMatrix())
                {
                    return ;
                }
                //数据和坐标进行匹配
                section.xyChange(XOYR);
            }
         

        }
        /// <summary>
        /// 绘图
        /// </summary>
      
        public void drawProfile()
        {
            // getColor must come first, because isoLineLT and drawColorBar both read the palette
            // it builds into colors.
            getColor();
            drawUpProfile(g);
            drawColorBar();
        }
        /// <summary>
        /// Takes a Graphics so one routine can fill both the on-screen bitmap and a metafile during
        /// export.
        /// </summary>
        public void drawUpProfile(Graphics grap)
        {

            if (grap == null) return;
            // Clearing first matters because g keeps its previous picture; without it, old
            // contours would show through.
            grap.Clear(Color.White);
            drawCoordinateFont(grap);
            drawFrame(grap);
          
            // The black brush draws the time labels. The 2-pixel pen draws the tick marks below
            // the plot.
            Brush brush = new SolidBrush(Color.Black);
            //用于画X轴点刻度的小紧头
            Pen p = new Pen(Color.Black, 2);
            
            if (section != null && sProperty != null && sProperty.iniOK)
            {

                // With no points, or with points not yet mapped to the screen, only the frame and
                // captions are shown.
                if (section.ListSelectValuePoints == null || section.ListSelectValuePoints.Count < 1 ||
                    !section.xychangeflg)
                {
                    profilePicture.Refresh();
                    return;
                }

                // Both start at 0, so point 0 always gets a tick and a label. Later points are
                // measured against the last point that got one.
                int lastTick = 0;
                int lastLabel = 0;
                //绘制横坐标


                for (int i=0; i < section.ListSelectValuePoints.Count; i++)
                {
                    // The label is the last two digits of the year with 年, the month with 月, a
                    // line break, then the day with 日 and the hour with 时. None of these values is
                    // zero-padded.
                    String ss = ((JWPointLT)section.ListSelectValuePoints[i]).time.Year.ToString().Substring(2, 2) + "年" + ((JWPointLT)section.ListSelectValuePoints[i]).time.Month + "月\n" + ((JWPointLT)section.ListSelectValuePoints[i]).time.Day + "日" + ((JWPointLT)section.ListSelectValuePoints[i]).time.Hour + "时";
                    if (i == 0)
                    {
                        // Each tick runs from 2 to 10 pixels below the plot's bottom edge, at the
                        // point's X.
                        grap.DrawLine(p, ((JWPointLT)section.ListSelectValuePoints[i]).X, XOYR.Y + XOYR.Height + 2, ((JWPointLT)section.ListSelectValuePoints[i]).X, XOYR.Y + XOYR.Height + 10);
                    }
                    else
                    {
                        // A tick mark is drawn only when this point lies more than 40 pixels from
                        // the last point that got a tick, so dense time steps do not crowd the
                        // axis. lastTick holds the index of that last ticked point.
                        if (SectionGeometry.PointLength(((JWPointLT)section.ListSelectValuePoints[i]).X, ((JWPointLT)section.ListSelectValuePoints[i]).Y, ((JWPointLT)section.ListSelectValuePoints[lastTick]).X, ((JWPointLT)section.ListSelectValuePoints[lastTick]).Y) > 40)
                        {
                            grap.DrawLine(p, ((JWPointLT)section.ListSelectValuePoints[i]).X, XOYR.Y + XOYR.Height + 2, ((JWPointLT)section.ListSelectValuePoints[i]).X, XOYR.Y + XOYR.Height + 10);
                            lastTick = i;
                        }
                    }

                    // The origin moves to the point's X, 5 pixels below the plot, so each label is
                    // drawn at the fixed offset (-25, 5). That puts it 25 pixels left of the tick
                    // and 10 pixels below the plot.
                    Matrix matrix = new Matrix();
                    matrix.Translate(((JWPointLT)section.ListSelectValuePoints[i]).X, XOYR.Y + XOYR.Height + 5);
                    grap.Transform = matrix;

                    if (i == 0)
                    {
                        grap.DrawString(ss, sProperty.字体字号, brush, -25, 5 );
                    }
                    else
                    {
                        // Labels are thinned the same way as ticks, but lastLabel is tracked
                        // separately so a label's spacing is measured from the last labelled
                        // point, not from the last tick.
                        if (SectionGeometry.PointLength(((JWPointLT)section.ListSelectValuePoints[i]).X, ((JWPointLT)section.ListSelectValuePoints[i]).Y, ((JWPointLT)section.ListSelectValuePoints[lastLabel]).X, ((JWPointLT)section.ListSelectValuePoints[lastLabel]).Y) > 40)
                        {
                            grap.DrawString(ss, sProperty.字体字号, brush, -25, 5);
                            lastLabel = i;
                        }
                    
                    }
                    // Translating back gives a net identity transform. This keeps the next label,
                    // the contours and the point markers in plain picture coordinates.
                    matrix.Translate(-((JWPointLT)section.ListSelectValuePoints[i]).X, -(XOYR.Y + XOYR.Height + 5));
                    grap.Transform = matrix;
                    matrix.Dispose();

                }//for结束
                //绘制值域，按照范围，梯度，颜色值域填充，连接算法，矩阵等值线算法
                 //要求转换后的矩阵完好
               
                isoline.property = sProperty;
                // Contours are filled from the mapped points, the grid spacings xju and yju, the
                // section's value range and the palette that getColor built.
                isoline.isoLineLT(grap, section.ListSelectValuePoints, section.xju, section.yju, section.numMin, section.numMax, colors.AColor);

                //设置绘制点
                if (sProperty.点显示)
                {
                    // When 点显示 is on, each data point gets a circle of radius 2 in the configured
                    // colour.
                    Pen pp = new Pen(sProperty.点画笔颜色, 2);
                    Circle.DrawCircle(grap, pp, section.ListSelectValuePoints, 2);
                }

      
            }//ListPoint
            // bmp was changed in place, so the picture box and the legend must repaint to show it.
            profilePicture.Refresh();
            colorLegend1.Refresh();
        
           
        }
        /// <summary>
        /// Leaves 100 pixels on the left for the lon/lat labels, 50 on top, 40 on the right and 90
        /// at the bottom. A 588×440 picture gives a plot rectangle of (100, 50, 448, 300), with
        /// XMax 448 and XMin 0.
        /// </summary>
        public RectangleF initRectangle()
        {
            XOYR = new RectangleF(100, 50, profilePicture.Width - 140, profilePicture.Height - 140);
            XMax = XOYR.Width;
            XMin = 0;
            return XOYR;
        }

        //实例化指示剖面值域和进度iniOK
        public LevelTimeProperty sProperty;
        //所有历史文件
        private LevelTimeSection section;
        /// <summary>
        /// 绘剖面外框和剖面范围坐标值
        /// </summary>
        /// <param name="grap">绘图</param>
        public void drawCoordinateFont(System.Drawing.Graphics grap)
        {
            
           
            // Draws the title, the two axis captions and, when endpoints were set with setSE,
            // eight lon/lat labels down the left side.
            Pen ptmp = new Pen(Color.Black);
            //通过确定串的长度进而设置字号大小
            System.Drawing.RectangleF r1 = new System.Drawing.RectangleF(0, 0,profilePicture.Width, 30);
            // When 标题显示 is off, the title and both axis captions are left out, but the lon/lat
            // labels below are still drawn.
            if (sProperty != null && sProperty.标题显示)
            {

                string levelName = "", elementName = "";
                if (section != null && sProperty != null && sProperty.iniOK)
                {
                    if (section.ListSelectValuePoints != null && section.ListSelectValuePoints.Count >= 1)
                    {
                        //标题从文件名中获取
                        string tmp = filePathName.Substring(0, filePathName.LastIndexOf('\\'));
                        // For a path A\B\C\file, levelName becomes C and elementName becomes B.
                        levelName = tmp.Substring(tmp.LastIndexOf('\\') + 1, tmp.Length - tmp.LastIndexOf('\\') - 1);
                        tmp = tmp.Substring(0, tmp.LastIndexOf('\\'));
                        elementName = tmp.Substring(tmp.LastIndexOf('\\') + 1, tmp.Length - tmp.LastIndexOf('\\') - 1);
                    }
                }
                // With no data the names stay empty, so the title shows only the fixed words.
                String str ="要素" + elementName + "  高度" + levelName;
                Title.DrawCaption(grap, r1, str, ptmp, 3);

                //绘X轴单位              
                r1 = new System.Drawing.RectangleF(0, profilePicture.Height - 50, profilePicture.Width, 30);           
                // The time caption sits in a 30-pixel strip that starts 50 pixels above the bottom
                // of the picture.
                Title.DrawCaption(grap, r1, "时间", ptmp, 1);
                RectangleF rectYTmp = new RectangleF(10, 0, 20, profilePicture.Height);
                //绘Y轴单位
                float s2 = (float)(r1.Width * 0.4);
                // The font size is 40% of the strip width, capped at 40% of its height and never
                // below 8. For a 30-pixel strip it comes out as 12.
                if (s2 > r1.Height * 0.4) s2 = (float)(r1.Height * 0.4);
                if (s2 < 8) s2 = 8;

                // The Y caption is rotated 270 degrees and centred in a 20-pixel strip at x = 10.
                CS_DrawString.DrawStringR(grap, "坐标", new System.Drawing.Font("黑体", s2), new SolidBrush(ptmp.Color), new PointF((float)(rectYTmp.X + rectYTmp.Width * 0.5), (float)(rectYTmp.Y + rectYTmp.Height * 0.5)), 270);
           
            }
           
            // Labels need both mapped points and loaded file values. The first and last points
            // give the endpoints' lon/lat.
            if (section != null && section.ListSelectValuePoints != null  && section.ListSelectValuePoints.Count >= 1
                 && section.ListFileValues != null && section.ListFileValues.Count >=1)
            {
                 PointF s = new PointF(((JWPointLT)section.ListSelectValuePoints[0]).Lon, ((JWPointLT)section.ListSelectValuePoints[0]).Lat);  //起始点
                 PointF e = new PointF(((JWPointLT)section.ListSelectValuePoints[section.ListSelectValuePoints.Count-1]).Lon, ((JWPointLT)section.ListSelectValuePoints[section.ListSelectValuePoints.Count-1]).Lat);  //显示坐标点
               // Only setSE sets setSEflg, so after setLocation alone these labels are not drawn.
               // Identical endpoints are skipped as well.
               if (e != s && setSEflg)
               {
                   YMax = 0;
                     // YMax is 0 and YMin is the distance between the endpoints, so ky becomes the
                     // pixels per unit of that distance.
                     YMin = (float)SectionGeometry.PointLength(e.X, e.Y, s.X,s.Y);
                     
                     // A zero-width plot or a zero distance would make kx or ky a division by
                     // zero.
                     if (XMax - XMin == 0 || YMax - YMin == 0)
                     {
                         //数据太少不足以划平面图
                         return;
                     }
                     // kx and ky are scale factors in pixels per unit along each axis.
                     kx = XOYR.Width / (XMax - XMin);
                     ky = XOYR.Height / (YMin - YMax);

                     Pen pp = new Pen(Color.Black, 1);
                     System.Drawing.Font labelFont = new System.Drawing.Font("宋体", 9, System.Drawing.FontStyle.Regular);
                    //坐标轴显示个数，且已经求出来，这个数目不可改变
                     PY = new string[8];  //纵坐标值测值
                     // The labels are interpolated evenly with i/7, from the start point at i = 0
                     // to the end point at i = 7. Going from lon 100 to lon 114, label 2 reads
                     // 104, rounded to one decimal.
                     for (int i = 0; i < PY.Length; i++)
                     {
                         //经度
                         float lon = s.X - (s.X - e.X) * i / 7;
                         //纬度
                         float lat = s.Y - (s.Y - e.Y) * i / 7;
                         //y坐标
                         PY[i] = "经" + ((float)Math.Round(lon, 1)).ToString() + "\n纬" + ((float)Math.Round(lat, 1)).ToString();
                     }
                     // Eight labels span the height in seven gaps, with the first on the top edge
                     // and the last on the bottom. A 300-pixel plot gives dh ≈ 42.9.
                     float dh = XOYR.Height / 7;
                     for (int t = 0; t < PY.Length; t++)
                     {
                         //左侧刻度点
                         PointF o1 = new PointF(XOYR.X, XOYR.Y + dh*t);
                         //右侧刻度点
                         PointF o2 = new PointF(XOYR.X + XOYR.Width, XOYR.Y + dh * t);
                         string strYu = PY[t];
                         // Each two-line label is placed 50 pixels left of the axis and 15 pixels
                         // up, so it sits beside its tick. Small ticks are drawn on both the left
                         // and right edges.
                         grap.DrawString(strYu, labelFont, System.Drawing.Brushes.Black, o1.X - 50, o1.Y - 15);
                         //横线
                         grap.DrawLine(pp, o1.X - 4, o1.Y, o1.X + 4, o1.Y);
                         grap.DrawLine(pp, o2.X - 4, o2.Y, o2.X + 4, o2.Y);
                     
                     }//for
                     labelFont.Dispose();
                 }
             }
        }//drawCoordinateFont 结束

        /// <summary>
        /// 绘剖面外框和剖面范围坐标值
        /// </summary>
        /// <param name="grap">绘图</param>
        public void drawFrame(Graphics grap)
        {
            // Draws a double border 2 pixels apart around the plot, plus a border inset 2 pixels
            // around the whole picture.
            Pen p = new Pen(Color.Black);
            //外矩形
            grap.DrawRectangle(p, XOYR.X - 2, XOYR.Y - 2, XOYR.Width + 4, XOYR.Height + 4);
            //内矩形
            grap.DrawRectangle(p, XOYR.X, XOYR.Y, XOYR.Width , XOYR.Height);
            grap.DrawRectangle(p, 2,2, profilePicture.Width -4, profilePicture.Height-4);
        }
        

        //获得剖面外框矩形和坐标的原点、起点和终点的坐标
        public RectangleF XOYR;
        public PointF O;
        /// <summary>
        /// Both are set only in drawCoordinateFont.
        /// </summary>
        protected float kx, ky;
        //Y坐标标注
        private String[] PY;//Y
        //获得当前的剖面数值
        private float YMax, YMin, XMax, XMin;
        private PointF firstPoint;
        private PointF secondPoint;
        /// <summary>
        /// 数据文件的初始化
        /// </summary>
        /// <param name="filepathname">参照数据文件名</param>
        public void init(string filepathname)
        {
            // The old section is disposed before it is replaced. The new one stays empty until
            // readFile fills it.
            if (section != null)
            {
                section.Dispose();
                section = null;
            }
            section = new LevelTimeSection();
            filePathName = filepathname;
        }

        /// <summary>
        /// 加载ini配置文件，并进行初始化配置
        /// </summary>
        private void propertyIni()
        {
            // iniOK becomes true only when the ini file exists and getIni succeeds. Until then,
            // the read, prepare and draw methods skip all data work and show only the frame and
            // captions.
            string strPath = Application.StartupPath + "\\modual\\contour";
            if (File.Exists(strPath + "\\leveltimesection.ini"))
            {
                if (!IniIO.getIni(strPath + "\\leveltimesection.ini", sProperty))
                {
                    MessageBox.Show("水平时间剖面的配置文件损坏！");
                    return;
                }

                sProperty.iniOK = true;
                // Colours load only after the settings do, because getColorList checks sProperty.
                getColorList();
            }
            else
            {
                MessageBox.Show("水平时间剖面的配置文件不存在，无法初始化系统");
                return;
            }
       
        }
        /// <summary>
        /// Unlike setSE, this leaves setSEflg unchanged, so the lon/lat labels depend on an earlier
        /// setSE call.
        /// </summary>
        public void setLocation(PointF startP, PointF endP)
        {
            Start = startP;
            End = endP;
        }
   

        //绘色标条
          
        public void drawColorBar()
        {
            //event.color的绘制值
            if (colorBar == null) return;
            // The legend bitmap takes the host control's current size, so it is redrawn whenever
            // the host resizes.
            colorBar.Width = colorLegend1.Width;
            colorBar.Height = colorLegend1.Height;
           
      
            // Without data the legend bitmap is dropped, so the legend shows empty.
            if (section == null || sProperty == null || !sProperty.iniOK ||
                 section.ListSelectValuePoints == null || section.ListSelectValuePoints.Count < 1)
            {
                colorBar.colorBarBitmap = null;
                colorLegend1.Refresh();
                return;
            }


            // With fewer than one level, the method returns and the previous legend stays.
            if (sProperty.等值线的线数 < 1) return;
            float minValue = section.numMin;
            float maxValue = section.numMax;

           int removeGradesHigh = 0;
           // High is 0 and low is n − 3, so the loop below runs i from 0 to n − 1, one swatch for
           // each contour level.
           int removeGradesLow = sProperty.等值线的线数 - 3;

           int sumlevel = sProperty.等值线的线数;
 
            // The palette must hold exactly removeGradesLow + 3 colours, which equals 等值线的线数; with any other
            // count the legend is cleared instead of being drawn with mismatched colours.
            if (colors == null || colors.AColor == null || colors.AColor.Count != (removeGradesLow - removeGradesHigh + 3) || colorBar == null)
            {
                colorBar.colorBarBitmap = null;
                colorLegend1.Refresh();
                return;
            }
            // Integer division sets each swatch's width after a 15-pixel margin on each side. A
            // 588-pixel legend with 13 levels gives 558 / 16 = 34 pixels.
            int rectWidth = (colorBar.Width - 30) / (sumlevel + 3);
            Bitmap map = new Bitmap(colorBar.Width, colorBar.Height);
            Graphics tGra = System.Drawing.Graphics.FromImage(map);
            tGra.SmoothingMode = SmoothingMode.HighQuality;
          
   
            Font f = new Font("Times new Roman", 9);
            Brush brushN = new System.Drawing.SolidBrush(Color.Wheat);
            tGra.FillRectangle(brushN, new Rectangle(0, 0, colorBar.Width - 1, colorBar.Height - 1));
            brushN.Dispose();
            // The swatches sit side by side from x = 15, each 13 pixels high starting at y = 2.
            for (int i = removeGradesHigh; i < removeGradesLow + 3; ++i)
            {

               brushN = new System.Drawing.SolidBrush((Color)colors.AColor[i - removeGradesHigh]);
               tGra.FillRectangle(brushN, new Rectangle(15 + (i - removeGradesHigh) * rectWidth, 2, rectWidth, 13));
               brushN.Dispose();
              
               // Only every fourth swatch gets a value label. The value is minValue +
               // (max-min)*i/sumlevel, so with min 0, max 26 and sumlevel 13, swatch 4 is labelled 8.
               if (i % 4 == 0)
               {
                   // A label starts 10 pixels left of its swatch and just below it, at y = 13.
                   tGra.DrawString(Math.Round(minValue + (maxValue - minValue) * i / sumlevel, 1).ToString(), f, Brushes.Black, new PointF(5 + (i - removeGradesHigh) * rectWidth, 13));
               }
            }
            tGra.Dispose();
            f.Dispose();
            // The new legend bitmap takes the place of the one the legend held before.
            if (colorBar.colorBarBitmap != null) colorBar.colorBarBitmap.Dispose();
            // The local is cleared because colorBar now owns the bitmap.
            colorBar.colorBarBitmap = map;
            map = null;
            // colorBar lives inside colorLegend1, so it is invalidated and raised above it before
            // the host repaints.
            colorBar.Invalidate();
            colorBar.BringToFront();
            colorLegend1.Refresh();
        }
        /// <summary>
        /// Loads the colour file from the program's startup folder into CWtColor, which getColor
        /// later draws palettes from. The load is skipped, with a message, when the file is missing
        /// or sProperty is null.
        /// </summary>
        public void getColorList()
        {
            string strPath = System.Windows.Forms.Application.StartupPath;
            if (System.IO.File.Exists(strPath + "\\" + "M3_Color.xml") && sProperty != null)
            {
                CWtColor.LoadFromXml(strPath + "\\" + "M3_Color.xml");

            }
            else
            {
                System.Windows.Forms.MessageBox.Show("颜色配置文件不存在");
            }
        }
        /// <summary>
        /// getColor rebuilds this palette on every drawProfile. isoLineLT and drawColorBar read it.
        /// </summary>
        private CColorList colors;
        /// <summary>
        /// Holds the legend bitmap and is drawn as a child of colorLegend1.
        /// </summary>
        private ColorLegend colorBar;
        private int sum;
        //色标模式
        public void getColor()
        {
            colors = null;
            colors = new CColorList();
            int m = 0;
            if (sProperty != null)
            {
                // Maps the scheme name to palette number 0–4. An unknown name keeps 0, the same
                // palette as 红_绿_蓝.
                switch (sProperty.配色方案)
                {
                    case "红_绿_蓝":
                        {
                            m = 0;
                        }
                        break;
                    case "Grids颜色":
                        {
                            m = 1;
                        }
                        break;
                    case "浅红_深红":
                        {
                            m = 2;
                        }
                        break;
                    case "浅蓝_深蓝":
                        {
                            m = 3;
                        }
                        break;
                    case "红_蓝":
                        {
                            m = 4;
                        }
                        break;
                    default:
                        break;
                }
                // When sProperty is null this line is not reached, and colors stays a fresh
                // CColorList.
                colors = CWtColor.GetColorListFromNo(m);
                // drawColorBar draws the legend only when the palette holds exactly this many
                // colours.
                colors.SumGrade = sProperty.等值线的线数;
            }
        }
        private int getHour(ComboBox comboBox)
        {

            // Returns -1 when nothing is selected.
            return comboBox.SelectedIndex;
        }
        public void setSE(PointF start, PointF end)
        {
            Start = start;
            End = end;
           // This flag is what allows drawCoordinateFont to draw the lon/lat labels.
           setSEflg = true;
        }
       
        public void setPath(string path)
        {
            // Sets only the path. The current section is kept and is not reread.
            filePathName = path;
        }

        private void colorLegend1_Resize(object sender, EventArgs e)
        {
            // Redraws the legend bitmap at the host's new size.
            drawColorBar();

        }

        //代理事件
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {

            // Time settings feed readAllFiles, so changing any of them throws the section away and
            // reads and maps it again from scratch.
            if (section != null && sProperty != null && sProperty.iniOK)
            {
                if (e.ChangedItem.Label == "向前时间" || e.ChangedItem.Label == "向后时间" || e.ChangedItem.Label == "时间间隔")
                {
                    if (section != null)
                    {
                        section.Dispose();
                        section = null;
                    }
                    section = new LevelTimeSection();
                    readFile();
                    prepareData();
                }
                if (e.ChangedItem.Label == "等值线的线数")
                {
                    // Fewer than 13 levels is raised to 13; an entry of 8 becomes 13. The colour
                    // file is then reloaded, and drawProfile below rebuilds the palette.
                    if (sProperty.等值线的线数 >= 13)
                    {
                    }
                    else
                    {
                        sProperty.等值线的线数 = 13;
                    }
                    //读颜色文件
                    getColorList();
                }
                
                drawProfile();
            }
           else
            {
                //结构型属性发生变化还是要做判断
                drawProfile();
            }
        }

        private void button2_Click_1(object sender, EventArgs e)
        {
            SaveFileDialog sFileDialog = new SaveFileDialog();
            sFileDialog.Filter = "WMF文件(*.WMF)|*.WMF|PNG文件(*.PNG)|*.Png|GIF文件(*.gif)|*.gif|BMP文件(*.BMP)|*.bmp|JPEG文件(*.JPEG;*.JPG)|*.JPEG;*.JPG";
            if (sFileDialog.ShowDialog() == DialogResult.OK)
            {
                Graphics g = null;
                Graphics Graf = profilePicture.CreateGraphics();
                // The DC is taken before the try block, so the finally block releases it on every
                // path, including the early return and a failure.
                IntPtr hDC = Graf.GetHdc();
                //创建图元文件
                Metafile metafile = null;

                try
                {
                    // The PNG, GIF, BMP and JPEG filters save the drawn picture in that format.
                    if (sFileDialog.FilterIndex > 1)
                    {
                        // Only the area the picture box shows is copied from the screen-sized
                        // bitmap.
                        using (Bitmap image = bmp.Clone(new Rectangle(0, 0, profilePicture.Width, profilePicture.Height), bmp.PixelFormat))
                            image.Save(sFileDialog.FileName, new ImageFormat[] { ImageFormat.Png, ImageFormat.Gif, ImageFormat.Bmp, ImageFormat.Jpeg }[sFileDialog.FilterIndex - 2]);
                        // The return still runs the finally block, which releases the DC and the
                        // Graphics.
                        return;
                    }
                    // The metafile takes its reference resolution from the picture box's device
                    // context. That DC is released once the metafile's Graphics and the metafile
                    // are disposed, whether or not drawing succeeded.
                    metafile = new Metafile(sFileDialog.FileName, hDC);
                    g = Graphics.FromImage(metafile);
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    // The picture is redrawn into the metafile, not copied from the bitmap, so the
                    // exported file holds vector shapes.
                    drawUpProfile(g);
                }
                catch
                {
                    if (!GlobalRes.noMessageBox)
                    MessageBox.Show("无法创建矢量图！");
                    // The message can be turned off through GlobalRes.noMessageBox.
                    // GlobalRes.saveWMF is cleared on every failure.
                    GlobalRes.saveWMF = false;
                    return;
                }
                finally
                {
                    if (g != null) g.Dispose();
                    if (metafile != null) metafile.Dispose();
                    Graf.ReleaseHdc(hDC);
                    Graf.Dispose();
                }
            }

        }

        private void setinibutton_Click(object sender, EventArgs e)
        {
            string strPath = Application.StartupPath + "\\modual\\contour";
            // Writes the current settings back only when the ini file exists and was loaded
            // successfully. Both failure paths show the same message.
            if (File.Exists(strPath + "\\leveltimesection.ini") && sProperty != null && sProperty.iniOK)
            {
                if (IniIO.setIni(strPath + "\\leveltimesection.ini", sProperty ))
                {
                    MessageBox.Show("成功写入配置文件！");
                    return;
                }
                else
                {
                    MessageBox.Show("写入配置文件出错!");
                    return;
                }
            }
            else
            {
                MessageBox.Show("写入配置文件出错!");
                return;
            }
        }
        /// <summary>
        /// The grid is bound only to settings that loaded. initRectangle runs before drawProfile so
        /// the plot rectangle fits the picture's size when the form first shows.
        /// </summary>
        private void LevelTimeProfile_Load(object sender, EventArgs e)
        {
            g.Clear(Color.White);
            if (sProperty != null && sProperty.iniOK)
            {
                propertyGrid1.SelectedObject = sProperty;
            }
            
            initRectangle();
           
            drawProfile();
        }

        /// <summary>
        /// Remaps the existing points to the new rectangle without rereading files. The palette
        /// from the last drawProfile is reused, and the legend redraws through its own Resize
        /// handler.
        /// </summary>
        private void profilePicture_Resize(object sender, EventArgs e)
        {
            g.Clear(Color.White);
            initRectangle();
            if (section != null && sProperty != null && sProperty.iniOK)
            {
                section.xyChange(XOYR);
                drawUpProfile(g);
            }
            else
            {
                drawCoordinateFont(g);
                drawFrame(g);
            }
            profilePicture.Refresh();
            colorLegend1.Refresh();
        }
        public string getFileName()
        {
            return filePathName;
        }
        /// <summary>
        /// base.Dispose runs first. g is then disposed before bmp, the bitmap it draws on.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
            if (disposing)
            {
                g.Dispose();
                bmp.Dispose();
            }

            // section is disposed after the base form, and whether or not disposing is true.
            if (section != null)
            {
                section.Dispose();
            }
        }

        private ColorLegend colorLegend1;
        private System.Windows.Forms.SplitContainer splitContainer8;
        private System.Windows.Forms.PictureBox profilePicture;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button setinibutton;

        /// <summary>
        /// Lays out the form: the picture sits above a 25-pixel legend on the left, and a 144-pixel
        /// column on the right holds the property grid above the save and write buttons. The fixed
        /// panels keep the legend and the right column at their sizes when the form resizes. This
        /// method also hooks up the resize, click, property change, Load and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer8 = new System.Windows.Forms.SplitContainer();
            this.profilePicture = new System.Windows.Forms.PictureBox();
            this.colorLegend1 = new ColorLegend();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.button2 = new System.Windows.Forms.Button();
            this.setinibutton = new System.Windows.Forms.Button();
            this.splitContainer8.Panel1.SuspendLayout();
            this.splitContainer8.Panel2.SuspendLayout();
            this.splitContainer8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profilePicture)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer8
            // 
            this.splitContainer8.BackColor = System.Drawing.Color.White;
            this.splitContainer8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer8.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer8.Location = new System.Drawing.Point(0, 0);
            this.splitContainer8.Name = "splitContainer8";
            this.splitContainer8.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer8.Panel1.Controls.Add(this.profilePicture);
            this.splitContainer8.Panel2.Controls.Add(this.colorLegend1);
            this.splitContainer8.Size = new System.Drawing.Size(588, 466);
            this.splitContainer8.SplitterDistance = 440;
            this.splitContainer8.SplitterWidth = 1;
            this.splitContainer8.TabIndex = 0;
            // 
            // profilePicture
            // 
            this.profilePicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilePicture.Location = new System.Drawing.Point(0, 0);
            this.profilePicture.Name = "profilePicture";
            this.profilePicture.Size = new System.Drawing.Size(588, 440);
            this.profilePicture.TabIndex = 42;
            this.profilePicture.TabStop = false;
            this.profilePicture.Resize += new System.EventHandler(this.profilePicture_Resize);
            // 
            // colorLegend1
            // 
            this.colorLegend1.BackColor = System.Drawing.Color.White;
            this.colorLegend1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colorLegend1.Location = new System.Drawing.Point(0, 0);
            this.colorLegend1.Name = "colorLegend1";
            this.colorLegend1.Size = new System.Drawing.Size(588, 25);
            this.colorLegend1.TabIndex = 0;
            this.colorLegend1.Resize += new System.EventHandler(this.colorLegend1_Resize);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer8);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(742, 466);
            this.splitContainer1.SplitterDistance = 588;
            this.splitContainer1.SplitterWidth = 10;
            this.splitContainer1.TabIndex = 2;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.propertyGrid1);
            this.splitContainer2.Panel2.Controls.Add(this.button2);
            this.splitContainer2.Panel2.Controls.Add(this.setinibutton);
            this.splitContainer2.Size = new System.Drawing.Size(144, 466);
            this.splitContainer2.SplitterDistance = 413;
            this.splitContainer2.TabIndex = 39;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(144, 413);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(8, 14);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(37, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "存图";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // setinibutton
            // 
            this.setinibutton.Location = new System.Drawing.Point(52, 14);
            this.setinibutton.Name = "setinibutton";
            this.setinibutton.Size = new System.Drawing.Size(87, 23);
            this.setinibutton.TabIndex = 6;
            this.setinibutton.Text = "写入配置文件";
            this.setinibutton.UseVisualStyleBackColor = true;
            this.setinibutton.Click += new System.EventHandler(this.setinibutton_Click);
            // 
            // LevelTimeProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 466);
            this.Controls.Add(this.splitContainer1);
            this.Name = "LevelTimeProfile";
            this.Text = "数值分析文件水平时间剖面图";
            this.Load += new System.EventHandler(this.LevelTimeProfile_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Panel_FormClosing);
            this.splitContainer8.Panel1.ResumeLayout(false);
            this.splitContainer8.Panel2.ResumeLayout(false);
            this.splitContainer8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.profilePicture)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
