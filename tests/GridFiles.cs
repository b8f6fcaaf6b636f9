using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes small grid files in the reader's text format under a temporary root, and gives their
/// paths in the Windows form the library parses.
/// </summary>
public static class GridFiles
{
    public static string NewRoot()
    {
        string root = Path.Combine(Path.GetTempPath(), "numsection-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(root);
        return root;
    }

    /// <summary>
    /// A grid of nLon columns from lon0 and nLat rows from lat0 southwards, step 1 degree; value
    /// gives each (lon, lat) its number. Returns root\element\level\name.
    /// </summary>
    public static string Write(string root, string element, string level, string name, float lon0, float lat0, int nLon, int nLat, Func<float, float, float> value)
    {
        string dir = Path.Combine(root, element, level);
        Directory.CreateDirectory(dir);
        StringBuilder text = new StringBuilder("diamond 4 test grid\n");
        text.AppendFormat("{0} {1} {2} {3} {4} {5}\n", name.Substring(0, 2), name.Substring(2, 2), name.Substring(4, 2), name.Substring(6, 2), name.Substring(9, 3), level);
        text.AppendFormat("1 -1 {0} {1} {2} {3} {4} {5}\n", lon0, lon0 + nLon - 1, lat0, lat0 - nLat + 1, nLon, nLat);
        text.Append("4 0 40 1 0\n");
        for (int r = 0; r < nLat; r++)
        {
            for (int c = 0; c < nLon; c++)
            {
                text.Append(value(lon0 + c, lat0 - r).ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(' ');
            }
            text.Append('\n');
        }
        File.WriteAllText(Path.Combine(dir, name), text.ToString());
        return root + "\\" + element + "\\" + level + "\\" + name;
    }
}
