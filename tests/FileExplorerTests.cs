/*
 * Drives Form1's Copy and Move toolbar buttons. Run selects list items by their text and swaps the
 * destination dialog through the ShowDestination hook for a callback that sets the choice and
 * returns OK, then clicks the button. Results are checked twice: in the files facade's list, and
 * in the window's list view by its name, scope and owner columns. Form1.libManager is static, so
 * each test sets it to a new login before the form is created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IpPbxFileExplorer;
using SWConfigDataClientLib.Proxies.Files;
using Xunit;

// 004: Form1's Copy and Move commands against a fresh stand-in store (seed: users 1 administrator,
// 2 Alice Miller, 3 Bob Smith; Readme.txt and Music on hold.wav in Global, Alice greeting.wav of Alice).
public class FileExplorerTests : IDisposable
{
    readonly string store = TestServer.NewStore();
    readonly FilesFacade files;
    readonly Form1 form;

    public FileExplorerTests()
    {
        Form1.libManager = TestServer.Login();
        files = Form1.libManager.GetFilesFacade();
        form = new Form1();
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
        File.Delete(store);
    }

    // Selects the named files in the window's list and clicks the button; choose sets the dialog.
    void Run(string button, Action<CopyDestinationForm> choose, params string[] names)
    {
        foreach (ListViewItem item in ((ListView)form.Controls["listViewFiles"]).Items)
            item.Selected = names.Contains(item.Text);
        // The hook replaces the modal dialog call, so no window blocks the test.
        form.ShowDestination = dialog => { choose(dialog); return DialogResult.OK; };
        ((ToolStrip)form.Controls["toolStrip"]).Items[button].PerformClick();
    }

    FileListEntry Find(string name, FileScope scope, int userID = 0)
    {
        // The default userID 0 is how Global files are looked up here, so files without an owner
        // are expected to carry 0.
        return files.GetAllFiles().SingleOrDefault(f => f.Name == name && f.Scope == scope && f.UserID == userID);
    }

    bool Listed(string name, string scope, string owner)
    {
        // Columns 0, 1 and 3 are taken as name, scope and owner; column 2 is not checked.
        return ((ListView)form.Controls["listViewFiles"]).Items.Cast<ListViewItem>().Any(i =>
            i.SubItems[0].Text == name && i.SubItems[1].Text == scope && i.SubItems[3].Text == owner);
    }

    [Fact]
    public void CopyTwoFilesToTwoUsers()
    {
        Run("toolStripButtonCopy", d => d.SelectedUserIDs = new List<int> { 1, 3 }, "Readme.txt", "Music on hold.wav");
        foreach (string name in new[] { "Readme.txt", "Music on hold.wav" })
        {
            FileListEntry source = Find(name, FileScope.Global);
            foreach (int user in new[] { 1, 3 })
            {
                FileListEntry copy = Find(name, FileScope.User, user);
                Assert.Equal(source.Description, copy.Description);
                // xUnit compares the two buffers element by element, so the copy must match the
                // content byte for byte.
                Assert.Equal(files.GetIpPbxFileBuffer(source), files.GetIpPbxFileBuffer(copy));
            }
        }
        // User 2 was not chosen, so no copy may exist for that user.
        Assert.Null(Find("Readme.txt", FileScope.User, 2));
        Assert.True(Listed("Music on hold.wav", "User", "Bob Smith"));
    }

    [Fact]
    public void CopyToScope()
    {
        // The scope option copies Alice's file to Global, and the user's original stays.
        Run("toolStripButtonCopy", d => ((RadioButton)d.Controls["radioButtonScope"]).Checked = true, "Alice greeting.wav");
        Assert.NotNull(Find("Alice greeting.wav", FileScope.Global));
        Assert.NotNull(Find("Alice greeting.wav", FileScope.User, 2));
        Assert.True(Listed("Alice greeting.wav", "Global", ""));
    }

    [Fact]
    public void MoveRemovesTheSource()
    {
        Run("toolStripButtonMove", d => d.SelectedUserIDs = new List<int> { 3 }, "Alice greeting.wav");
        Assert.Null(Find("Alice greeting.wav", FileScope.User, 2));
        Assert.NotNull(Find("Alice greeting.wav", FileScope.User, 3));
        Assert.False(Listed("Alice greeting.wav", "User", "Alice Miller"));
        Assert.True(Listed("Alice greeting.wav", "User", "Bob Smith"));
    }

    [Fact]
    public void MoveOntoItselfKeepsTheFile()
    {
        // Moving a file onto its own owner must not delete it as the move's source.
        Run("toolStripButtonMove", d => d.SelectedUserIDs = new List<int> { 2 }, "Alice greeting.wav");
        Assert.NotNull(Find("Alice greeting.wav", FileScope.User, 2));
    }
}
