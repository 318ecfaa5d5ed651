/*
 * Reads the people of an OU from a local directory server into a user import manager under several
 * naming templates and options. The tests then check the queued entries, their numbers, the
 * server's state after import and the wizard pages. Every test instance gets its own new store
 * file, which Dispose deletes. Read sets the manager as the option and defaults pages would,
 * clears the queued users, and calls AddDirectoryUsers directly on the test thread, passing a
 * BackgroundWorker that reports progress. The tests then read NewUserList and getUserNumbers.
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
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Proxies.PublicNumbers;
using SWConfigDataClientLib.Proxies.Users;
using Xunit;

// 007's directory path (UserDirectoryImportTemplate + UserImportManager) against the directory
// stand-in (stubs/ldap/start.sh) and the configuration server stand-in (a fresh store per test).
public class DirectoryHelperLdapTests : IDisposable
{
    /// <summary>
    /// Root used by every Read call; the wizard test later moves the root up to the domain.
    /// </summary>
    const string Sales = "LDAP://127.0.0.1:389/ou=Sales,dc=example,dc=test";
    /// <summary>
    /// xUnit creates a new instance for each test, so this initializer gives every test a fresh
    /// store.
    /// </summary>
    readonly string store = TestServer.NewStore();

    public void Dispose()
    {
        File.Delete(store);
    }

    // The manager as Main and the pages leave it: options page (template flags, importPublic),
    // defaults page (no mail, three-digit internal numbers), then AddDirectoryUsers as ProgressForm runs it.
    UserImportManager Read(string path, UserNameTemplate names, bool onlyWithPhone, bool phone = true)
    {
        UserImportManager m = DirectoryHelper.Program.CreateImportManager(TestServer.Login());
        m.ImportSource = UserImportManager.ImportSources.Directory;
        UserDirectoryImportTemplate t = m.UserDirectoryImportTemplate;
        t.RootEntry = new DirectoryEntry(path);
        t.UserNameTemplate = names;
        // All optional attributes are switched on so the queued entries carry fax, mobile, mail,
        // comment and NT account.
        t.importFaxNumber = t.importMobileNumber = t.importEmailAddress = t.importComment = t.importNTAccount = true;
        t.importPublicNumber = phone;
        m.ImportOnlyUsersWithPhoneNumber = onlyWithPhone;
        // importPublic follows the template's phone flag, so with phone false neither place takes
        // a public number.
        m.UserDefaultValues.importPublic = t.importPublicNumber;
        m.UserDefaultValues.createInternal = true;
        m.emailNotification = false;
        // Clearing first makes NewUserList hold only this read's entries.
        m.clearNewUsers();
        t.AddDirectoryUsers(m, new BackgroundWorker { WorkerReportsProgress = true });
        return m;
    }

    static List<string> Names(UserImportManager m)
    {
        // Names are sorted so the assertions don't depend on the directory's return order.
        return m.NewUserList.Cast<UserEntry>().Select(u => u.Name).OrderBy(n => n).ToList();
    }

    [Fact]
    public void ReadingAnOuGivesItsPeopleNamedByTheTemplateWithTheirNumbers()
    {
        // Each Read builds a new manager over the same OU, and only the template changes: account
        // name, CN, surname, then "surname, given name".
        Assert.Equal(new[] { "aberg", "cdahl" }, Names(Read(Sales, UserNameTemplate.sAMAccountName, false)));
        Assert.Equal(new[] { "Anna Berg", "Carl Dahl" }, Names(Read(Sales, UserNameTemplate.CN, false)));
        Assert.Equal(new[] { "Berg", "Dahl" }, Names(Read(Sales, UserNameTemplate.SN, false)));
        UserImportManager m = Read(Sales, UserNameTemplate.SNGN, false);
        Assert.Equal(new[] { "Berg, Anna", "Dahl, Carl" }, Names(m));

        UserEntry anna = m.NewUserList.Cast<UserEntry>().Single(u => u.Name == "Berg, Anna");
        Assert.Equal("anna.berg@example.test", anna.EMailAddr);
        Assert.Equal("Sales, north region", anna.Comment);
        Assert.Equal("S-1-5-21-974859341-506411595-1516993549-1103", anna.UserNTAccountEntryCollection.Single().NTAccount);
        Assert.Equal("+491705550101", anna.NumberMobilePhone);
        UserNumbers n = m.getUserNumbers("Berg, Anna");
        Assert.Equal("+49305550101", n.PublicNumber);
        Assert.Equal("101", n.InternalNumber);
        Assert.Equal("+49305550199", n.PublicFaxNumber);
        // The person without a phone is still queued when onlyWithPhone is false, with an empty
        // public number.
        Assert.Equal("", m.getUserNumbers("Dahl, Carl").PublicNumber);
    }

    // Without the phone number no user got a public number: the number code used to switch the
    // setting on for the rest of the import, so Anna Berg's fax number came in as public.
    [Fact]
    public void WithoutThePhoneNumberNoPublicNumberIsTaken()
    {
        UserNumbers n = Read(Sales, UserNameTemplate.CN, false, false).getUserNumbers("Anna Berg");
        // With the phone flag off, only the fax yields a number. The expected internal fax number
        // 199 matches the last three digits of the fax number read in the first test.
        Assert.Equal(new[] { "", "", "", "199" }, new[] { n.PublicNumber, n.InternalNumber, n.PublicFaxNumber, n.InternalFaxNumber });
    }

    [Fact]
    public void OnlyWithPhoneLeavesThePersonWithoutANumberOut()
    {
        // The same OU read with onlyWithPhone true drops the person who has no phone number.
        Assert.Equal(new[] { "aberg" }, Names(Read(Sales, UserNameTemplate.sAMAccountName, true)));
    }

    [Fact]
    public void ImportingThePeopleOfAnOuLandsThemOnTheServer()
    {
        UserImportManager m = Read(Sales, UserNameTemplate.CN, false);
        // The loop iterates over a copy, so it doesn't depend on whether importUser changes
        // NewUserList.
        foreach (UserEntry user in m.NewUserList.Cast<UserEntry>().ToList())
        {
            string message;
            Assert.True(m.importUser(user, out message), message);
        }

        UserEnum users = TestServer.Login().GetUserEnum();
        // The wildcard name filter lists the stored users so both imported names can be looked up.
        users.ExecuteNameFilter("%", new OrderByList());
        UserEntry anna = users.PrimaryCollection.Cast<UserEntry>().Single(u => u.Name == "Anna Berg");
        Assert.Contains(users.PrimaryCollection.Cast<UserEntry>(), u => u.Name == "Carl Dahl");
        Assert.Equal("anna.berg@example.test", anna.EMailAddr);
        // The fax has its own internal number entry, so the non-fax entry is picked.
        InternalNumberEntry number = anna.InternalNumberEntryCollection.Cast<InternalNumberEntry>().Single(i => !i.IsFaxNumber);
        Assert.Equal("101", number.Number);
        Assert.Equal("+49305550101", number.PublicNumberEntryCollection.Cast<PublicNumberEntry>().Single().Number);
        Assert.Contains("Carl Dahl", m.GenerateReport());
    }

    [Fact]
    public void TheWizardShowsTheUnitsAndListsThePeopleWithTheirNumbers()
    {
        UserImportManager m = Read(Sales, UserNameTemplate.CN, false);
        // With the root moved to the domain, the unit page shows the domain's top-level
        // containers.
        m.UserDirectoryImportTemplate.RootEntry = new DirectoryEntry("LDAP://127.0.0.1:389/dc=example,dc=test");
        using (WizzardForm w = new WizzardForm(m))
        {
            OUSelectionForm units = new OUSelectionForm(w, m);
            UserSelectForm list = new UserSelectForm(w, m);
            w.Add(units);
            w.Add(list);
            // Show creates the pages' controls, so Find can locate the tree by name.
            w.Show();
            TreeView tree = (TreeView)units.Controls.Find("treeView", true)[0];
            Assert.Equal(new[] { "cn=Users", "ou=Sales", "ou=Support" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n));

            // Next moves to the user list page, whose grid is expected to show the queued people
            // with their numbers in row 0.
            w.Next();
            DataGridViewRow anna = ((DataGridView)list.Controls.Find("dataGridViewUserEdit", true)[0]).Rows[0];
            Assert.Equal(new object[] { "Anna Berg", "+49305550101", "101" }, new[] { anna.Cells["NameCol"].Value, anna.Cells["PublicNumberCol"].Value, anna.Cells["InternalNumberCol"].Value });
        }
    }
}
