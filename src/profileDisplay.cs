/*
 * Draws a vertical cross-section of gridded data onto an off-screen bitmap shown in a picture box,
 * with a logarithmic pressure axis and a colour legend underneath. The constructor loads the
 * section settings into sProperty and the colour definitions. A caller then passes the data file
 * to init, the endpoints to setSE, and calls readFile and prepareData to fill space with sample
 * points mapped into the plot rectangle XOYR. drawProfile rebuilds the palette, draws the axes,
 * labels, contours and points into the shared bitmap, and then draws the legend. Property grid
 * edits and resizes re-run parts of this chain, and button1 exports the picture as a raster image
 * or as a metafile.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using nmc.micaps3;


namespace NumSection
{
	/// <summary>
	/// Description of profileDisplay
	/// </summary>
	public partial class profileDisplay:Form, nmc.micaps3.FORM_Interface
	{
		/// <summary>
		/// Settings shown in the property grid. iniOK becomes true only after the ini file loads,
		/// and reading, mapping and contour drawing are all skipped while it is false.
		/// </summary>
		public SpaceProperty sProperty=null;
		/// <summary>
		/// Section endpoints passed to space.getListPoints by prepareData; setSE replaces them.
		/// </summary>
		public PointF start=new PointF(),end=new PointF();
		/// <summary>
		/// The bitmap is sized once to the primary screen's working area, so resizing the picture
		/// box only redraws into it and never reallocates it. g draws into this bitmap for the
		/// form's lifetime, and Dispose releases both.
		/// </summary>
		private Bitmap bmp;
		private Graphics g;
		/// <summary>
		/// Holds the sample points; init and endpoint edits dispose the old instance before
		/// creating a new one.
		/// </summary>
		private SpaceSection space;
		/// <summary>
		/// readFile and the title code cut this path at its last two backslashes, so it needs at
		/// least two of them.
		/// </summary>
		private string filePathName="";
		private bool setSEflg=false;
		private string[] arrayHeight;
		/// <summary>
		/// Pressure levels in hPa for the vertical axis, from the bottom edge (1060) to the top
		/// edge (75).
		/// </summary>
		private int[] PY;
		 private int sum = 0;
		 private CColorList colors=null;
		 private ColorLegend colorBar = null;
        /// <summary>
        /// Draws the contours; its property is refreshed from sProperty before each use.
        /// </summary>
        private IsoLine isoline = new IsoLine();


		/// <summary>
		/// Plot area in picture-box pixels, recomputed by initRectangle for the current picture
		/// size.
		/// </summary>
		public RectangleF XOYR=new RectangleF();
		public PointF O=new PointF();//坐标系统原点在窗口中的坐标 
		
		/// <summary>
		/// Pixel-per-unit scale factors, recomputed at the start of every drawCoordinateFont call.
		/// </summary>
		protected float kx;
		protected float ky;
		private float YMax = 0;
		/// <summary>
		/// YMin holds the larger pressure (1060) because it is the bottom of the axis, and YMax
		/// holds 75 at the top.
		/// </summary>
		private float YMin = 0;
		private float XMax = 0;
		private float XMin = 0;
		
		public profileDisplay()
		{
			PY = new int[11] { 1060, 1000, 850, 700, 500, 400, 300, 200, 150, 100, 75 };
			bmp = new Bitmap(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
			g = Graphics.FromImage(bmp);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
			InitializeComponent();
			// Drawing into g and then refreshing profilePicture is how every change reaches the
			// screen.
			profilePicture.Image = bmp;
			sProperty = new SpaceProperty();
			colorBar = new ColorLegend();
			// colorBar is parented to the colorLegend1 control, and drawColorBar sizes it to match that
			// control.
			colorBar.Parent = colorLegend1; 
			
			// Reads the ini file into sProperty. On a missing or unreadable file it shows a
			// message and leaves iniOK false.
			propertyIni();
		
		}
		
		/// <summary>
		/// 读取文件
		/// </summary>
		public void readFile()
		{
		    if (sProperty != null && sProperty.iniOK) 
		    {
		        // Example: for "A\B\C\x.dat" the directory passed on is "A\B" and the file name is
		        // "x.dat". The coordinates come from sProperty, so edits in the grid take effect
		        // here.
		        if (space != null)
		        {
		             String elementDir = filePathName.Substring(0,filePathName.LastIndexOf('\\'));
		            elementDir = elementDir.Substring(0, elementDir.LastIndexOf('\\'));
		            String fileName = filePathName.Substring(filePathName.LastIndexOf('\\') + 1,filePathName.Length - filePathName.LastIndexOf('\\') - 1);
		            space.readFile(elementDir,fileName, sProperty.起始点经度, sProperty.起始点纬度, sProperty.终止点经度, sProperty.终止点纬度);
		        }
		    }
		}
		
		/// <summary>
		/// 为剖面图拼接数据
		/// </summary>
		public void prepareData()
		{
			// XOYR and the axis range must match the current picture size before xyChange maps
			// points into it.
			initRectangle();
			if(GlobalRes.micapsLog!=null)
			{
				GlobalRes.micapsLog.WriteLine("LOG_88_准备数据_"+System.DateTime.Now.ToLongTimeString()); 
			}
			if(space!=null&&sProperty!=null&&sProperty.iniOK) 
			{
			  // getListPoints collects the points between the endpoints, and xyChange then
			  // converts them to pixel positions in XOYR with the log-pressure range, so the order
			  // of these two calls matters.
			  space.getListPoints(start,end);
			   space.xyChange(XOYR,YMin,YMax);	
			} 
			
		}
		
		
		/// <summary>
		/// 调用其他函数
		/// </summary>
		public void drawProfile()
		{
            // getColor runs first because the contour drawing uses colors.AColor, and drawColorBar
            // checks its count.
            getColor();
		    drawUpProfile(g);
            drawColorBar();
		}
		
		/// <summary>
		/// 绘制剖面图
		/// </summary>
		public void drawUpProfile(Graphics grap)
		{
			if(grap==null)return;
			if (GlobalRes.micapsLog != null)
			{
				GlobalRes.micapsLog.WriteLine("LOG_88_绘制空间剖面_" + System.DateTime.Now.ToLongTimeString());
			}
			// Everything is redrawn from a blank canvas: axes and title, frame, position labels,
			// then contours and points.
			grap.Clear(Color.White);
		    drawCoordinateFont(grap);
		    drawFrame(grap);
		
		    Brush brush=new SolidBrush(Color.Black);
            Pen pen = new Pen(Color.Black, 2.0f);

		    if (space != null && sProperty != null && sProperty.iniOK) {
		        // With no points, only the empty axes and frame are shown.
		        if (space.ListSelectValuePoints == null || space.ListSelectValuePoints.Count < 1) {
		            profilePicture.Refresh();
		            return;
		        }
		        // Both indexes start at the first point, which always gets a tick and a label.
		        int lastTick = 0;
                int lastLabel = 0;
		        for (int i = 0; i < space.ListSelectValuePoints.Count; i++) 
                {
		           float longitude= ((JWPoint)space.ListSelectValuePoints[i]).Lon;
                    float latitude = ((JWPoint)space.ListSelectValuePoints[i]).Lat;
		           // The label gives longitude and latitude rounded to one decimal on two lines.
		           string s = "经" + System.Math.Round(longitude, 1).ToString() +"\n纬"+ System.Math.Round(latitude, 1).ToString();
                   if (i == 0) 
                   {
                       // Ticks run from 2 to 10 px below the bottom edge of the plot frame.
                       grap.DrawLine(pen, ((JWPoint)space.ListSelectValuePoints[i]).X,
                                         XOYR.Y + XOYR.Height + 2,
                                         ((JWPoint)space.ListSelectValuePoints[i]).X,
                                         XOYR.Y + XOYR.Height + 10);
                   }
                   else 
                   {
                       // A tick is drawn only when the point is more than 40 px from the last
                       // point that got one. lastTick tracks that point, so crowded sample points along
                       // the section do not overlap.
                       if (SectionGeometry.PointLength(((JWPoint)space.ListSelectValuePoints[i]).X,
                                                      ((JWPoint)space.ListSelectValuePoints[i]).Y,
                                                      ((JWPoint)space.ListSelectValuePoints[lastTick]).X,
                                                      ((JWPoint)space.ListSelectValuePoints[lastTick]).Y) > 40) 
                       {
                           grap.DrawLine(pen, ((JWPoint)space.ListSelectValuePoints[i]).X,
                                             XOYR.Y + XOYR.Height + 2,
                                             ((JWPoint)space.ListSelectValuePoints[i]).X,
                                             XOYR.Y + XOYR.Height + 10);
                           lastTick = i;
                       }
                   }
		           // The translation puts the origin at the point's x, 5 px below the frame, so
		           // the label is placed at a fixed offset (-25, 5) from there.
		           Matrix mat = new Matrix();
		           mat.Translate(((JWPoint)space.ListSelectValuePoints[i]).X, XOYR.Y + XOYR.Height + 5);
		           grap.Transform = mat;
                   if (i == 0) 
                   {
                       grap.DrawString(s, sProperty.字体字号, brush, -25, 5);
                   }
                   else 
                   {
                       // This repeats the 40 px spacing test for the text labels, using lastLabel as the
                       // last labelled point. It matches the tick test, so every label sits under
                       // a tick.
                       if (SectionGeometry.PointLength(((JWPoint)space.ListSelectValuePoints[i]).X,
                                                      ((JWPoint)space.ListSelectValuePoints[i]).Y,
                                                      ((JWPoint)space.ListSelectValuePoints[lastLabel]).X,
                                                      ((JWPoint)space.ListSelectValuePoints[lastLabel]).Y) > 40) 
                       {
                           grap.DrawString(s, sProperty.字体字号, brush, -25, 5);
                           lastLabel = i;
                       }
                   }
		           // Translating back by the same amounts returns the matrix to identity.
		           // Reassigning it keeps the contours drawn after the loop from being shifted.
		           mat.Translate(-((JWPoint)space.ListSelectValuePoints[i]).X, -(XOYR.Y + XOYR.Height + 5));
		           grap.Transform = mat;
		           mat.Dispose();
		        }
		
                isoline.property = sProperty;
		        // colors comes from the last getColor call, so a draw through drawProfile must
		        // have happened before this runs from a resize.
		        isoline.isoLine(grap, space.ListSelectValuePoints , space.xju, space.yju , space.numMin, space.numMax,colors.AColor );
		        if (sProperty.点显示) 
                {
                    Pen p = new Pen(sProperty.点画笔颜色, 2.0f);
		            // Each sample point gets a circle of radius 2 in the configured pen colour.
		            Circle.DrawCircle(grap, p, space.ListSelectValuePoints, 2);
		        }
		    }
            profilePicture.Refresh();
            colorLegend1.Refresh();
		}

        public RectangleF initRectangle()
        {
			// Margins are 80 px left, 50 px top, 40 px right and 90 px bottom. Example: a 557×440
			// picture gives the plot rectangle (80, 50, 437, 300).
			XOYR=new RectangleF(80,50,profilePicture.Width-120,profilePicture.Height-140);
	        YMax=75;
	        YMin=1060;
	        // The x range equals the plot width in pixels, so kx comes out as 1.
	        XMax=XOYR.Width;
	        XMin=0;
	        return XOYR;

        }

		
		/*
		 * 坐标轴
		 */
		public  void drawCoordinateFont( Graphics grap)
		{
			if(XMax-XMin!=0)
			{
				// With a zero x range this is skipped, and kx keeps its previous value.
				kx=XOYR.Width/(XMax-XMin);
			}  
			// The vertical scale is in pixels per unit of natural log pressure. Example: a height
			// of 300 divided by ln 1060 − ln 75 ≈ 2.648 gives about 113 px per unit.
			ky=XOYR.Height/((float)Math.Log(YMin)-(float)Math.Log(YMax));
			
			// The lower-left corner of the plot is the origin for converting pressure levels to
			// pixels.
			PointF P=new PointF(XOYR.X,XOYR.Y+XOYR.Height);
			
			Pen pen= new Pen(Color.Black,1);
			Font font = new Font("宋体",9,FontStyle.Regular);
			 for (int i = 0; i < PY.Length; i++)
			 {
			 	
			 	// Each level is converted at x = 0 and at x = the plot width, which gives its
			 	// height on the left and right frame edges.
			 	PointF pointLeft=new PointF(0,PY[i]);
			 	PointF pointRight=new PointF(XOYR.Width,PY[i]);
			 	
			 	PointF leftTick=PointChange.LnPXYChange( pointLeft,P,XMin,YMin,kx,ky);
			 	PointF rightTick=PointChange.LnPXYChange( pointRight,P,XMin,YMin,kx,ky);
			 	
			 	String StrPressure=Convert.ToString(PY[i]);
			 	
			 	// The first and last entries are the frame edges (1060 and 75), so they get no
			 	// tick or label.
			 	if (!(i==0||i==PY.Length-1)) {
			 	// Labels sit 30 px left of the left edge and 5 px right of the right edge, and the
			 	// ticks are 8 px wide centred on each edge.
			 	grap.DrawString(StrPressure ,font,Brushes.Black,leftTick.X-30,leftTick.Y-5);
			 	grap.DrawString(StrPressure ,font,Brushes.Black,rightTick.X+5,rightTick.Y-5);
			 	grap.DrawLine(pen,leftTick.X-4,leftTick.Y,leftTick.X+4,leftTick.Y);
			 	grap.DrawLine(pen,rightTick.X-4,rightTick.Y,rightTick.X+4,rightTick.Y);
			 }
			 }
			font.Dispose();

			Pen penTitle = new Pen(Color.Black);
			RectangleF rectTitle = new RectangleF(0, 0, profilePicture.Width, 30);
			if (sProperty != null && sProperty.标题显示)
			{
				string strYear = "";
				string strMonth = "";
				string strDay = "";
				string strHour = "";
				if (space != null && sProperty != null && sProperty.iniOK)
				{
					if (space.ListSelectValuePoints != null && space.ListSelectValuePoints.Count >= 1)
					{
						JWPoint firstPoint = (JWPoint)space.ListSelectValuePoints[0];
						// The year shows its last two digits, taken from the first point's time.
						strYear = " " + firstPoint.time.Year.ToString().Substring(2, 2) + "年";
						strMonth = firstPoint.time.Month.ToString() + "月";
						strDay = firstPoint.time.Day.ToString() + "日";
						strHour = firstPoint.time.Hour.ToString() + "时";
					}
				}
				string strTime = "时间" + strYear + strMonth + strDay + strHour;
				string elementDir = filePathName.Substring(0, filePathName.LastIndexOf('\\'));
				elementDir = elementDir.Substring(0, elementDir.LastIndexOf('\\'));
				// The element name is the grandparent folder of the file: for "A\B\C\x.dat" it is
				// "B". When it is empty, the caption shows only the time.
				string elementName = elementDir.Substring(elementDir.LastIndexOf('\\') + 1, elementDir.Length - elementDir.LastIndexOf('\\') - 1);
				if (elementName != "")
				{
					Title.DrawCaption(grap, rectTitle, "要素 " + elementName + " " + strTime, penTitle, 1);
				}
				else
				{
					Title.DrawCaption(grap, rectTitle, strTime, penTitle, 1);
				}
				// The "坐标" caption goes in a 30 px strip that starts 50 px above the bottom of the
				// picture.
				rectTitle = new RectangleF(0, profilePicture.Height - 50, profilePicture.Width, 30);
				Title.DrawCaption(grap, rectTitle, "坐标", penTitle, 1);

				RectangleF rectAxis = new RectangleF(10, 0, 20, profilePicture.Height);
				// The font size is 40% of the smaller side of the bottom strip, but at least 8.
				// With a strip height of 30 that is 12.
				float fontSize = rectTitle.Width * 0.4f;
				if (fontSize > rectTitle.Height * 0.4f) fontSize = rectTitle.Height * 0.4f;
				if (fontSize < 8) fontSize = 8;
				// The axis title is rotated 270° about the centre of a 20 px strip at the left
				// edge.
				CS_DrawString.DrawStringR(grap, "压强（hpa）", new Font("黑体", fontSize), new SolidBrush(penTitle.Color),
				                          new PointF(rectAxis.X + rectAxis.Width * 0.5f, rectAxis.Y + rectAxis.Height * 0.5f), 270f);
			}
		}

		public void drawFrame(Graphics grap)
		{
		    //draw frame

            Pen penBlack = new Pen(Color.Black);
			// The plot gets a double border 2 px apart, and a third rectangle frames the whole
			// picture 2 px in from its edges.
			grap.DrawRectangle(penBlack ,XOYR.X-2,XOYR.Y-2,XOYR.Width+4,XOYR.Height+4);  
	  		grap.DrawRectangle(penBlack ,XOYR.X,XOYR.Y,XOYR.Width,XOYR.Height);   
		 	grap.DrawRectangle(penBlack ,2,2,profilePicture.Width-4,profilePicture.Height-4);  
		}
		
		
		
		void profileDisplay_Load(object sender, EventArgs e)
		{
			g.Clear(Color.White);
			if (sProperty != null && sProperty.iniOK) 
			{
           		  // The grid shows the settings only if they loaded, so an unconfigured form
           		  // cannot be edited.
           		  propertyGrid1.SelectedObject = sProperty;
			}

			// Load does not read data. It draws whatever points space already holds, or empty
			// axes.
			initRectangle();
			drawProfile();    
		}


		
		/// <summary>
		/// 写入配置文件
		/// </summary>
		void setinibutton_Click_1(object sender, EventArgs e)
		{
			string dir = Application.StartupPath+"\\modual\\contour";
			// Only an existing ini file is overwritten, and only when the settings themselves
			// loaded from it.
			if (File.Exists(dir+"\\spacesection.ini")&&sProperty!=null&&sProperty.iniOK)
			{
				if(IniIO.setIni(dir+"\\spacesection.ini",sProperty))
				{
					MessageBox.Show("成功写入配置文件！");
				}
				else
				{
					MessageBox.Show ("写入配置文件出错!");
				}
			}
			else
			{
				MessageBox.Show ("写入配置文件出错!");
			}
		}
		

		/// <summary>
		/// 刷新属性
		/// </summary>
		void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if(GlobalRes.micapsLog!=null)
			{
				GlobalRes.micapsLog.WriteLine("LOG_88_刷新属性"+e.ChangedItem.Label); 
				if(sProperty.iniOK)GlobalRes.micapsLog.WriteLine("LOG_88_iniOK"); 
				if(space==null)GlobalRes.micapsLog.WriteLine("LOG_88_space is null"); 
			}
			if(sProperty!=null&&sProperty.iniOK)
			{
				if(e.ChangedItem.Label == "资料路径")
				{
				   	if(GlobalRes.micapsLog!=null)
					{
						GlobalRes.micapsLog.WriteLine("LOG_88_剖面图更改路径"); 
					}
				}
			}
			
			
			if((space!=null)&&(sProperty!=null&&sProperty.iniOK))
			{
			    if(e.ChangedItem.Label == "资料路径") 
			    {
				   	if(GlobalRes.micapsLog!=null)
				{
				GlobalRes.micapsLog.WriteLine("LOG_88_剖面图更改路径"); 
				}
			}
			    
			    // An endpoint change discards the old point set, re-reads the file kept from init
			    // with the new coordinates, and maps the points again before the redraw below.
			    if(e.ChangedItem.Label == "起始点经度"|| e.ChangedItem.Label == "起始点纬度"
			       || e.ChangedItem.Label == "终止点经度"||e.ChangedItem.Label == "终止点纬度" ) 
			    {
			    	if(space!=null)
			    	{
			    	  space.Dispose ();
			    	  space=null;
			    	}
			    	space=new SpaceSection();
			    	readFile();
				    prepareData();
			    	
				}
				if(e.ChangedItem.Label == "等值线的线数")
				{
				   // Values below 13 are raised to 13 before the colour definitions are reloaded.
				   if (sProperty.等值线的线数 < 13) 
				   {
				   		sProperty.等值线的线数 = 13;
				   }
				   	getColorList();
				}
				// Both branches end with a full redraw, so every property change shows at once.
				drawProfile();
			}
			else
			{
				drawProfile();
			}
		}
		
		/// <summary>
		/// 接收纵轴类型、文件名等属性
		/// </summary>
		/// <param name="filepathname"></param>
		public void init(string filepathname)
		{
			// Only stores the path and creates an empty point set. Data is read later by readFile.
			if(space!=null)
			{
				space.Dispose ();
					space=null;
			}
			space=new SpaceSection();
			filePathName=filepathname;
		}
		
		public string getFileName()
		{
		return filePathName;
		}
		
		/// <summary>
		/// 属性初始化
		/// </summary>
		private void propertyIni()
		{	
		    string dir = Application.StartupPath+"\\modual\\contour";
			
			if(File.Exists(dir+"\\spacesection.ini"))
			{
				if (!IniIO.getIni(dir+"\\spacesection.ini", sProperty)) 
				{
				    MessageBox.Show("空间剖面的配置文件损坏！"); 
				} 
				else 
				{
					sProperty.iniOK = true;
				}
			}
			else
			{
			    MessageBox.Show("空间剖面的配置文件不存在，无法初始化系统"); 
			}
			 getColorList(); 
		}
		
		/// <summary>
		/// 设置起始点经纬度
		/// </summary>
		/// <param name="start"></param>
		/// <param name="end"></param>
		public void setSE(PointF start, PointF end)
		{
			// Stores the endpoints that the next prepareData passes to getListPoints.
			this.start=start;
			this.end=end;
			this.setSEflg=true;
		}
		
		
		/// <summary>
		/// 垂直高度类型高度赋实际高度
		/// </summary>
		private void setListHeight()
		{
		ListData.arrayWeatherKind=arrayHeight;
		}
		
		
	 	/// <summary>
		/// 显示颜色值
		/// </summary>
		public void drawColorBar()
		{
		
		    if (colorBar ==null) return;
		    // The inner legend control is resized to match its host each time the bar is drawn.
		    colorBar.Width = colorLegend1.Width;
		    colorBar.Height =colorLegend1.Height;
		    // With no data, the legend bitmap is cleared so the bar shows nothing.
		    if (space == null || sProperty == null || sProperty.iniOK == false || space.ListSelectValuePoints == null || space.ListSelectValuePoints.Count < 1) {
		        colorBar.colorBarBitmap = null;
		        colorLegend1.Refresh();
		        return;
		    }
		    // A non-positive count returns early and leaves the previous legend bitmap in place.
		    if(sProperty.等值线的线数 <= 0) return;
		    float numMin = space.numMin;
		    float numMax = space.numMax;
		    int removeGradesHigh = 0;
		    int removeGradesLow = sProperty.等值线的线数 - 3;
		    int sumlevel = sProperty.等值线的线数;
		    // colors is rebuilt by getColor on each drawProfile call, so the colour count follows the
		    // current 配色方案 and 等值线的线数.
		    if (colors == null || colors.AColor == null || colors.AColor.Count != removeGradesLow - removeGradesHigh + 3 || colorBar == null) 
            {
		        colorBar.colorBarBitmap = null;
		        colorLegend1.Refresh();
		        return;
		    }
		    // Room is kept for three swatches more than the count. Example: a width of 557 and 13
		    // lines give (557 − 30) / 16 = 32 px per swatch with integer division.
		    int width = (colorBar.Width - 30)/(sumlevel+3);
		    // These locals shadow the form's bmp and g, so the profile bitmap is untouched.
		    Bitmap bmp = new Bitmap(colorBar.Width, colorBar.Height);
		    Graphics g = Graphics.FromImage(bmp);
		    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
		    Font font = new Font("Times new Roman", 9);
		
		    Brush B = new SolidBrush(Color.Wheat);
		    g.FillRectangle( B, new Rectangle( 0, 0, colorBar.Width-1, colorBar.Height-1 )); 
		    B.Dispose();
                    				
		    // removeGradesHigh is 0, so this loop draws one swatch per colour, starting 15 px from
		    // the left.
		    for(int i = removeGradesHigh;i < removeGradesLow+3;i++)
		    {	
                B = new SolidBrush((Color)colors.AColor[i - removeGradesHigh]);
		        g.FillRectangle( B, new Rectangle( 15+(i - removeGradesHigh)*width, 2, width, 13 ) ); 
		        B.Dispose();
		
                // Every fourth swatch gets a value label numMin + (numMax − numMin)·i / count.
                // Example: a range of 0 to 26 with 13 lines gives the label 8 at i = 4.
                if (i % 4 == 0) 
                {
		            g.DrawString(System.Math.Round((numMin + (numMax - numMin) * i / sumlevel), 1).ToString(),
                        font,
                        Brushes.Black,
                        new PointF(5 + (i - removeGradesHigh) * width, 13));
		        }
		    }
		    g.Dispose();
		    font.Dispose();
		    // The legend keeps the bitmap, in place of the one it held before. The local reference is
		    // cleared so this method does not reuse it.
		    if (colorBar.colorBarBitmap != null) colorBar.colorBarBitmap.Dispose();
		    colorBar.colorBarBitmap = bmp;
		    bmp =null;
		    colorBar.Invalidate();
		    // Raises the bar above the other children of colorLegend1 so its bitmap is visible.
		    colorBar.BringToFront();
		    colorLegend1.Refresh();
		}



		 public void getColorList()
		{
			string dir = System.Windows.Forms.Application.StartupPath;
				// Loads the colour schemes from M3_Color.xml beside the executable into CWtColor,
				// where getColor later reads them.
				if (File.Exists(dir+"\\M3_Color.xml") && sProperty !=null) 
				{
		        	CWtColor.LoadFromXml(dir+"\\M3_Color.xml");
				}
				else 
				{
					MessageBox.Show ("颜色配置文件不存在");
				}
		}
		


		/// <summary>
		/// 取得颜色值数组
		/// </summary>
		public void getColor()
		{
			// A fresh list is built on every call, so palette or count changes apply on the next
			// draw.
			colors = null;
			colors= new CColorList();
			int ch=0;
			if(sProperty!=null)
				{
					// Each scheme name maps to a palette number from 0 to 4. An unrecognised name
					// keeps palette 0.
					switch (sProperty.配色方案) 
					{
				    		case "红_绿_蓝": ch=0; break;
				    		case "Grids颜色": ch=1; break;
				    		case "浅红_深红": ch=2; break;
				    		case "浅蓝_深蓝": ch=3; break;
				    		case "红_蓝": ch=4; break;
					}
				colors=CWtColor.GetColorListFromNo(ch);
				// SumGrade follows the current contour line count.
				colors.SumGrade=sProperty.等值线的线数;
				}
		}
		
		void colorLegend1_Resize(object sender, EventArgs e)
		{
		drawColorBar();
		}

		void profilePicture_Resize_1(object sender, EventArgs e)
		{		
			// A resize re-maps the existing points to the new XOYR without re-reading the file.
			g.Clear(Color.White);
			initRectangle();
			if (space != null && sProperty != null && sProperty.iniOK) 
			{
				space.xyChange(XOYR, YMin, YMax);	
				drawUpProfile(g);
			}
			else
			{
				// Without data or settings, only the axes and frame are redrawn.
				drawCoordinateFont(g);
				drawFrame(g);
				profilePicture.Refresh();
				colorLegend1.Refresh();
			}
		}


		void button1_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFile = new SaveFileDialog();
			// FilterIndex is 1-based: 1 is WMF, and 2 to 5 index the raster format array below at
			// FilterIndex − 2.
			saveFile.Filter = "WMF文件(*.WMF)|*.WMF|PNG文件(*.PNG)|*.Png|GIF文件(*.gif)|*.gif|BMP文件(*.BMP)|*.bmp|JPEG文件(*.JPEG;*.JPG)|*.JPEG;*.JPG";
			if(saveFile.ShowDialog() == DialogResult.OK)
			{	
				Graphics grap = null;
				Graphics gr=null;
				IntPtr hdc;
                Metafile metaFile = null;
                // The metafile takes its reference device context from the picture box. The HDC
                // is released after the metafile's Graphics and the metafile are disposed.
                gr = profilePicture.CreateGraphics();
                hdc = gr.GetHdc();
				
                try
                {
                    // The PNG, GIF, BMP and JPEG filters save the drawn picture in that format.
                    if (saveFile.FilterIndex > 1)
                    {
                        // The clone crops the screen-sized bitmap to the visible picture size. The
                        // return still runs the finally block, which releases the HDC.
                        using (Bitmap image = bmp.Clone(new Rectangle(0, 0, profilePicture.Width, profilePicture.Height), bmp.PixelFormat))
                            image.Save(saveFile.FileName, new ImageFormat[] { ImageFormat.Png, ImageFormat.Gif, ImageFormat.Bmp, ImageFormat.Jpeg }[saveFile.FilterIndex - 2]);
                        return;
                    }
                    // Constructing the metafile from the chosen file name writes the drawing there
                    // in vector form.
                    metaFile = new Metafile(saveFile.FileName, hdc);
                    grap = Graphics.FromImage(metaFile);
                    grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                  		drawUpProfile(grap);
                }
                catch
                {
                    if (!GlobalRes.noMessageBox) MessageBox.Show("无法创建矢量图！");
                    // A failed export shows a message unless messages are suppressed globally, and
                    // it clears GlobalRes.saveWMF.
                    GlobalRes.saveWMF = false;
                }
                finally
                {
                    if (grap != null) grap.Dispose();
                    if (metaFile != null) metaFile.Dispose();
                    gr.ReleaseHdc(hdc);
                    gr.Dispose();
                }
            }
		
		}
	}
}
