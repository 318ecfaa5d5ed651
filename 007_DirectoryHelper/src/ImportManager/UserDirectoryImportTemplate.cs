/*
 * Imports users from an LDAP directory into the import manager and keeps the list of LDAP profiles
 * in application settings. The constructor loads the profiles into a table keyed by root DN, and
 * saveLdapProfiles writes the table back as XML. AddDirectoryUsers searches under RootEntry and
 * falls back to a person search when the user search finds nothing. It hands each entry to
 * addDirectoryUser, which picks a display name by UserNameTemplate and copies only the attributes
 * whose import flags are set before calling addUser. Progress goes to the BackgroundWorker as a
 * total first, then as one step per user.
 */
using System;
using System.Collections;
using System.DirectoryServices;
using SWConfigDataSharedLib.Tracing;
using DirectoryHelper.Properties;
using System.Security.Principal;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.PublicNumbers;
using System.Windows.Forms;
using SWConfigDataClientLib.Data;
using SWConfigDataSharedLib.Helpers;
using System.ComponentModel;

namespace DirectoryHelper.ImportManager
{
    public class UserDirectoryImportTemplate
    {

        static STraceInfo ClassTrace = new STraceInfo(TraceModules.AdminConfigImportExport, typeof(UserDirectoryImportTemplate));

        /// <summary>
        /// Each import flag is read by addDirectoryUser. When a flag is false, the matching value
        /// is passed on as an empty string (or a null SID), even if the directory entry has the
        /// attribute.
        /// </summary>
        private bool m_ImportPublicNumber = false;
        private bool m_ImportFaxNumber = false;
        private bool m_bimportMobileNumber = false;
        private bool m_ImportEmailAddress = false;
        private bool m_ImportComment = false;
        private bool m_ImportNTAccount = false;

        private bool m_bforwardToFaxClient = false;

        /// <summary>
        /// Passed unchanged to addUser for every imported user, together with forwardToFaxClient.
        /// </summary>
        private string m_sfaxForwarding = "";      

        // non-user settings
        private DirectoryEntry m_RootEntry;
        /// <summary>
        /// Maps RootDN to LDAPProfile. It is filled once by the constructor and written back only
        /// when saveLdapProfiles is called.
        /// </summary>
        protected Hashtable m_LdapProfiles;
        /// <summary>
        /// Chooses which attributes form the user name in addDirectoryUser. It is not set by the
        /// constructor, so it holds the enum's default value until assigned.
        /// </summary>
        private UserNameTemplate m_UserNameTemplate;

        #region property

        public bool importPublicNumber
        {
            set
            {
                m_ImportPublicNumber = value;
            }
            get
            {
                return m_ImportPublicNumber;
            }
        }
        public bool importFaxNumber
        {
            set
            {
                m_ImportFaxNumber = value;
            }
            get
            {
                return m_ImportFaxNumber;
            }
        }
        public bool importMobileNumber
        {
            set
            {
                m_bimportMobileNumber = value;
            }
            get
            {
                return m_bimportMobileNumber;
            }
        }

        public bool importEmailAddress
        {
            set
            {
                m_ImportEmailAddress = value;
            }
            get
            {
                return m_ImportEmailAddress;
            }
        }
        public bool importComment
        {
            set
            {
                m_ImportComment = value;
            }
            get
            {
                return m_ImportComment;
            }
        }

        public bool importNTAccount
        {
            set
            {
                m_ImportNTAccount = value;
            }
            get
            {
                return m_ImportNTAccount;
            }
        }

        public string faxForwarding
        {
            set
            {
                m_sfaxForwarding = value;
            }
            get
            {
                return m_sfaxForwarding;
            }
        }

        public bool forwardToFaxClient
        {
            set
            {
                m_bforwardToFaxClient = value;
            }
            get
            {
                return m_bforwardToFaxClient;
            }
        }

        public Hashtable LDAPProfiles
        {
            get
            {
                return m_LdapProfiles;
            }
        }


