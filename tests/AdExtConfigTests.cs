/*
 * Drives the registrar's Check, Add and Remove actions against a directory server on the local
 * host, and compares display-specifier values before and after them. Snapshot reads every
 * attribute listed in Places for the 409 and 407 language containers, so a test takes a seed
 * snapshot first and compares against it after Remove. The Add helper creates child entries, which
 * lets one test build an incomplete language container and then delete it in a finally block. The
 * last test calls the program's entry point by reflection, with Console.Out redirected, and
 * captures the usage text.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using IPPbxAdExtConfig;
using Xunit;

// 003 + 005 against the directory stand-in (stubs/ldap/start.sh, run under stubs/ldap/with-hosts.sh).
public class AdExtConfigTests
{
    /// <summary>
    /// Each language container sits directly under this DN, and Values builds
    /// "cn=&lt;object&gt;,cn=&lt;language&gt;," in front of it.
    /// </summary>
    const string Specifiers = "cn=DisplaySpecifiers,cn=Configuration,dc=example,dc=test";

    // Object, attribute and CLSID of each value the registrar writes into every language container.
    static readonly string[][] Places =
    {
        new[] { "user-display", "createWizardExt", "{f8e555a5-4c00-11d3-80bc-00105a653379}" },
        new[] { "user-display", "adminPropertyPages", "{f8e555a6-4c00-11d3-80bc-00105a653379}" },
        new[] { "DS-UI-Default-Settings", "dsUIAdminNotification", "{f8e555a7-4c00-11d3-80bc-00105a653379}" },
        new[] { "container-display", "adminContextMenu", "{f8e555a8-4c00-11d3-80bc-00105a653379}" },
        new[] { "organizationalUnit-Display", "adminContextMenu", "{f8e555a8-4c00-11d3-80bc-00105a653379}" },
        new[] { "domainDNS-Display", "adminContextMenu", "{f8e555a8-4c00-11d3-80bc-00105a653379}" },
    };

    /// <summary>
    /// Binds to object place[0] in the given language container and reads attribute place[1]. It
    /// returns the values as sorted strings, so comparisons don't depend on the order the directory
    /// returns them in, and an absent attribute gives an empty list.
    /// </summary>
    static List<string> Values(string language, string[] place)
    {
        using (DirectoryEntry e = new DirectoryEntry("LDAP://127.0.0.1:389/cn=" + place[0] + ",cn=" + language + "," + Specifiers))
            return e.Properties[place[1]].Cast<object>().Select(o => o.ToString()).OrderBy(s => s).ToList();
    }

    static Dictionary<string, List<string>> Snapshot()
    {
        Dictionary<string, List<string>> d = new Dictionary<string, List<string>>();
        // Only 409 and 407 are snapshotted, giving 12 keys such as
        // "409/user-display/createWizardExt". The extra 40c container of the second test is not
        // part of the comparison.
        foreach (string language in new[] { "409", "407" })
            foreach (string[] place in Places)
                d[language + "/" + place[0] + "/" + place[1]] = Values(language, place);
        return d;
    }

    static DirectoryEntry Add(DirectoryEntry parent, string cn, string objectClass)
    {
        // Children.Add only prepares the entry, and CommitChanges writes it; objectClass and cn
        // are set explicitly before that.
        DirectoryEntry child = parent.Children.Add("cn=" + cn, objectClass);
        child.Properties["objectClass"].Value = objectClass;
        child.Properties["cn"].Value = cn;
        child.CommitChanges();
        return child;
    }

    [Fact]
    public void CheckAddRemoveOnTheDirectory()
    {
        IPPbxAdExtRegistrar registrar = new IPPbxAdExtRegistrar();
        Dictionary<string, List<string>> seed = Snapshot();
        // Check must be false before Add, which means the seed must hold no registration.
        Assert.False(registrar.Process(IPPbxAdExtRegistrar.ProcessAction.Check));

        Assert.True(registrar.Process(IPPbxAdExtRegistrar.ProcessAction.Add));
        Assert.True(registrar.Process(IPPbxAdExtRegistrar.ProcessAction.Check));
        foreach (string language in new[] { "409", "407" })
            foreach (string[] place in Places)
            {
                List<string> before = seed[language + "/" + place[0] + "/" + place[1]];
                // Values have the form "index,CLSID", and the expected new index is the highest
                // existing index plus one. For example, ["1,{a}","3,{b}"] gives 4. An empty
                // attribute gives 0+1 = 1 through DefaultIfEmpty.
                int n = before.Select(s => int.Parse(s.Split(',')[0])).DefaultIfEmpty(0).Max() + 1;
                // The expected list is sorted the same way Values sorts, so Equal compares element
                // by element.
                Assert.Equal(before.Concat(new[] { n + "," + place[2] }).OrderBy(s => s), Values(language, place));
            }

        // Remove's return value isn't asserted; restoration is checked by comparing the whole
        // snapshot with the seed.
        registrar.Process(IPPbxAdExtRegistrar.ProcessAction.Remove);
        Assert.Equal(seed, Snapshot());
    }

    // A language container that lacks most of the six objects: Check and Add report false instead of
    // throwing, and Remove still cleans the complete containers.
    [Fact]
    public void AContainerWithoutTheObjectsIsNotRegistered()
    {
        IPPbxAdExtRegistrar registrar = new IPPbxAdExtRegistrar();
        Dictionary<string, List<string>> seed = Snapshot();
        using (DirectoryEntry specifiers = new DirectoryEntry("LDAP://127.0.0.1:389/" + Specifiers))
        {
            DirectoryEntry language = Add(specifiers, "40c", "container");
            Add(language, "user-display", "displaySpecifier");
            try
            {
                Assert.False(registrar.Process(IPPbxAdExtRegistrar.ProcessAction.Check));
                Assert.False(registrar.Process(IPPbxAdExtRegistrar.ProcessAction.Add));
                registrar.Process(IPPbxAdExtRegistrar.ProcessAction.Remove);
                Assert.Equal(seed, Snapshot());
            }
            finally
            {
                // DeleteTree removes the container and its child, so later tests see the original
                // layout.
                language.DeleteTree();
            }
        }
    }

    [Theory]
    [InlineData("/?", false)]
    [InlineData("/x", true)]
    public void MainAnswersHelpAndWrongArgumentWithUsage(string arg, bool wrong)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // Main takes string[], so the argument array is wrapped once more in object[] for
            // Invoke.
            typeof(IPPbxAdExtRegistrar).Assembly.EntryPoint.Invoke(null, new object[] { new[] { arg } });
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Contains("Usage: IpPbxAdExtConfig [/r|/u|/v]", output.ToString());
        // "/?" must print the usage alone, and "/x" must print the usage plus the wrong-argument
        // line.
        Assert.Equal(wrong, output.ToString().Contains("*** Wrong argument. ***"));
    }
}
