/*
 * Tests the section builders on small written grids. It checks that a vertical section finds the
 * level folders and interpolates every level along a line, that a level-time section keeps files
 * inside a time window and spaces them apart, and how dates are parsed from file names.
 */
using System;
using System.Collections;
using System.Drawing;
using NumSection;
using Xunit;

public class SectionTests
{
    /// <summary>
    /// The value is linear in level and latitude only, so interpolating along any line gives it
    /// back exactly; level 850 at 31 N gives 85 + 62 = 147.
    /// </summary>
    static float Field(float level, float lat)
    {
        return level / 10 + 2 * lat;
    }

    [Fact]
    public void VerticalSectionInterpolatesEveryLevelAlongTheLine()
    {
        string root = GridFiles.NewRoot();
        foreach (string level in new string[] { "500", "700", "850" })
        {
            float h = float.Parse(level);
            GridFiles.Write(root, "T", level, "23061508.024", 100, 36, 9, 9, (lon, lat) => Field(h, lat));
        }
        SpaceSection space = new SpaceSection();
        // The box 70 to 140 E and 10 to 60 N holds the whole grid; the element folder is passed,
        // and the levels come from its subfolders.
        space.readFile(root + "\\T", "23061508.024", 70, 10, 140, 60);
        // The level folder names come back as numbers, in ascending order.
        Assert.Equal(new ArrayList { 500, 700, 850 }, space.ListHeightFolderNames);

        // A shallow line: it crosses the columns 101 to 107 between the grid's rows.
        space.getListPoints(new PointF(100.5f, 30.5f), new PointF(107.5f, 33.5f));

        Assert.Equal(7, space.ListPoints.Count);
        // Every level gets a value at each line point: 3 levels times 7 points.
        Assert.Equal(3 * 7, space.ListSelectValuePoints.Count);
        foreach (JWPoint p in space.ListSelectValuePoints)
        {
            Assert.Equal(Field(p.height, p.Lat), p.Value, 3);
        }
        // The field grows with level and with latitude, so the minimum is at the lowest level's
        // first point and the maximum at the highest level's last.
        Assert.Equal(Field(500, ((PointF)space.ListPoints[0]).Y), space.numMin, 3);
        Assert.Equal(Field(850, ((PointF)space.ListPoints[6]).Y), space.numMax, 3);
    }

    [Fact]
    public void LevelTimeSectionKeepsFilesInsideWindowThinnedInTimeOrder()
    {
        string root = GridFiles.NewRoot();
        string chosen = null;
        for (int hour = 0; hour <= 21; hour += 3)
        {
            string path = GridFiles.Write(root, "T", "850", string.Format("230615{0:00}.000", hour), 100, 36, 9, 9, (lon, lat) => hour + lat);
            if (hour == 9) chosen = path;
        }
        LevelTimeSection time = new LevelTimeSection();

        // 6 hours before and 9 after the 09 file, at least 6 hours apart.
        time.readAllFiles(chosen, 6, 9, 6, 70, 10, 140, 60);

        ArrayList hours = new ArrayList();
        foreach (LayerJWPoints layer in time.ListFileValues)
        {
            hours.Add(layer.time.Hour);
        }
        // The files from 03 to 18 are inside the window; keeping those at least 6 hours apart from
        // the earliest leaves 03, 09 and 15.
        Assert.Equal(new ArrayList { 3, 9, 15 }, hours);

        // A short line at 45 degrees keeps its own path: each point lies on the diagonal.
        time.getListPoints(new PointF(101, 29), new PointF(103, 31));
        Assert.Equal(3, time.ListPoints.Count);
        foreach (PointF p in time.ListPoints)
        {
            // Points on the line from (101, 29) to (103, 31) satisfy lat = lon - 72.
            Assert.Equal(p.X - 72, p.Y, 3);
        }
    }

    [Fact]
    public void FileNameDateRules()
    {
        Section section = new Section();
        DateTime date;

        Assert.True(section.getDateFromFilename("D:\\data\\T\\850\\23071508.024", out date));
        Assert.Equal(new DateTime(2023, 7, 16, 8, 0, 0), date);
        Assert.True(section.getDateFromFilename("50010100.000", out date));
        Assert.Equal(2050, date.Year);
        // 50 reads as 2050 and 51 as 1951, so the century split lies between them.
        Assert.True(section.getDateFromFilename("51010100.000", out date));
        Assert.Equal(1951, date.Year);
        // Only seven digits before the dot, so the name is refused.
        Assert.False(section.getDateFromFilename("2307150.024", out date));
        // Month 13 is refused.
        Assert.False(section.getDateFromFilename("23133108.000", out date));
        Assert.False(section.getDateFromFilename("23071508.0ab", out date));
    }
}