        public DirectoryEntry RootEntry
        {
            get
            {
                return m_RootEntry;
            }
            set
            {
                m_RootEntry = value;
            }
        }

        

        public UserNameTemplate UserNameTemplate
        {
            set
            {
                m_UserNameTemplate = value;
            }
            get
            {
                return m_UserNameTemplate;
            }
        }
        #endregion
        public UserDirectoryImportTemplate()
        {
            initLdapProfiles();
        }

        /// <summary>
        /// Reload makes sure the profiles come from the stored settings rather than from values
        /// cached in memory.
        /// </summary>
        private void initLdapProfiles()
        {
            m_LdapProfiles = new Hashtable();
            DirectoryHelper.Properties.Settings settings = new DirectoryHelper.Properties.Settings();
            settings.Reload();
            LDAPProfile[] profiles = LDAPProfile.fromXML (settings.LdapProviders);
            foreach (LDAPProfile profile in profiles)
            {
                // Hashtable.Add throws on a duplicate or null key, so two stored profiles with the
                // same RootDN make the constructor fail.
                m_LdapProfiles.Add(profile.RootDN, profile);
            }
        }

   
        public void saveLdapProfiles()
        {
            // The array is sized from the table count and filled from Values. The saved order
            // follows the Hashtable's enumeration order, not the order in which profiles were
            // added.
            LDAPProfile [] profiles = new LDAPProfile[m_LdapProfiles.Count];
            int i = 0;
            foreach (LDAPProfile profile in m_LdapProfiles.Values)
            {
                profiles[i++] = profile;
            }
            DirectoryHelper.Properties.Settings settings = new DirectoryHelper.Properties.Settings();
            // Reload before the assignment keeps the other settings as they are on disk, so Save
            // changes only LdapProviders.
            settings.Reload();
            settings.LdapProviders = LDAPProfile.asXML(profiles);
            settings.Save();
        }
        public void AddDirectoryUsers(UserImportManager importManager, BackgroundWorker worker)
        {
            DirectorySearcher directory;

            // With the phone filter, only entries that have a telephoneNumber value are returned.
            if (importManager.ImportOnlyUsersWithPhoneNumber)
            {
                directory = new DirectorySearcher(m_RootEntry, "(&(objectCategory=user)(telephoneNumber=*))");
            }
            else
            {
                directory = new DirectorySearcher(m_RootEntry, "(objectCategory=user)");
            }

            directory.SearchScope = SearchScope.Subtree;
            bool userfound = false;

            // A non-zero PageSize makes the search paged. SizeLimit stops the result at 5000
            // entries.
            directory.SizeLimit = 5000;
            directory.PageSize = 5000;
            // The total comes from this first FindAll. The loop below runs its own FindAll, so the
            // directory is queried twice, and the count passed on for each user is the one from
            // this first result.
            SearchResultCollection col = directory.FindAll();
            // Reports the total with percentage 0. Each user is then reported with percentage -1
            // and a value of 1, the same pattern used by the Excel template.
            worker.ReportProgress(0, col.Count);

            foreach (SearchResult resEnt in directory.FindAll())
            {
                userfound = true;

                //  Getting the single user
                DirectoryEntry de = resEnt.GetDirectoryEntry();
                addDirectoryUser(importManager, de, col.Count);
                worker.ReportProgress(-1, 1);
            }
            // The person search runs only when the user search returned no entries at all. It is
            // not run when some users were found and others were missing.
            if (!userfound)
            {
                if (importManager.ImportOnlyUsersWithPhoneNumber)
                {
                    directory = new DirectorySearcher(m_RootEntry, "(&(objectClass=person)(telephonenumber=*))");
                }
                else
                {
                    directory = new DirectorySearcher(m_RootEntry, "(objectClass=person)");
                }
                directory.SearchScope = SearchScope.Subtree;
                // This second searcher does not set SizeLimit or PageSize, so the
                // DirectorySearcher defaults apply to it.
                col = directory.FindAll();
                worker.ReportProgress(0, col.Count);
                foreach (SearchResult resEnt in directory.FindAll())
                {
                    //  Getting the single user
                    DirectoryEntry de = resEnt.GetDirectoryEntry();

                    addDirectoryUser(importManager, de, col.Count);
                    worker.ReportProgress(-1, 1);
                }
            }
        }

