using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using nmc.micaps3;
using NumSection;

/// <summary>
/// The host's part: opens one section window on a grid file, as the workstation does.
/// Example.exe space|leveltime &lt;grid file, Windows form&gt; &lt;start lon&gt; &lt;start lat&gt; &lt;end lon&gt; &lt;end lat&gt;
/// </summary>
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        GlobalRes.micapsLog = Console.Out;
        Form form = args[0] == "leveltime" ? (Form)new LevelTimeProfile() : new profileDisplay();
        FORM_Interface section = (FORM_Interface)form;
        section.disposePanel += (panelDisposed, fromPanel) => Console.WriteLine("disposePanel(" + panelDisposed + ", " + fromPanel + ")");
        section.init(args[1]);
        section.setSE(new PointF(Number(args[2]), Number(args[3])), new PointF(Number(args[4]), Number(args[5])));
        section.readFile();
        section.prepareData();
        section.drawProfile();
        Application.Run(form);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
