using System;
using System.ComponentModel;
using System.Linq;
using DirectoryHelper.ImportManager;
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Util;
using Xunit;

// 007's Excel path after the workbook step (which needs the Windows OLE DB provider): the rows as
// ExcelImportForm hands them to UserExcelImportTemplate.AddUser, then DefaultValuesForm's AddExcelUsers
// and the import, against a fresh stand-in store (the seed plus a second feature profile, id 6).
public class DirectoryHelperExcelTests
{
    // Main's manager; ExcelImportForm.onShow's template with the flags its onNext sets for the mapped columns.
    static UserImportManager Manager()
    {
        TestServer.NewStore(d => d.Profiles.Add(new ProfileEntry { ProfileID = 6, Name = "Premium features", Kind = ProfileKind.Feature }));
        UserImportManager m = DirectoryHelper.Program.CreateImportManager(TestServer.Login());
        m.ImportSource = UserImportManager.ImportSources.Excel;
        UserExcelImportTemplate t = m.UserExcelImportTemplate = new UserExcelImportTemplate(m);
        t.EmailAddress = t.importPublicNumber = t.importInternalNumber = t.DefaultUser = t.CallPermissionProfile = t.FeatureProfile = true;
        m.UserDefaultValues.importPublic = true;
        return m;
    }

    static void Row(UserImportManager m, string name, string number, string internalNumber, string email, string templateUser, string profile, string featureProfile)
    {
        m.UserExcelImportTemplate.AddUser(name, "", number, internalNumber, "", "", "", "", email, "", "", "", "", "", "", "", "", "", templateUser, profile, featureProfile, "");
    }

    // DefaultValuesForm.onNext with the page's choices: call permission "Internal calls only" (2), no mail,
    // no internal numbers made from public ones (the sheet's internal-number column is mapped).
    static void AddExcelUsers(UserImportManager m)
    {
        m.UserDefaultValues.ProfileID = 2;
        m.UserDefaultValues.DigitsOfInternalNumber = 0;
        m.emailNotification = false;
        m.clearNewUsers();
        m.UserExcelImportTemplate.AddExcelUsers(m, new BackgroundWorker { WorkerReportsProgress = true });
    }

    [Fact]
    public void RowsAreQueuedWithTheirValuesAndImportedToTheServer()
    {
        UserImportManager m = Manager();
        Row(m, " Carla Diaz ", "+49 30 123 250", "250", "carla.diaz@example.com", "Alice Miller", "UNRESTRICTED", "premium features");
        Row(m, "Dan Eck", "+4930123251", "251", "", "", "No such profile", "No such profile");
        AddExcelUsers(m);

        UserEntry carla = m.NewUserList.Single(u => u.Name == "Carla Diaz");
        Assert.Equal(new object[] { "carla.diaz@example.com", 1, 6, 20 }, new object[] { carla.EMailAddr, carla.ProfileID, carla.FeatureProfileID, carla.FwdOnNoAnswerTimeout });
        UserEntry dan = m.NewUserList.Single(u => u.Name == "Dan Eck");
        Assert.Equal(new[] { 2, 3, 60 }, new[] { dan.ProfileID, dan.FeatureProfileID, dan.FwdOnNoAnswerTimeout });
        Assert.Equal(new[] { "+4930123250", "250" }, new[] { m.getUserNumbers("Carla Diaz").PublicNumber, m.getUserNumbers("Carla Diaz").InternalNumber });

        foreach (UserEntry user in m.NewUserList.ToList())
        {
            string message;
            Assert.True(m.importUser(user, out message), message);
        }
        UserEntry stored = TestServer.User("Carla Diaz");
        Assert.Equal(new object[] { "carla.diaz@example.com", 1, 6 }, new object[] { stored.UserEmailAddressesEntryCollection.Single().Address, stored.ProfileID, stored.FeatureProfileID });
        Assert.Equal(TestServer.User("Alice Miller").GetUserConfigData(), stored.GetUserConfigData());
        InternalNumberEntry number = stored.InternalNumberEntryCollection.Single();
        Assert.Equal(new[] { "250", "+4930123250" }, new[] { number.Number, number.PublicNumberEntryCollection.Single().Number });
        Assert.Equal(new[] { 2, 3 }, new[] { TestServer.User("Dan Eck").ProfileID, TestServer.User("Dan Eck").FeatureProfileID });
    }

    // A row with a template user used to empty the manager's list of existing users, so a later row named
    // like an existing user was queued (and refused by the server at import) instead of skipped.
    [Fact]
    public void ARowNamedLikeAnExistingUserIsSkippedAfterARowWithATemplateUser()
    {
        UserImportManager m = Manager();
        Row(m, "Carla Diaz", "+4930123250", "250", "", "Alice Miller", "", "");
        Row(m, "Bob Smith", "+4930123252", "252", "", "", "", "");
        AddExcelUsers(m);
        Assert.Equal(new[] { "Carla Diaz" }, m.NewUserList.Select(u => u.Name));
    }
}
