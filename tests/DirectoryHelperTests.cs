/*
 * Drives UserImportManager and its wizard pages against a new store for each test. Generate fills
 * the manager's UserGenerationTemplate and queues users in NewUserList. Import sends each queued
 * entry through importUser and then clears the ones that succeeded. The form tests click buttons
 * and edit grid cells that they find by control name. Message boxes and modal dialogs are answered
 * by Windows Forms timers that poll Application.OpenForms, because the calls under test block on
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DirectoryHelper.ImportManager;
using DirectoryHelper.Wizzard;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Proxies.PublicNumbers;
using SWConfigDataClientLib.Proxies.Users;
using Xunit;

// 007: generating test users and importing them through UserImportManager, against a fresh stand-in
// store (seed: administrator/admin with number 200, the everyone group 1, location 1).
public class DirectoryHelperTests : IDisposable
{
    /// <summary>
    /// Field initialisers run in textual order before the constructor body, so SWCONFIG_STORE names
    /// this test's file before the login and the import manager are created.
    /// </summary>
    readonly string store = TestServer.NewStore();
    readonly LibManager lib = TestServer.Login();
    readonly UserImportManager manager;

    public DirectoryHelperTests()
    {
        // Makes one server call with the new login before the import manager is built, and the
        // result is discarded.
        lib.GetAdminFacade().GetCurrentUserID();
        // As Main, the test-user pages and the defaults page set them.
        manager = DirectoryHelper.Program.CreateImportManager(lib);
        manager.UserDefaultValues.createInternal = true;
        // The Test source makes the wizard and the import work on generated users; the directory
        // test switches this to Directory itself.
        manager.ImportSource = UserImportManager.ImportSources.Test;
        manager.emailNotification = false;
    }

    public void Dispose()
    {
        // Only the file is removed; the environment variable keeps naming it until the next test's
        // NewStore sets a new path.
        File.Delete(store);
    }

    // Queues count users Test1.. with the numbers +4930123250.. (internal 250..).
    void Generate(int count, string emailPrefix = null)
    {
        UserGenerationTemplate template = manager.UserGenerationTemplate;
        template.NamePrefix = "Test";
        template.FirstPostfix = 1;
        template.NumberNewUsers = count;
        template.GenerateNumber = true;
        template.FaxNumberPostFixIsEmpty = true;
        template.NumberPrefix = "+4930123";
        template.FirstNumberPostFix = 250;
        template.AssignUserEmailAddress = emailPrefix != null;
        template.UserEmailPrefix = emailPrefix;
        template.UserEmailDomain = "@example.com";
        template.UserEmailFirstPostfix = 1;
        // Empties the queue first, so each call starts from nothing; ExistingNameIsSkipped relies
        // on this to see only the second batch.
        manager.clearNewUsers();
        template.AddUsers(manager, new BackgroundWorker { WorkerReportsProgress = true });
    }

    string[] Import()
    {
        string message;
        // ToList snapshots the queue before any import and ToArray forces every call before
        // clearSuccessfullyImported runs; each element is the user's name on success, or else the
        // message importUser gave back through out.
        string[] result = manager.NewUserList.Cast<UserEntry>().ToList().Select(u => manager.importUser(u, out message) ? u.Name : message).ToArray();
        // Only successful entries are removed, so failed users stay queued, as
        // InvalidEMailAddressFailsOnlyThatUser checks.
        manager.clearSuccessfullyImported();
        return result;
    }

    [Fact]
    public void GeneratedTestUsersAreQueuedWithNumbersAndPins()
    {
        Generate(3);
        Assert.Equal(new[] { "Test1", "Test2", "Test3" }, manager.NewUserList.Cast<UserEntry>().Select(u => u.Name));
        for (int i = 0; i < 3; i++)
        {
            // For i = 2 the lookup of Test3 is expected to give public +4930123252 and internal
            // 252, and the same 252 is expected as its LAN phone PIN.
            UserNumbers numbers = manager.getUserNumbers("Test" + (i + 1));
            Assert.Equal("+4930123" + (250 + i), numbers.PublicNumber);
            Assert.Equal((250 + i).ToString(), numbers.InternalNumber);
            Assert.Equal(numbers.InternalNumber, manager.NewUserList[i].LanPhonePin);
        }
    }

    [Fact]
    public void ImportedTestUsersLandOnTheServerWithTheirNumbers()
    {
        Generate(3);
        Assert.Equal(new[] { "Test1", "Test2", "Test3" }, Import());
        for (int i = 0; i < 3; i++)
        {
            UserEntry user = TestServer.User("Test" + (i + 1));
            // Single asserts that each imported user got exactly one internal number, and the next
            // line that it has exactly one public number attached.
            InternalNumberEntry number = user.InternalNumberEntryCollection.Cast<InternalNumberEntry>().Single();
            Assert.Equal((250 + i).ToString(), number.Number);
            Assert.Equal("+4930123" + (250 + i), number.PublicNumberEntryCollection.Cast<PublicNumberEntry>().Single().Number);
            Assert.Equal(number.Number, user.LanPhonePin);
            Assert.Equal(1, user.MembershipEntryCollection.Cast<MembershipEntry>().Single().GroupID);
        }
        // The report must name the imported users after the queue has been cleared.
        Assert.Contains("Test3", manager.GenerateReport());
    }

    [Fact]
    public void DeletedRowIsNotImportedAndRenamedUserKeepsItsNumbers()
    {
        Generate(3);
        using (WizzardForm w = new WizzardForm(manager))
        {
            UserSelectForm list = new UserSelectForm(w, manager);
            ImportForm import = new ImportForm(w, manager);
            w.Add(list);
            w.Add(import);
            w.Show();
            DataGridView grid = (DataGridView)list.Controls.Find("dataGridViewUserEdit", true)[0];
            grid.ClearSelection();
            // Row 1 is Test2, so after the delete the former row 2, Test3 with number 252, moves
            // up to index 1, which the next assertion checks.
            grid.Rows[1].Selected = true;
            ((BindingNavigator)list.Controls.Find("bindingNavigator1", true)[0]).Items["bindingNavigatorDeleteItem"].PerformClick();
            Assert.Equal("252", grid.Rows[1].Cells["InternalNumberCol"].Value);
            // Renames that row through the grid's editing control, the same path as typing; the
            // import must keep 252 under the new name.
            grid.CurrentCell = grid.Rows[1].Cells["NameCol"];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "Tina Test";
            grid.EndEdit();
            // Next on the list page imports the rows and moves to ImportForm, whose message list
            // is then read back.
            Click(w, "buttonNext");
            Assert.Equal(new[] { "Test1: Imported succesfully", "Tina Test: Imported succesfully" }, ((ListBox)import.Controls.Find("listBoxMessages", true)[0]).Items.Cast<string>());
        }
        // The deleted row never reaches the server, and Test1 keeps 250.
        Assert.Null(TestServer.User("Test2"));
        Assert.Equal("250", TestServer.User("Test1").InternalNumberEntryCollection.Cast<InternalNumberEntry>().Single().Number);
        Assert.Equal("252", TestServer.User("Tina Test").InternalNumberEntryCollection.Cast<InternalNumberEntry>().Single().Number);
        Assert.Contains("Tina Test", manager.GenerateReport());
    }

    static Control Page(WizzardForm w)
    {
        // The wizard holds the page it is showing as the first control of panelSheets; tests
        // compare it by reference to learn which page is up.
        return w.Controls.Find("panelSheets", true)[0].Controls[0];
    }

    /// <summary>
    /// Controls are searched by name through all children, so a renamed designer control fails at
    /// the [0] index.
    /// </summary>
    static void Click(WizzardForm w, string button)
    {
        ((Button)w.Controls.Find(button, true)[0]).PerformClick();
    }

    // Closes each message box as it opens and notes its caption.
    static Timer CloseMessageBoxes(List<string> captions)
    {
        // A Windows Forms timer ticks on the UI thread, so it still fires inside the modal loop of
        // a message box every 100 ms.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            // ToList snapshots OpenForms, because Close changes that collection while the loop
            // runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                captions.Add(form.Text);
                form.Close();
            }
        };
        timer.Start();
        return timer;
    }

    [Fact]
    public void DefaultsPageStaysWhenTheDigitsAreMissingOrTheDirectoryCannotBeRead()
    {
        // A directory source with public-number import enabled makes the defaults page check the
        // digits box before it moves on.
        manager.ImportSource = UserImportManager.ImportSources.Directory;
        manager.UserDirectoryImportTemplate.importPublicNumber = true;
        manager.UserDirectoryImportTemplate.RootEntry = new DirectoryEntry("LDAP://127.0.0.1:1/dc=example,dc=test");
        List<string> captions = new List<string>();
        using (Timer timer = CloseMessageBoxes(captions))
        using (WizzardForm w = new WizzardForm(manager))
        using (UserSelectForm list = new UserSelectForm(w, manager))
        {
            DefaultValuesForm defaults = new DefaultValuesForm(w, manager);
            w.Add(defaults);
            w.Add(list);
            w.Show();
            TextBox digits = (TextBox)defaults.Controls.Find("textBoxDigists", true)[0];
            // With no digits, Next must stay on the defaults page and raise the "User Import
            // Error" box.
            digits.Text = "";
            Click(w, "buttonNext");
            Assert.Same(defaults, Page(w));
            // With digits given, the next step reads the directory; the expected "Reading the
            // directory" box shows that read fails, and the page still stays.
            digits.Text = "3";
            Click(w, "buttonNext");
            Assert.Same(defaults, Page(w));
            // The wait cursor must be reset after the failed read.
            Assert.Equal(Cursors.Default, w.Cursor);
        }
        Assert.Equal(new[] { "User Import Error", "Reading the directory" }, captions);
    }

    [Fact]
    public void RefusedImportKeepsTheListPageAndBackThenDropsTheList()
    {
        Generate(3);
        List<string> captions = new List<string>();
        using (Timer timer = CloseMessageBoxes(captions))
        using (WizzardForm w = new WizzardForm(manager))
        {
            DefaultValuesForm defaults = new DefaultValuesForm(w, manager);
            UserSelectForm list = new UserSelectForm(w, manager);
            w.Add(defaults);
            w.Add(list);
            w.Add(new ImportForm(w, manager));
            w.Show();
            // With generated users queued, the defaults page lets the wizard move on to the list.
            Click(w, "buttonNext");
            Assert.Same(list, Page(w));
            ((DataGridView)list.Controls.Find("dataGridViewUserEdit", true)[0]).Rows[0].Cells["InternalNumberCol"].Value = "";
            // The button and a direct Next call are both tried; each refusal shows one error box,
            // hence two captions, and the list page stays.
            Click(w, "buttonNext");
            w.Next();
            Assert.Same(list, Page(w));
            // Back from the list drops the queued users, so nothing reaches the server.
            Click(w, "buttonBack");
            Assert.Same(defaults, Page(w));
        }
        Assert.Equal(new[] { "User Import Error", "User Import Error" }, captions);
        Assert.Empty(manager.NewUserList);
        Assert.Null(TestServer.User("Test1"));
    }

    [Fact]
    public void NextInAModalWizardGoesToTheNextPage()
    {
        Control page = null;
        DialogResult result;
        using (WizzardForm w = new WizzardForm(manager))
        {
            DirectoryConnectionForm connection = new DirectoryConnectionForm(w, manager);
            w.Add(new SourceSelectForm(w, manager));
            w.Add(connection);
            // ShowDialog blocks this thread, so on each tick the timer clicks Next until the
            // connection page shows, and then it cancels.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    if (Page(w) == connection)
                    {
                        page = connection;
                        timer.Stop();
                        Click(w, "buttonCancel");
                    }
                    else
                        Click(w, "buttonNext");
                };
                timer.Start();
                result = w.ShowDialog();
            }
        }
        Assert.NotNull(page);
        Assert.Equal(DialogResult.Cancel, result);
    }

    [Fact]
    public void ExistingNameIsSkipped()
    {
        Generate(1);
        Import();
        // Test1 now exists on the server, so generating two users queues only Test2.
        Generate(2);
        Assert.Equal(new[] { "Test2" }, manager.NewUserList.Cast<UserEntry>().Select(u => u.Name));
    }

    [Fact]
    public void InvalidEMailAddressFailsOnlyThatUser()
    {
        Generate(2, "user");
        // Only Test1 gets a malformed address; it fails and stays queued, while Test2 still
        // imports with its generated address.
        manager.NewUserList[0].EMailAddr = "user 1 at example.com";
        string[] result = Import();
        Assert.Equal("The e-mail address is not valid.", result[0]);
        Assert.Equal("Test2", result[1]);
        Assert.Null(TestServer.User("Test1"));
        Assert.Equal("user2@example.com", TestServer.User("Test2").EMailAddr);
        Assert.Equal(new[] { "Test1" }, manager.NewUserList.Cast<UserEntry>().Select(u => u.Name));
    }

    [Fact]
    public void WrongPasswordIsRefusedAtLogin()
    {
        // Answers the login dialog with a wrong password, notes the refusal and then cancels it.
        bool refused = false, answered = false;
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.Text == "Login failed.")
                {
                    refused = true;
                    form.Close();
                }
                else if (form.Controls.OfType<TextBox>().Count() == 3)
                {
                    TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
                    boxes[1].Text = "administrator";
                    // The first answer sends a wrong password; after the refusal box is closed,
                    // the second answer cancels, so CreateLibManager returns null.
                    boxes[2].Text = answered ? "" : "wrong";
                    form.DialogResult = answered ? DialogResult.Cancel : DialogResult.OK;
                    answered = true;
                }
            }
        };
        timer.Start();
        // CreateLibManager shows its dialogs modally, so all the answering happens on timer ticks
        // during this call.
        LibManager result = UserImportManager.CreateLibManager();
        timer.Dispose();
        Assert.True(refused);
        Assert.Null(result);
    }
}
