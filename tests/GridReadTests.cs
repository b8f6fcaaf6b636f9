/*
 * Writes a 9 by 9 grid whose value encodes each point's position. It checks that
 * NumSingleFileStruct.LoadFile reads the header, keeps only the points inside the box with their
 * own values, and returns false on a bad lead time.
 */
using System.Collections;
using NumSection;
using Xunit;

public class GridReadTests
{
    [Fact]
    public void LoadFileGivesHeaderGridAndKeepsPointsInsideBoxWithTheirOwnValues()
    {
        string path = GridFiles.Write(GridFiles.NewRoot(), "T", "850", "23061508.024", 100, 36, 9, 9, (lon, lat) => lon * 100 + lat);
        NumSingleFileStruct ns = new NumSingleFileStruct();
        ns.FileName = path;

        // The box spans 105 to 110 east and 30 to 33 north; the grid runs from 100 to 108 and from
        // 36 down to 28.
        Assert.True(ns.LoadFile(105, 30, 110, 33));

        Assert.Equal(9, ns.LonNumValue);
        Assert.Equal(9, ns.LatNumValue);
        Assert.Equal(1, ns.LonDistanceValue);
        Assert.Equal(1, ns.LatDistanceValue);
        Assert.Equal(100, ns.MinLonValue);
        Assert.Equal(108, ns.MaxLonValue);
        // Nine rows from 36 southwards, one degree apart, end at 28.
        Assert.Equal(28, ns.MinLatValue);
        Assert.Equal(36, ns.MaxLatValue);
        Assert.Equal(850, ns.layerHeight);
        // The name 23061508.024 is 15 June 2023 at 08 plus a 24 hour lead, which gives 16 June at
        // 08.
        Assert.Equal(new System.DateTime(2023, 6, 16, 8, 0, 0), ns.time);
        // Columns 105 to 108, the grid's last, by rows 30 to 33.
        Assert.Equal(16, ns.ListValueData.Count);
        foreach (JWPoint p in ns.ListValueData)
        {
            Assert.InRange(p.Lon, 105, 108);
            Assert.InRange(p.Lat, 30, 33);
            Assert.Equal(p.Lon * 100 + p.Lat, p.Value);
        }

        // A lead time that is not a number fails the load instead of throwing.
        ns = new NumSingleFileStruct();
        ns.FileName = GridFiles.Write(GridFiles.NewRoot(), "T", "850", "23061508.0ab", 100, 36, 9, 9, (lon, lat) => 0);
        Assert.False(ns.LoadFile(105, 30, 110, 33));
    }
}
