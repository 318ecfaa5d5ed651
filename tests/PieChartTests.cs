/*
 * Writes a small store, points the client at it through SWCONFIG_STORE and opens DatabaseFileChart
 * as admin. A UI timer then reads FormMain's private controls by reflection, records the slices of
 * each chart once it has loaded and clicks the next menu command, closing the window after the
 * last. The second test spoils the store after the first chart and checks the error box and the
 * reset drop-down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using DatabaseFileChartClassLibary;
using Nexus.Windows.Forms;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies.Files;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Util;
using Xunit;

// Part 002: the slices of FormMain's commands on a store written here, read off the chart of the window
// DatabaseFileChart.Show opens; a timer clicks the next menu command each time a chart has loaded.
public class PieChartTests
{
    static StoredFile Stored(string name, string category, FileScope scope, int userId, int size)
    {
        // IsUserIDNull is set exactly when the owner is 0, so files with a scope and no user carry
        // no owner.
        return new StoredFile { Entry = new FileListEntry { FileID = Guid.NewGuid(), Name = name, Category = category, Scope = scope,
            UserID = userId, IsUserIDNull = userId == 0, OriginalFileSize = size } };
    }

    static T Field<T>(Form form, string name)
    {
        // Reads a private instance field by name, so a renamed designer field throws here.
        return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    // Opens the chart as admin and calls tick with its window every 50 ms until it closes.
    static void ShowChart(Action<Form> tick)
    {
        int ticks = 0;
        using (Timer timer = new Timer { Interval = 50 })
        {
            timer.Tick += delegate
            {
                if (++ticks > 600)  // 30 s: give up
                    Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close());
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FormMain");
                if (form != null)
                    tick(form);
            };
            timer.Start();
            // Show is expected to run modally on this thread, so everything happens on the timer's
            // ticks until FormMain closes.
            DatabaseFileChart.Show(new LibManager { WSBaseUrl = "localhost", AuthenticationMode = SProxyObject.AuthenticationMode.BasicAuth, Username = "ippbx:admin", Password = "pw" });
        }
    }

    [Fact]
    public void CommandsSliceTheStoreByScopeCategoryUserAndSize()
    {
        StoreData d = new StoreData();
        d.Users.Add(new UserEntry { UserID = 1, Name = "admin", IpPbxPasswordDecrypted = "pw" });
        d.Users.Add(new UserEntry { UserID = 2, Name = "Carol" });
        // The expected sums come from these sizes: User 1048576+600000=1648576; Music
        // 1048576+511999=1560575; no category, "" and null together, 600000+9000000=9600000.
        d.Files.AddRange(new[] { Stored("a.wav", "Music", FileScope.User, 1, 1048576), Stored("b.wav", "", FileScope.User, 2, 600000),
            Stored("c.txt", "Music", FileScope.Global, 0, 511999), Stored("d.wav", null, FileScope.SystemDefault, 0, 9000000),
            Stored("e.wav", "Notes", FileScope.UserDefault, 0, 100) });
        string store = Path.Combine(Path.GetTempPath(), "pie-" + Guid.NewGuid() + ".xml");
        using (Stream file = File.Create(store))
            new XmlSerializer(typeof(StoreData)).Serialize(file, d);
        Environment.SetEnvironmentVariable("SWCONFIG_STORE", store);

        string[] commands = { "filesByCategory", "filesByUser", "allFiles", "mediumFiles", "largeFiles", "hugeFiles" };
        List<string> charts = new List<string>();
        List<string> tips = null;
        ShowChart(form =>
        {
            string title = Field<ToolStripDropDownButton>(form, "toolStripDropDownButtonSelection").Text;
            if (!title.StartsWith("&"))  // not loaded yet: "Files" before Load, "Loading..." while the worker runs
                return;
            PieChart pie = Field<PieChart>(form, "pieChart");
            charts.Add(title + ": " + string.Join(", ", pie.Items.Select(i => i.Weight + " " + i.Text)));
            // Tooltips are kept only from the first chart, the scope view.
            tips = tips ?? pie.Items.Select(i => i.ToolTipText).ToList();
            // charts.Count runs from 1 to 7: after chart n the tick clicks commands[n-1], and
            // after the seventh chart it closes the window.
            if (charts.Count > commands.Length)
                form.Close();
            else
                Field<ToolStripMenuItem>(form, commands[charts.Count - 1] + "ToolStripMenuItem").PerformClick();
        });
        File.Delete(store);

        Assert.Equal(new[] {
            "&Files by Scope: 100 User Default, 511999 Global, 1648576 User, 9000000 System Default",
            "&Files by Category: 100 Notes, 1560575 Music, 9600000 (no category)",
            "&Files by User: 600000 Carol, 1048576 admin",
            "&All Files: 100 e.wav, 511999 c.txt, 600000 b.wav, 1048576 a.wav, 9000000 d.wav",
            "&Medium Files (> 500 kB): 600000 b.wav, 1048576 a.wav, 9000000 d.wav",
            "&Large Files (> 1 MB): 1048576 a.wav, 9000000 d.wav",
            "&Huge Files (> 8 MB): 9000000 d.wav" }, charts);
        // 1648576/1048576 is 1.572, shown as 1.57 MB; 511999/1024 is 499.999, shown as 500.00 KB;
        // 9000000/1048576 is 8.583, shown as 8.58 MB.
        Assert.Equal(new[] { "User Default\nSize: 100 Bytes", "Global\nSize: 500.00 KB", "User\nFiles: 2\nTotal size: 1.57 MB", "System Default\nSize: 8.58 MB" }, tips);
    }

    // A command whose server call fails shows the error and gives the drop-down its first text back
    // instead of staying on "Loading...".
    [Fact]
    public void AFailedCommandIsShownAndTheDropDownIsRestored()
    {
        // Admin has user ID 99 here, and the rest of the seed stays as it is.
        string store = TestServer.NewStore(d => d.Users.Add(new UserEntry { UserID = 99, Name = "admin", IpPbxPasswordDecrypted = "pw" }));
        List<string> seen = new List<string>();
        ShowChart(form =>
        {
            string title = Field<ToolStripDropDownButton>(form, "toolStripDropDownButtonSelection").Text;
            Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
            if (seen.Count == 0 && title.StartsWith("&"))
            {
                // Overwrites the store once the first chart has loaded, so the server call of the
                // next command fails.
                File.WriteAllText(store, "not a store");
                seen.Add(title);
                Field<ToolStripMenuItem>(form, "filesByCategoryToolStripMenuItem").PerformClick();
            }
            else if (message != null)
            {
                seen.Add(message.Text);
                message.Close();
            }
            else if (seen.Count == 2)
            {
                // Once the error box has been closed, the drop-down must be back to "Files" and
                // the chart must be empty.
                seen.Add(title + " " + Field<PieChart>(form, "pieChart").Items.Count);
                form.Close();
            }
        });
        File.Delete(store);
        Assert.Equal(new[] { "&Files by Scope", "File Storage Pie Chart - localhost", "Files 0" }, seen);
    }
}
