/*
 * Round-trips the three settings types through IniIO. Each test fills a Property subclass, writes
 * it with setIni, reads it into a fresh object with getIni and compares the fields. SetCommon and
 * AssertCommon handle the shared fields. The level-time test also checks that a second write
 * updates values instead of adding lines. The last test covers a missing folder, a missing file, a
 * raised contour count and a missing key.
 */
using System.Drawing;
using System.IO;
using NumSection;
using Xunit;

public class IniIOTests
{
    /// <summary>
    /// Gives a file that already exists, since setIni on a path with no file returns false.
    /// </summary>
    static string NewIniFile()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "");
        return path;
    }

    static void SetCommon(Property p)
    {
        p.标题显示 = true;
        p.等值线显示 = false;
        p.等值线的线数 = 17;
        p.等值线画笔颜色 = Color.Red;
        p.配色方案 = "浅蓝_深蓝";
        p.点显示 = true;
        p.点画笔颜色 = Color.FromArgb(0x12, 0x34, 0x56);
        p.起始点经度 = 75;
        p.起始点纬度 = 15;
        p.终止点经度 = 135;
        p.终止点纬度 = 55;
        p.字体字号 = new Font("宋体", 10.5f);
    }

    static void AssertCommon(Property expected, Property actual)
    {
        Assert.Equal(expected.标题显示, actual.标题显示);
        Assert.Equal(expected.等值线显示, actual.等值线显示);
        Assert.Equal(expected.等值线的线数, actual.等值线的线数);
        // Colours are compared by ARGB value, because Color equality also compares names and a
        // colour read back need not carry the name Red.
        Assert.Equal(expected.等值线画笔颜色.ToArgb(), actual.等值线画笔颜色.ToArgb());
        Assert.Equal(expected.配色方案, actual.配色方案);
        Assert.Equal(expected.点显示, actual.点显示);
        Assert.Equal(expected.点画笔颜色.ToArgb(), actual.点画笔颜色.ToArgb());
        Assert.Equal(expected.起始点经度, actual.起始点经度);
        Assert.Equal(expected.起始点纬度, actual.起始点纬度);
        Assert.Equal(expected.终止点经度, actual.终止点经度);
        Assert.Equal(expected.终止点纬度, actual.终止点纬度);
        // Fonts are compared by name and size only.
        Assert.Equal(expected.字体字号.Name, actual.字体字号.Name);
        Assert.Equal(expected.字体字号.Size, actual.字体字号.Size);
    }

    [Fact]
    public void SpacePropertyWrittenReadsBackEqual()
    {
        string path = NewIniFile();
        SpaceProperty written = new SpaceProperty();
        SetCommon(written);
        Assert.True(IniIO.setIni(path, written));

        SpaceProperty read = new SpaceProperty();
        Assert.True(IniIO.getIni(path, read));
        AssertCommon(written, read);
    }

    [Fact]
    public void TimePropertyWrittenReadsBackEqual()
    {
        string path = NewIniFile();
        TimeProperty written = new TimeProperty();
        SetCommon(written);
        written.最长时间限制 = 72;
        written.最小间隔时间限制 = 3;
        Assert.True(IniIO.setIni(path, written));

        TimeProperty read = new TimeProperty();
        Assert.True(IniIO.getIni(path, read));
        AssertCommon(written, read);
        Assert.Equal(72, read.最长时间限制);
        Assert.Equal(3, read.最小间隔时间限制);
    }

    [Fact]
    public void LevelTimePropertyWrittenReadsBackEqualAndRewritesInPlace()
    {
        string path = NewIniFile();
        LevelTimeProperty written = new LevelTimeProperty();
        SetCommon(written);
        written.向前时间 = 12;
        written.向后时间 = 36;
        written.时间间隔 = 6;
        Assert.True(IniIO.setIni(path, written));
        // Writing again with one value changed must keep the same line count, so existing keys are
        // rewritten in place.
        int lines = File.ReadAllLines(path).Length;
        written.时间间隔 = 12;
        Assert.True(IniIO.setIni(path, written));
        Assert.Equal(lines, File.ReadAllLines(path).Length);

        LevelTimeProperty read = new LevelTimeProperty();
        Assert.True(IniIO.getIni(path, read));
        AssertCommon(written, read);
        Assert.Equal(12, read.向前时间);
        Assert.Equal(36, read.向后时间);
        Assert.Equal(12, read.时间间隔);
    }

    [Fact]
    public void SectionIniRules()
    {
        // getSectionIni returns false for a file in a folder that does not exist.
        Assert.False(IniIO.getSectionIni(Path.Combine(Path.GetTempPath(), "no-such-dir", "x.ini"), new SpaceProperty()));
        SpaceProperty unsaved = new SpaceProperty();
        SetCommon(unsaved);
        Assert.False(IniIO.setIni(Path.Combine(Path.GetTempPath(), "no-such-file.ini"), unsaved));

        string path = NewIniFile();
        SpaceProperty written = new SpaceProperty();
        SetCommon(written);
        written.等值线的线数 = 8;
        Assert.True(IniIO.setIni(path, written));
        SpaceProperty read = new SpaceProperty();
        Assert.True(IniIO.getIni(path, read));
        // Written as 8, read back as 13: the read lifts this count to 13.
        Assert.Equal(13, read.等值线的线数);

        // A key that is missing makes the read fail.
        File.WriteAllText(path, File.ReadAllText(path).Replace("配色方案=", "其他="));
        Assert.False(IniIO.getIni(path, new SpaceProperty()));
    }
}
