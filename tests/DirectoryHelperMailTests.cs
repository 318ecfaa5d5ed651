/*
 * Checks welcome mails and template-user settings during an import of generated test users.
 * StartSink runs a minimal SMTP listener on a loopback port on a background thread and stores each
 * received message's commands and data in mails. Start creates a new store whose mail server is
 * the given port and builds the manager the way the program does. Import fills the generation
 * template, queues the users, imports each one and returns the per-user results. The failure test
 * briefly binds a port and then frees it, so nothing listens where the mail server points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DirectoryHelper;
using DirectoryHelper.ImportManager;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies.Files;
using SWConfigDataClientLib.Proxies.Users;
using Xunit;

// 007 issue 8: the welcome mail and the template user of an import, against a fresh stand-in store whose
// global configuration names the SMTP sink below as mail server (seed: 2 Alice Miller owns Alice greeting.wav).
public class DirectoryHelperMailTests : IDisposable
{
    /// <summary>
    /// Set by Start, which each test calls directly or through StartSink.
    /// </summary>
    string store;
    /// <summary>
    /// Port 0 lets the system choose a free port; it is read back from LocalEndpoint after Start.
    /// </summary>
    readonly TcpListener sink = new TcpListener(IPAddress.Loopback, 0);
    /// <summary>
    /// Filled by the sink thread under a lock and read by the tests after the import has returned.
    /// </summary>
    readonly List<string> mails = new List<string>();
    LibManager lib;
    UserImportManager manager;

    public void Dispose()
    {
        // Stopping the listener makes a pending AcceptTcpClient throw SocketException, which ends
        // the sink thread.
        sink.Stop();
        File.Delete(store);
    }

    // A store whose mail server is the given port on this machine, and the manager as Program.Main sets it up.
    void Start(int port)
    {
        store = TestServer.NewStore(data => data.GlobalConfig.MailServer = "127.0.0.1:" + port);
        lib = TestServer.Login();
        manager = Program.CreateImportManager(lib);
        // Internal numbers must be created, because the welcome mail reports them.
        manager.UserDefaultValues.createInternal = true;
    }

    // The SMTP sink: accepts messages and keeps each one's envelope and data.
    void StartSink()
    {
        sink.Start();
        // A background thread doesn't keep the test process alive after the run.
        new Thread(() =>
        {
            try
            {
                // Serves one connection at a time, each one until QUIT or until the client closes.
                while (true)
                    using (TcpClient client = sink.AcceptTcpClient())
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        string mail = "", line;
                        writer.WriteLine("220 sink");
                        // Every command line is recorded into the message text, and each command
                        // other than DATA gets "250 ok".
                        while ((line = reader.ReadLine()) != null && !line.StartsWith("QUIT"))
                        {
                            mail += line + "\n";
                            if (line != "DATA") { writer.WriteLine("250 ok"); continue; }
                            writer.WriteLine("354 go on");
                            // The message body runs until a line holding only ".", and is appended
                            // to the same text as its envelope.
                            while ((line = reader.ReadLine()) != ".")
                                mail += line + "\n";
                            lock (mails) mails.Add(mail);
                            // Resetting lets a second message on the same connection start with
                            // its own envelope.
                            mail = "";
                            writer.WriteLine("250 ok");
                        }
                        writer.WriteLine("221 bye");
                    }
            }
            catch (SocketException) { }
        }) { IsBackground = true }.Start();
        // The port is known only once the listener has started, so the store is created after it.
        Start(((IPEndPoint)sink.LocalEndpoint).Port);
    }

    // The test-user source as the wizard runs it: the defaults page reads the list, the import page imports it.
    List<bool> Import(int users, bool withEMail)
    {
        UserGenerationTemplate template = manager.UserGenerationTemplate;
        template.NamePrefix = "New";
        template.FirstPostfix = 1;
        template.NumberNewUsers = users;
        template.GenerateNumber = true;
        template.NumberPrefix = "+4930123";
        // With prefix +4930123 and first postfix 250, user i gets public number +4930123(249+i)
        // and internal number 249+i, so user 1 gets 250.
        template.FirstNumberPostFix = 250;
        template.FaxNumberPostFixIsEmpty = true;
        template.AssignUserEmailAddress = withEMail;
        template.UserEmailPrefix = "new";
        template.UserEmailFirstPostfix = 1;
        template.UserEmailDomain = "@example.com";
        manager.ImportSource = UserImportManager.ImportSources.Test;
        manager.clearNewUsers();
        template.AddUsers(manager, new BackgroundWorker { WorkerReportsProgress = true });
        string message;
        // Results are collected before clearSuccessfullyImported runs; failed users stay in
        // NewUserList afterwards.
        List<bool> results = manager.NewUserList.ToList().Select(u => manager.importUser(u, out message)).ToList();
        manager.clearSuccessfullyImported();
        return results;
    }

    [Fact]
    public void ImportWithNotificationSendsOneWelcomeMailPerUser()
    {
        StartSink();
        manager.emailNotification = true;
        Assert.Equal(new[] { true, true }, Import(2, true));

        Assert.Equal(2, mails.Count);
        for (int i = 1; i <= 2; i++)
        {
            UserEntry user = TestServer.User("New" + i);
            // Each mail is matched to its user by the RCPT TO recipient.
            string mail = mails.Single(m => m.Contains("RCPT TO:<new" + i + "@example.com>"));
            Assert.Contains("MAIL FROM:<pbx@example.com>", mail);
            Assert.Contains("Hello New" + i + ",", mail);
            // For i = 2 this expects internal number 251.
            Assert.Contains("Internal number: " + (249 + i), mail);
            Assert.Contains("Public number: +4930123" + (249 + i), mail);
            Assert.Contains("Phone PIN: " + user.LanPhonePin, mail);
        }
    }

    [Fact]
    public void FailedWelcomeMailFailsAndRemovesTheUser()
    {
        // Binding and then releasing yields a port where nothing listens, so sending the welcome
        // mail fails.
        sink.Start();
        int closedPort = ((IPEndPoint)sink.LocalEndpoint).Port;
        sink.Stop();
        Start(closedPort);
        manager.emailNotification = true;

        Assert.Equal(new[] { false }, Import(1, true));
        Assert.Null(TestServer.User("New1"));
        Assert.Empty(manager.SuccessfullyImportedUserEntries);
        Assert.Equal("New1", manager.NewUserList.Single().Name);
    }

    [Fact]
    public void TemplateUserGivesSettingsAndCopiesOfItsAnnouncements()
    {
        // Port 25 only fills the store's mail server; this test doesn't switch emailNotification
        // on.
        Start(25);
        // User id 2 is the seed user that owns the greeting file.
        manager.SetDefaultUser(2);
        manager.UserDefaultValues.CopyCallRoutingsAndAnnouncements = true;
        Assert.Equal(new[] { true }, Import(1, false));

        UserEntry alice = TestServer.User("Alice Miller"), user = TestServer.User("New1");
        // 20 comes from the template user; in the Excel test, a user imported without a template
        // got 60.
        Assert.Equal(20, user.FwdOnNoAnswerTimeout);
        Assert.Equal(alice.GetUserConfigData(), user.GetUserConfigData());
        Assert.Equal("Alice greeting.wav", user.VoiceMailFile);
        FilesFacade files = lib.GetFilesFacade();
        // The "%" pattern lists all of the new user's files, and Single asserts that exactly one
        // copy exists.
        FileListEntry copy = files.GetFileList("%", FileScope.User, null, null, user.UserID, false).Single();
        FileListEntry original = files.GetFileList("Alice greeting.wav", FileScope.User, null, null, alice.UserID, false).Single();
        Assert.Equal("Alice greeting.wav", copy.Name);
        // Copy and original are compared by their file contents, not only by name.
        Assert.Equal(files.GetIpPbxFileBuffer(original), files.GetIpPbxFileBuffer(copy));
    }
}