        private void addDirectoryUser(UserImportManager importManager, DirectoryEntry dirUserEntry, int UserCount)
        {
            // cn is read first and is kept when the attributes for the chosen template are missing
            // or the template is some other value. For example, SNGN with sn X and givenname Y
            // gives "X, Y", but with givenname missing the name stays the cn.
            string Name = dirUserEntry.Properties["cn"].Value.ToString();

            switch (m_UserNameTemplate)
            {
                case UserNameTemplate.sAMAccountName:
                    if (dirUserEntry.Properties["sAMAccountName"].Value != null)
                        Name = dirUserEntry.Properties["sAMAccountName"].Value.ToString();
                    break;
                case UserNameTemplate.SN:
                    if (dirUserEntry.Properties["sn"].Value != null)
                        Name = dirUserEntry.Properties["sn"].Value.ToString();
                    break;
                case UserNameTemplate.SNGN:
                    if (dirUserEntry.Properties["sn"].Value != null && dirUserEntry.Properties["givenname"].Value != null)
                        Name = dirUserEntry.Properties["sn"].Value.ToString() + ", " + dirUserEntry.Properties["givenname"].Value.ToString();
                    break;
            }

            string PublicNumber = "";
            if (importPublicNumber)
            {
                if (dirUserEntry.Properties["telephoneNumber"].Value != null)
                    PublicNumber = dirUserEntry.Properties["telephoneNumber"].Value.ToString();
            }
            string FaxNumber = "";
            if (importFaxNumber)
            {
                if (dirUserEntry.Properties["facsimileTelephoneNumber"].Value != null)
                    FaxNumber = dirUserEntry.Properties["facsimileTelephoneNumber"].Value.ToString();
            }

            string mobileNumber = "";
            if (importMobileNumber)
            {
                if (dirUserEntry.Properties["mobile"].Value != null)
                    mobileNumber = dirUserEntry.Properties["mobile"].Value.ToString().Replace(" ", "");
            }

            string Email = "";
            if (importEmailAddress)
            {
                if (dirUserEntry.Properties["mail"].Value != null)
                    Email = dirUserEntry.Properties["mail"].Value.ToString();
            }

            string Comment = "";
            if (importComment)
            {
                if (dirUserEntry.Properties["description"].Value != null)
                    Comment = dirUserEntry.Properties["description"].Value.ToString();
            }

            SecurityIdentifier SID = null;
            // A SID is built only when the NT account flag is set and the entry has
            // samAccountName. The SID itself is read from the objectSID attribute.
            if (importNTAccount)
            {
                if (dirUserEntry.Properties["samAccountName"].Value != null)
                {
                    // Mono's directory client hands an octet string over as the string of its UTF-8 decoded bytes.
                    object EntrySIDValue = dirUserEntry.Properties["objectSID"].Value;
                    // The binary SID is used directly when the value is a byte array. Otherwise
                    // the string form is turned back into bytes as described above, and the SID is
                    // parsed from offset 0.
                    byte[] EntrySID = EntrySIDValue as byte[] ?? System.Text.Encoding.UTF8.GetBytes(Convert.ToString(EntrySIDValue));
                    SID = new SecurityIdentifier(EntrySID, 0);
                }
            }

            // UserCount passes the search total for every user. The mobile flag is true only when
            // a non-empty mobile number was read, so entries without one are added with it off.
            importManager.addUser(Name, "", true, PublicNumber, "", FaxNumber, "", faxForwarding, forwardToFaxClient, SID, Email, Comment,
                true, "", "", false, UserCount, false, "", "", "", true, false, !string.IsNullOrEmpty(mobileNumber), mobileNumber, 0, 0, 0, "", importManager.DefaultInitialPasswordExpiration, SWConfigDataClientLib.Proxies.Users.PasswordPolicyEnabled.UseSystemSetting);
        }

    }
}
