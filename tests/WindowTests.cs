/*
 * Drives both section windows end to end. Each test writes a small data tree, opens a window with
 * the host's sequence of calls, and checks what it drew, saved or reported. Drawing is checked by
 * rendering into an off-screen bitmap and counting scheme colours inside the plot frame. Edits and
 * saving go through the real PropertyGrid and save dialog: private fields are reached by
 * reflection, and a timer answers the dialog.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using nmc.micaps3;
using NumSection;
using Xunit;

// The windows share one display connection; the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The two windows driven as the host drives them, through FORM_Interface, on grid files the
/// test writes; settings and colours come from the files shipped beside the test dll.
/// </summary>
public class WindowTests
{
    /// <summary>
    /// Writes four levels of the 012 file for the vertical window and leads 000 to 024 every 6
    /// hours at 850 for the level-time window. The 850 012 file is written twice, and the second
    /// write replaces the first with the lead-based values.
    /// </summary>
    static string WriteSampleData()
    {
        string root = GridFiles.NewRoot();
        foreach (string level in new string[] { "500", "700", "850", "1000" })
        {
            float h = float.Parse(level);
            GridFiles.Write(root, "T", level, "23061508.012", 100, 36, 9, 9, (lon, lat) => h / 20 - lat + lon / 2);
        }
        for (int lead = 0; lead <= 24; lead += 6)
        {
            GridFiles.Write(root, "T", "850", string.Format("23061508.{0:000}", lead), 100, 36, 9, 9, (lon, lat) => lead - lat + lon / 2);
        }
        return root + "\\T\\850\\23061508.012";
    }

    /// <summary>
    /// The end points lie inside the written grid, which spans 100 to 108 E and 28 to 36 N.
    /// </summary>
    static void Open(FORM_Interface section, string path)
    {
        section.init(path);
        section.setSE(new PointF(101, 29.5f), new PointF(107.5f, 35));
        section.readFile();
        section.prepareData();
        section.drawProfile();
    }

    /// <summary>
    /// How many colours of the window's scheme (配色方案 红_绿_蓝, 13 grades in the shipped settings)
    /// the plot frame holds.
    /// </summary>
    static int SchemeColoursInside(Action<Graphics> draw, RectangleF frame)
    {
        // Scheme 0, regraded to 13 colours so that its ARGB values match the ones the window fills
        // with.
        CColorList scheme = CWtColor.GetColorListFromNo(0);
        scheme.SumGrade = 13;
        ArrayList argb = new ArrayList();
        foreach (Color c in scheme.AColor) argb.Add(c.ToArgb());
        Bitmap bmp = new Bitmap(1000, 800);
        using (Graphics g = Graphics.FromImage(bmp)) draw(g);
        ArrayList seen = new ArrayList();
        // Scans only inside the frame, skipping its border, and counts each scheme colour once;
        // only exact ARGB matches count.
        for (int x = (int)frame.Left + 1; x < frame.Right; x++)
        {
            for (int y = (int)frame.Top + 1; y < frame.Bottom; y++)
            {
                int c = bmp.GetPixel(x, y).ToArgb();
                if (argb.Contains(c) && !seen.Contains(c)) seen.Add(c);
            }
        }
        return seen.Count;
    }

    [Fact]
    public void VerticalWindowDrawsSectionOfEveryLevel()
    {
        profileDisplay form = new profileDisplay();
        Open(form, WriteSampleData());
        // At least four distinct band colours shows the fill spans several bands, not one flat
        // colour.
        Assert.True(SchemeColoursInside(form.drawUpProfile, form.XOYR) >= 4);
        form.Dispose();
    }

    [Fact]
    public void LevelTimeWindowDrawsSectionOfEveryTime()
    {
        LevelTimeProfile form = new LevelTimeProfile();
        Open(form, WriteSampleData());
        Assert.True(SchemeColoursInside(form.drawUpProfile, form.XOYR) >= 4);
        form.Dispose();
    }

    static GridItem Find(GridItem item, string label)
    {
        if (item.Label == label) return item;
        foreach (GridItem child in item.GridItems)
        {
            GridItem found = Find(child, label);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// Sets a value through the property grid and raises its PropertyValueChanged, as the grid
    /// does after an edit.
    /// </summary>
    static void Edit(PropertyGrid grid, string label, object value)
    {
        // Climbs to the root item so the search covers every category.
        GridItem root = grid.SelectedGridItem;
        while (root.Parent != null) root = root.Parent;
        GridItem item = Find(root, label);
        object old = item.Value;
        // Sets the value directly, then calls the protected OnPropertyValueChanged by reflection
        // so the form's handler runs as it does after a user edit.
        item.PropertyDescriptor.SetValue(grid.SelectedObject, value);
        typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(item, old) });
    }

    [Fact]
    public void LevelTimeGridEditsRereadFilesAndKeepContourFloor()
    {
        LevelTimeProfile form = new LevelTimeProfile();
        Open(form, WriteSampleData());
        form.Show();
        // The grid and the section data are private fields, read by reflection.
        PropertyGrid grid = (PropertyGrid)typeof(LevelTimeProfile).GetField("propertyGrid1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        FieldInfo section = typeof(LevelTimeProfile).GetField("section", BindingFlags.NonPublic | BindingFlags.Instance);
        // All five 850 lead files are read at first.
        Assert.Equal(5, ((LevelTimeSection)section.GetValue(form)).ListFileValues.Count);

        Edit(grid, "时间间隔", 12);
        // A 12 hour spacing makes the window reread, keeping three of the five 6-hourly files.
        Assert.Equal(3, ((LevelTimeSection)section.GetValue(form)).ListFileValues.Count);

        Edit(grid, "等值线的线数", 8);
        // A count of 8 is raised to 13 on the window's own settings.
        Assert.Equal(13, form.sProperty.等值线的线数);
        form.Close();
    }

    static void AddControls(Control parent, ArrayList all)
    {
        foreach (Control child in parent.Controls)
        {
            all.Add(child);
            AddControls(child, all);
        }
    }

    /// <summary>
    /// Once the save dialog shows, picks the file type whose text starts with type, types the
    /// file name and presses Save, as a user does.
    /// </summary>
    static void AnswerSaveDialog(string type, string fileName)
    {
        // A Windows Forms timer ticks on the UI thread, so it still fires while the modal save
        // dialog runs its message loop, and it can reach that dialog's controls.
        Timer timer = new Timer();
        timer.Interval = 100;
        timer.Tick += (sender, e) =>
        {
            foreach (Form dialog in Application.OpenForms)
            {
                ArrayList all = new ArrayList();
                AddControls(dialog, all);
                Button save = null;
                foreach (Control c in all)
                {
                    // The dialog is found by a button whose text is exactly Save.
                    if (c is Button && c.Text == "Save") save = (Button)c;
                }
                if (save == null) continue;
                // Stopped before acting, so a later tick cannot answer a second time.
                timer.Stop();
                foreach (Control c in all)
                {
                    ComboBox box = c as ComboBox;
                    if (box == null) continue;
                    for (int i = 0; i < box.Items.Count; i++)
                    {
                        if (box.Items[i].ToString().StartsWith(type)) box.SelectedIndex = i;
                    }
                    // Only an editable combo box takes the file name; the file type list is
                    // matched by index above.
                    if (box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = fileName;
                }
                save.PerformClick();
                return;
            }
        };
        timer.Start();
    }

    [Fact]
    public void SaveButtonWritesPictureInChosenFormat()
    {
        string path = WriteSampleData();
        foreach (Form form in new Form[] { new profileDisplay(), new LevelTimeProfile() })
        {
            Open((FORM_Interface)form, path);
            form.Show();
            string file = System.IO.Path.GetTempFileName() + ".png";
            AnswerSaveDialog("PNG", file);
            // The save button is button1 on the vertical window and button2 on the level-time
            // window.
            Button button = (Button)form.GetType().GetField(form is profileDisplay ? "button1" : "button2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            button.PerformClick();
            using (Bitmap saved = new Bitmap(file))
            {
                // Checks the file's real encoding, not just its .png extension.
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Png.Guid, saved.RawFormat.Guid);
            }
            form.Close();
        }
    }

    [Fact]
    public void ClosingWindowTellsHost()
    {
        string path = WriteSampleData();
        ArrayList received = new ArrayList();
        foreach (Form form in new Form[] { new profileDisplay(), new LevelTimeProfile() })
        {
            ((FORM_Interface)form).disposePanel += (panelDisposed, fromPanel) => received.Add(panelDisposed + " " + fromPanel);
            Open((FORM_Interface)form, path);
            form.Show();
            form.Close();
        }
        // Each window reports true when closed, with 1 from the vertical window and 3 from the
        // level-time window, in the order they were closed.
        Assert.Equal(new ArrayList { "True 1", "True 3" }, received);
    }
}
