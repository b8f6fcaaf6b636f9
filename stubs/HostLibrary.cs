// Stand-in for the host workstation's library (namespace nmc.micaps3), which cannot be had here.
// It holds only the members this plug-in calls: the window interface the host drives, its log,
// the colour legend control and the colour schemes read from M3_Color.xml.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace nmc.micaps3
{
    public delegate void UIPanel(bool panelDisposed, int fromPanel);

    /// <summary>
    /// The calls the host makes on a section window, in this order.
    /// </summary>
    public interface FORM_Interface
    {
        void init(string filepathname);
        void setSE(PointF start, PointF end);
        void readFile();
        void prepareData();
        void drawProfile();
        event UIPanel disposePanel;
    }

    public static class GlobalRes
    {
        public static TextWriter micapsLog;
        public static bool noMessageBox;
        public static bool saveWMF;
    }

    public static class ListData
    {
        public static string[] arrayWeatherKind;
    }

    /// <summary>
    /// Paints the legend bitmap that the window draws for it.
    /// </summary>
    public class ColorLegend : UserControl
    {
        public Bitmap colorBarBitmap;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (colorBarBitmap != null)
                e.Graphics.DrawImage(colorBarBitmap, 0, 0);
        }
    }

    /// <summary>
    /// One colour scheme. Setting SumGrade rebuilds AColor to that many colours, spread evenly
    /// over the scheme's key colours.
    /// </summary>
    public class CColorList
    {
        public ArrayList AColor = new ArrayList();
        private ArrayList keyColors = new ArrayList();
        private int sumGrade;

        public CColorList() { }

        public CColorList(ArrayList keys)
        {
            keyColors = keys;
            AColor = new ArrayList(keys);
            sumGrade = keys.Count;
        }

        public int SumGrade
        {
            get { return sumGrade; }
            set
            {
                sumGrade = value;
                AColor = new ArrayList();
                for (int i = 0; i < value && keyColors.Count > 0; i++)
                {
                    // Position of colour i on the key colours, from the first to the last.
                    float pos = value > 1 ? (float)i * (keyColors.Count - 1) / (value - 1) : 0;
                    int k = Math.Min((int)pos, keyColors.Count - 1);
                    Color a = (Color)keyColors[k];
                    Color b = (Color)keyColors[Math.Min(k + 1, keyColors.Count - 1)];
                    float t = pos - k;
                    AColor.Add(Color.FromArgb((int)(a.R + (b.R - a.R) * t), (int)(a.G + (b.G - a.G) * t), (int)(a.B + (b.B - a.B) * t)));
                }
            }
        }
    }

    /// <summary>
    /// The colour schemes of M3_Color.xml: each &lt;Scheme&gt; holds its key colours as
    /// &lt;Color&gt;#RRGGBB&lt;/Color&gt;, numbered in file order.
    /// </summary>
    public static class CWtColor
    {
        private static ArrayList schemes = new ArrayList();

        public static void LoadFromXml(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            schemes = new ArrayList();
            foreach (XmlNode scheme in doc.SelectNodes("//Scheme"))
            {
                ArrayList keys = new ArrayList();
                foreach (XmlNode color in scheme.SelectNodes("Color"))
                {
                    keys.Add(ColorTranslator.FromHtml(color.InnerText.Trim()));
                }
                schemes.Add(keys);
            }
        }

        public static CColorList GetColorListFromNo(int no)
        {
            if (no < 0 || no >= schemes.Count)
                return new CColorList();
            return new CColorList((ArrayList)schemes[no]);
        }
    }
}
