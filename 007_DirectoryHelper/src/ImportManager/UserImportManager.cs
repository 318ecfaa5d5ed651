/*
 * Collects new phone system users in memory, then writes each one to the configuration server and
 * reports the outcome. addUser fills a UserEntry from import data and defaults, checks its name
 * against existingUsersEnum and the pending userEnum list, and records the user's numbers in
 * userNumbersTable and mailbox in calendarAccessMailboxes, both keyed by user name. importUser
 * later clones a pending entry, attaches those numbers, and writes it through userImportEnum. It
 * then adds files, an avatar, fax settings and a welcome mail, and on any exception removes the
 * partly written user again. existingUsersEnum is shared by the duplicate checks, default-user
 * loading and the listing methods, so each filter run on it changes what the others see.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Security.Cryptography;

using DirectoryHelper.Helper;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.Admin;
using SWConfigDataClientLib.Proxies;
using SWConfigDataClientLib.Proxies.Groups;
using SWConfigDataClientLib.Proxies.Files;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Proxies.PhoneClient;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.PublicNumbers;
using SWConfigDataClientLib.Proxies.FaxClient;
using SWConfigDataClientLib.Util;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Helpers;
using SWConfigDataSharedLib.Tracing;
using System.Windows.Forms;
using DirectoryHelper.Helper.ExceptionHandling;
using CommonLoginLib;
using SWConfigDataSharedLib;

namespace DirectoryHelper.ImportManager
{
    /// <summary>
    /// Holds the state of one import session. userNumbersTable, calendarAccessMailboxes and
    /// defaultUsers are keyed by user name, and addUser refuses a name that is already stored or
    /// already pending before it records the user.
    /// </summary>
    public class UserImportManager
    {
        /// <summary>
        /// Lays out rows of text cells as space-padded columns for GenerateReport; each column is
        /// as wide as its longest non-empty cell across all added rows, plus one space.
        /// </summary>
        private class ReportLines : IEnumerable
        {
            /// <summary>
            /// One width per column, each starting at 0; the constructor fixes how many columns
            /// there are.
            /// </summary>
            private List<int> maxLengthEntries = new List<int>();
            /// <summary>
            /// Rows in the order they were added; a null row stands for a separator line.
            /// </summary>
            private List<string[]> lines = new List<string[]>();

            public ReportLines(int entries)
            {
                for (int i = 0; i < entries; i++)
                    maxLengthEntries.Add(0);
            }

            /// <summary>
            /// A row may have fewer cells than there are columns, but a longer array throws
            /// ArgumentOutOfRangeException when its extra cells index maxLengthEntries.
            /// </summary>
            public void AddLine(string[] entries)
            {
                lines.Add(entries);
                // Null or empty cells leave the width unchanged, so a column whose cells are all
                // empty stays 0 wide and prints as a single space.
                for (int i = 0; i < entries.Length; i++)
                    if (!string.IsNullOrEmpty(entries[i]))
                        maxLengthEntries[i] = Math.Max(maxLengthEntries[i], entries[i].Length);
            }

            /// <summary>
            /// Adds a dashed line that spans every column at its final width.
            /// </summary>
            public void AddSeperator()
            {
                lines.Add(null);
            }

            /// <summary>
            /// Widths are read only while enumerating, so every row, including rows added before
            /// wider ones, is padded to the final widths. Each yielded string ends with one space
            /// after its last column.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                foreach (string[] line in lines)
                {
                    StringBuilder builder = new StringBuilder();
                    if (line == null)
                    {
                        // For column widths 4 and 6 the separator reads "---- ------ ".
                        for (int i = 0; i < maxLengthEntries.Count; i++)
                        {
                            builder.Append('-', maxLengthEntries[i]);
                            builder.Append(' ');
                        }
                    }
                    else
                    {
                        for (int i = 0; i < line.Length; i++)
                        {
                            // An empty cell becomes width + 1 spaces so the columns after it stay
                            // aligned.
                            if (string.IsNullOrEmpty(line[i]))
                                builder.Append(' ', maxLengthEntries[i] + 1);
                            else
                            {
                                builder.Append(line[i]);
                                // With a column width of 7, the cell "Alice" gets 7 - 5 + 1 = 3
                                // trailing spaces, giving "Alice   ".
                                builder.Append(' ', maxLengthEntries[i] - line[i].Length + 1);
                            }

                        }
                    }
                    yield return builder.ToString();
                }
            }
        }

        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.ModuleUser, typeof(UserImportManager));
        protected SWConfigDataClientLib.LibManager libManager;       
        protected string resultString;
        protected SBaseException resultException;
        /// <summary>
        /// Pending new users built by addUser and exposed as NewUserList; importUser writes clones
        /// of these entries through userImportEnum instead of writing this list.
        /// </summary>
        protected UserEnum userEnum;
        /// <summary>
        /// Staging list that importUser empties and refills with the single user it is writing, so
        /// index 0 and MoveFirst refer to that user.
        /// </summary>
        protected UserEnum userImportEnum;
        /// <summary>
        /// Users already stored on the server, as loaded by the latest filter run on it; the name
        /// and PIN duplicate checks in addUser only see what that filter loaded.
        /// </summary>
        protected UserEnum existingUsersEnum;
        protected PhoneClientFacade phoneClientFacade;
        protected InternalNumberEnum internalNumberEnum;
        protected PublicNumberEnum publicNumberEnum;
        protected LocationEnum locationEnum;
        protected NumberRangeAdminViewPrimaryCollection numberRanges;
        /// <summary>
        /// Server-side copies of every user imported in this session; GenerateReport reads them.
        /// </summary>
        protected List<UserEntry> successfullImported;
        /// <summary>
        /// The pending userEnum entries imported since the last clearSuccessfullyImported call,
        /// kept so they can be taken out of the pending list.
        /// </summary>
        protected List<UserEntry> lastSuccessfillyImported;
        protected GroupEnum everyoneGroupEnum;
        protected bool importOnlyUsersWithPhoneNumber;       
        protected UserDefaultValues userDefaultValues;
        protected ValueListCollection valueListCollection;
        /// <summary>
        /// Maps a user name to the UserNumbers built for it in addUser; importUser and
        /// GenerateReport look numbers up here by name.
        /// </summary>
        protected Hashtable userNumbersTable;

        /// <summary>
        /// For adding avatar image
        /// </summary>
        protected string m_sAvatarBitmapPath;
        /// <summary>
        /// When set, importUser creates a new random bitmap for every user within the four size
        /// limits below and stores its path in m_sAvatarBitmapPath.
        /// </summary>
        protected bool m_bGenerateRandomAvatar;
        protected int m_iAvatarBitmapMaxWidth;
        protected int m_iAvatarBitmapMaxHeight;
        protected int m_iAvatarBitmapMinWidth;
        protected int m_iAvatarBitmapMinHeight;
        /// <summary>
        /// The fax forwarding settings are static, so all instances share them and they keep their
        /// values from one instance to the next.
        /// </summary>
        protected static string m_sFaxForwarding;

        /// <summary>
        /// The members have the values 0, 1 and 2, which are cast to short and stored as
        /// FaxForwardingEntry.Type.
        /// </summary>
        private enum FaxForwardingType { ForwardToFaxClient, ForwardToMail, ForwardToPrinter };
        protected static bool m_bForwardToFaxClient = false;
        protected static bool m_bForwardToFaxClientEnabled = false;
        protected static bool m_bFaxForwardingEnabled = false;

        /// <summary>
        /// Keyed by user name; each value pairs a mailbox name with whether the server returned a
        /// mailbox ID for it.
        /// </summary>
        public Dictionary<string, KeyValuePair<string, bool>> calendarAccessMailboxes;

        // Define settings
        internal DirectoryHelper.Properties.Settings Settings;

        /// <summary>
        /// addUser uses this as the first AutoLogin value, and later settings in that method
        /// replace it.
        /// </summary>
        public bool allowLanPhone;
        public bool generatePIN;
        /// <summary>
        /// When true, importUser mails a welcome message after a successful write, and a failed
        /// send makes that import fail.
        /// </summary>
        public bool emailNotification;
        public string DefaultLanPhonePIN;
        public string protocol;
        public int ImportRun;
        /// <summary>
        /// With Test, importUser also writes local fax client settings for users that forward faxes
        /// to the fax client.
        /// </summary>
        public ImportSources ImportSource;
        private Random random;

        public UserDefaultValues UserDefaultValues
        {
            get { return this.userDefaultValues; }
        }

        internal string AvatarBitmapPath
        {
            set { this.m_sAvatarBitmapPath = value; }
        }

        internal bool GenerateRandomAvatar
        {
            set { this.m_bGenerateRandomAvatar = value; }
        }

        internal int AvatarBitmapMaxWidth
        {
            set { this.m_iAvatarBitmapMaxWidth = value; }
        }

        internal int AvatarBitmapMaxHeight
        {
            set { this.m_iAvatarBitmapMaxHeight = value; }
        }

        internal int AvatarBitmapMinWidth
        {
            set { this.m_iAvatarBitmapMinWidth = value; }
        }

        internal int AvatarBitmapMinHeight
        {
            set { this.m_iAvatarBitmapMinHeight = value; }
        }

        /// <summary>
        /// Inside addUser this name refers to the parameter of the same name, so that method
        /// changes only its parameter and never calls this setter.
        /// </summary>
        internal bool forwardToFaxClient
        {
            set { m_bForwardToFaxClient = value; }
        }

        internal bool forwardToFaxClientEnabled
        {
            set { m_bForwardToFaxClientEnabled = value; }
        }


        /// <summary>
        /// As with forwardToFaxClient, the addUser parameter named faxForwarding hides this setter
        /// inside that method.
        /// </summary>
        internal string faxForwarding
        {
            set { m_sFaxForwarding = value; }
        }

        internal bool faxForwardingEnabled
        {
            set { m_bFaxForwardingEnabled = value; }
        }

        UserGenerationTemplate m_UserGenerationTemplate;
        public UserGenerationTemplate UserGenerationTemplate
        {
            get { return m_UserGenerationTemplate; }
            set { m_UserGenerationTemplate = value; }
        }

        UserDirectoryImportTemplate m_UserDirectoryImportTemplate;
        public UserDirectoryImportTemplate UserDirectoryImportTemplate
        {
            get { return m_UserDirectoryImportTemplate; }
            set { m_UserDirectoryImportTemplate = value; }
        }

        UserExcelImportTemplate m_UserExcelImportTemplate;
        public UserExcelImportTemplate UserExcelImportTemplate
        {
            get { return m_UserExcelImportTemplate; }
            set { m_UserExcelImportTemplate = value; }
        }


        /// <summary>
        /// Returns a sortable copy of the existing users that are currently loaded; they are
        /// ordered by name only when the load happens here.
        /// </summary>
        public UserEntrySortableCollection ExisitingUsers
        {
            get
            {
                OrderByList listOrderBy = new OrderByList();
                listOrderBy.Add(new OrderBy("Name"));
                // All users are loaded only when nothing is loaded yet, so a result left by
                // GetExisitingUsersWithPrefix or SetDefaultUser is returned unchanged.
                if (existingUsersEnum.PrimaryCollection.Count == 0)
                    existingUsersEnum.ExecuteNameFilter("%", listOrderBy);
                return existingUsersEnum.PrimaryCollection.CreateSortableFilterCollection();
            }
        }

       
        /// <summary>
        /// 
        /// Constructor
        /// Creates new instance of UserImportManagerClass
        /// 
        /// </summary>
        /// <param name="LibManager">LibManager</param>
        public UserImportManager(LibManager LibManager)
        {
            Settings = new DirectoryHelper.Properties.Settings();

            userNumbersTable = new Hashtable();
            this.libManager = LibManager;
            // Existing, pending and staging users each get their own GetUserEnum result, which
            // keeps the three lists apart.
            existingUsersEnum = libManager.GetUserEnum();
            userEnum = libManager.GetUserEnum();
            phoneClientFacade = libManager.GetPhoneClientFacade();
            userImportEnum = libManager.GetUserEnum();
            internalNumberEnum = libManager.GetInternalNumberEnum();
            publicNumberEnum = libManager.GetPublicNumberEnum();
            locationEnum = libManager.GetLocationEnum();
            everyoneGroupEnum = libManager.GetGroupEnum();
            // Locations and the everyone group are loaded once here for the later lookups in
            // addUser and isEveryoneGroup.
            locationEnum.ExecuteAllFilter(new OrderByList());
            everyoneGroupEnum.ExceuteEveryoneGroupFilter(true, new OrderByList());
            this.successfullImported = new List<UserEntry>();
            this.lastSuccessfillyImported = new List<UserEntry>();
            this.calendarAccessMailboxes = new Dictionary<string, KeyValuePair<string, bool>>();
            this.protocol = "";
            this.allowLanPhone = true;
            this.generatePIN = true;
            this.emailNotification = true;
            this.DefaultLanPhonePIN = "";

            this.random = new Random();
            canonicalDialUserEnum = libManager.GetUserEnum();
            m_AdminFacade = libManager.GetAdminFacade();
            canonicalDialUser = null;

            // A single call fetches the four value lists that the Profiles, FeatureProfiles,
            // Locations and Groups properties return.
            valueListCollection = userEnum.getValueLists(ValueLists.Features | ValueLists.Groups | ValueLists.LocationMultiCell | ValueLists.Profiles);

            userDefaultValues = new UserDefaultValues();
            GlobalConfigItems items = libManager.GetGlobalConfigItems();
            // The profile defaults come from the server's global config; both digit counts start
            // at 3, and callers can change them through the UserDefaultValues property.
            userDefaultValues.FeatureProfileID = items.DefaultFeatureProfileID;
            userDefaultValues.AdminProfileID = items.DefaultAdminProfileID;
            userDefaultValues.ProfileID = items.DefaultCallAccessProfileID;
            userDefaultValues.DigitsOfInternalNumber = 3;
            userDefaultValues.DigitsOfInternalFaxNumber = 3;

            // The config items object is released once its three profile IDs have been copied.
            items.FreeForReuse();
            GlobalConfigEntry globalConfigEntry = libManager.GetGlobalConfigEntry();
            // True when the server's default initial password expiration is greater than zero.
            DefaultInitialPasswordExpiration = globalConfigEntry.DefaultInitialPasswordExpiration > 0;
        }

        /// <summary>
        /// Returns null for a name that addUser never recorded, because a Hashtable yields null for
        /// a missing key.
        /// </summary>
        public UserNumbers getUserNumbers(string name)
        {
            return (UserNumbers) userNumbersTable[name];
        }

        /// <summary>
        /// Keeps a user's numbers and calendar access mailbox under its new name.
        /// </summary>
        public void renameUser(string oldName, string newName)
        {
            // If oldName has no numbers entry, null is stored under newName; if it has no mailbox
            // entry, the dictionary throws KeyNotFoundException. The entries under oldName stay in
            // place.
            userNumbersTable[newName] = userNumbersTable[oldName];
            calendarAccessMailboxes[newName] = calendarAccessMailboxes[oldName];
        }

        /// <summary>
        /// Returns true only for IDs that the constructor's everyone-group filter loaded. An
        /// unknown ID makes GetObjectByPrimaryKey throw SArgumentException, which is read here as
        /// false; other exceptions pass to the caller.
        /// </summary>
        public bool isEveryoneGroup(int GroupID)
        {
            try
            {
                everyoneGroupEnum.GetObjectByPrimaryKey(GroupID);
                return true;
            }
            catch (SArgumentException)
            {
                return false;
            }
        }

        /// <summary>
        /// Drops all pending users and their numbers, then reloads every existing user so the next
        /// batch's duplicate checks include users written in the meantime. Calendar mailboxes and
        /// default-user mappings are kept.
        /// </summary>
        public void clearNewUsers()
        {
            userNumbersTable.Clear();
            userEnum.Clear();
            existingUsersEnum.Clear();
            existingUsersEnum.ExecuteNameFilter("%", new OrderByList());
        }

        /// <summary>
        /// Fetched once and cached for the lifetime of this instance, so later changes on the
        /// server are not seen here.
        /// </summary>
        public NumberRangeAdminViewPrimaryCollection GetAllNumberRanges()
        {
            if (numberRanges == null)
            {
                AdminFacade adminFacade = libManager.GetAdminFacade();
                numberRanges = adminFacade.GetNumberRangeAdminView1();
                adminFacade.FreeForReuse();
            }
            return numberRanges;
        }

        /// <summary>
        /// Returns a value from 0 to maxValue - 1 drawn from the cryptographic generator. maxValue
        /// must be positive, because zero makes the modulo throw DivideByZeroException. For
        /// maxValue 9999 and a random word of 20005, the result is 20005 % 9999 = 7.
        /// </summary>
        private static int NextSecureNumber(int maxValue)
        {
            byte[] buffer = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(buffer);
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
        }

        /// <summary>
        /// Builds one pending user from import data and adds it to userEnum, unless its name
        /// already exists on the server or in the pending list. Later steps overwrite earlier ones,
        /// and for the fields it copies the default user's values win over the imported ones.
        /// </summary>
        public void addUser(string name, string password, bool generatePublicNumber, String number, String internalNumber, String faxnumber, String internalFaxNumber, String faxForwarding, bool forwardToFaxClient, System.Security.Principal.SecurityIdentifier NTAccountSID, String EMailAddr, String Comment, bool generateLanPhonePin, String LanPhonePin, String velvodexPhoneMac, bool velvodexPhoneAutoLogin, int UserCount, bool enableSIPLogin, string SipUserId, string SipUserName, string SipPassword, bool enableIpPbxLogin, bool generatingTestUsers, bool enableMobileExtentionNumber, string numberMobilePhone, int defaultUserId, int callPermissionProfileId, int featureProfileId, String exchangeMailbox, bool passwordExpired, PasswordPolicyEnabled passwordPolicy)
        {
            ClassTrace.Trace("addUser", "{0}", name);
            UserEntry userEntry = new UserEntry();
            userEntry.SetDefaultValues();

            string userName = name;

            // With a default-user template, the chosen default user is loaded now and its ID is
            // remembered by name, because importUser reloads it for each user through
            // SetDefaultUser before writing.
            if (this.UserExcelImportTemplate != null && this.UserExcelImportTemplate.DefaultUser)
            {
                this.SetDefaultUser(defaultUserId);
                if (defaultUserId != 0 && !defaultUsers.ContainsKey(name))
                {
                    this.defaultUsers.Add(name, defaultUserId);
                }
            }

            // Both numbers are stripped of the characters NumberHelper rejects before they are
            // used for location detection and UserNumbers.
            number = NumberHelper.removeNonValidChars(number);
            faxnumber = NumberHelper.removeNonValidChars(faxnumber);
            // The PIN length grows with the total. For a UserCount of 200 and 900 loaded existing
            // users, the sum of 1100 is above 1000, so five-digit PINs are drawn.
            UserCount += existingUsersEnum.PrimaryCollection.Count;

            // A name that is already stored or already pending is skipped with a warning, and
            // nothing is recorded for it except the default-user mapping made above.
            if (existingUsersEnum.PrimaryCollection.ContainsEntryInLocalCollectionByName(userName) == false &&
                userEnum.PrimaryCollection.ContainsEntryInLocalCollectionByName(userName) == false)
            {
                userEntry.Name = userName;
                userEntry.Comment = Comment;
                // Allow log in on velvodex-phone with pc-user data.
                userEntry.AutoLogin = allowLanPhone;

                // Use the same password for user database and user directory if the password was generated
                if (!String.IsNullOrEmpty(password))
                {
                    // Use given password for phone, if there is one
                    userEntry.IpPbxLoginAllowed = true;
                    userEntry.IpPbxPasswordDecrypted = password;   
                }


                // Generate new LanPhonePin
                if (generateLanPhonePin)
                {
                    // Four digits by default: a range of 9999 yields values from 0 to 9998,
                    // formatted with leading zeros, so 42 becomes "0042".
                    string formatString = "d4";
                    int range = 9999;
                    string lastDigitsFromNumber;
                    if (number.Length - 4 > 0)
                        lastDigitsFromNumber = number.Substring(number.Length - 4);
                    else if (number.Length - 3 > 0)
                        lastDigitsFromNumber = number.Substring(number.Length - 3);
                    else
                        lastDigitsFromNumber = "";

                    // Above 1000 users the PIN has five digits, and above 10000 it has six. The
                    // second test runs after the first, so 20000 users end with "d6" and a range
                    // of 999999.
                    if (UserCount > 1000)
                    {
                        formatString = "d5";
                        range = 99999;
                        if (number.Length - 5 > 0)
                            lastDigitsFromNumber = number.Substring(number.Length - 4);
                        else
                            lastDigitsFromNumber = "";
                    }
                    if (UserCount > 10000)
                    {
                        formatString = "d6";
                        range = 999999;
                        if (number.Length - 6 > 0)
                            lastDigitsFromNumber = number.Substring(number.Length - 5);
                        else
                            lastDigitsFromNumber = "";
                    }

                    if (generateLanPhonePin || lastDigitsFromNumber.Length == 0)
                    {
                        userEntry.LanPhonePin = NextSecureNumber(range).ToString(formatString);

                        // Redraws while the PIN is already used by a loaded existing user or a
                        // pending user, at most 100 more times; if every draw collides, the last
                        // one is kept.
                        for (int i = 0; (this.existingUsersEnum.PrimaryCollection.ContainsEntryInLocalCollectionByLanPhonePin(userEntry.LanPhonePin) || this.userEnum.PrimaryCollection.ContainsEntryInLocalCollectionByLanPhonePin(userEntry.LanPhonePin)) && i < 100; i++)
                        {
                            userEntry.LanPhonePin = NextSecureNumber(range).ToString(formatString);
                        }
                    }
                    else
                    {
                        userEntry.LanPhonePin = lastDigitsFromNumber;

                    }
                }
                else
                {
                    // Without generation, a given PIN replaces the one from SetDefaultValues, and
                    // an empty value leaves that one in place.
                    if (!String.IsNullOrEmpty(LanPhonePin))
                        userEntry.LanPhonePin = LanPhonePin;                    
                }

                // Auto login on velvodex phone with given mac address.
                if (!string.IsNullOrEmpty(velvodexPhoneMac))
                {
                    // A MAC address forces auto login to that phone; otherwise the auto-login
                    // parameter decides. The default-user block further down assigns AutoLogin
                    // again, and that later value is the one kept.
                    userEntry.AutoLogin = true;
                    userEntry.AutoLoginPhone = velvodexPhoneMac;
                }
                else
                    userEntry.AutoLogin = velvodexPhoneAutoLogin;


                // Enables the mobile extension
                if (enableMobileExtentionNumber)
                {
                    // The mobile number stored here is sent to the server by importUser after the
                    // user has been written.
                    userEntry.MobileExtensionEnabled = enableMobileExtentionNumber;
                    userEntry.NumberMobilePhone = numberMobilePhone;
                }


                //Set User Email Address
                SetUserEMailAddress(userEntry);
                // The address is kept as given here; importUser validates it and syncs the default
                // address entry through SetUserEMailAddress before writing.
                userEntry.EMailAddr = EMailAddr;

                // Clear the list if users are generated multiple times.
                if (userEntry.FaxForwardingEntryCollection.Count > 0)
                    userEntry.FaxForwardingEntryCollection.RemoveAll();

                // Forward all faxes to swyxfax client
                if (m_bForwardToFaxClientEnabled) 
                    forwardToFaxClient = m_bForwardToFaxClient;
                // The parameter, replaced by the static setting when that setting is enabled, adds
                // one entry that forwards faxes to the fax client.
                if (forwardToFaxClient)
                {
                    FaxForwardingEntry faxForwardingEntry = new FaxForwardingEntry();
                    faxForwardingEntry.Type = (short)FaxForwardingType.ForwardToFaxClient;
                    faxForwardingEntry.UserID = userEntry.UserID;
                    userEntry.FaxForwardingEntryCollection.Add(faxForwardingEntry);
                }

                // Forward all faxes to mail/printer
                if (m_bFaxForwardingEnabled) 
                    faxForwarding = m_sFaxForwarding;
                // Only the exact, case-sensitive values "PDF", "TIFF" and "TIFF+PDF" create a mail
                // forwarding entry, addressed to the user's e-mail address; other values such as
                // "pdf" add nothing.
                if (!String.IsNullOrEmpty(faxForwarding))
                {
                    if (faxForwarding.Equals("PDF") || faxForwarding.Equals("TIFF") || faxForwarding.Equals("TIFF+PDF"))
                    {
                        FaxForwardingEntry faxForwardingEntry = new FaxForwardingEntry();
                        faxForwardingEntry.Type = (short)FaxForwardingType.ForwardToMail;
                        faxForwardingEntry.UserID = userEntry.UserID;
                        faxForwardingEntry.Address = userEntry.EMailAddr;
                        faxForwardingEntry.Data = faxForwarding;
                        userEntry.FaxForwardingEntryCollection.Add(faxForwardingEntry);
                    }
                }

                // Other default values
                userEntry.Locked = false;
                userEntry.NewVoicemail = 0;
                userEntry.FaxType = default(FaxType);
                userEntry.CodecG711 = true;
                userEntry.CodecG729 = true;
                userEntry.CodecT38 = false;
                userEntry.ConferenceUser = false;
                userEntry.SIPAuthMode = SIPAuthMode.Challenge;

                // Enable SIP login if credentials are given
                if (enableSIPLogin && !string.IsNullOrEmpty(SipUserId) && !string.IsNullOrEmpty(SipUserName) && !string.IsNullOrEmpty(SipPassword))
                {
                    // SIP login needs all three credentials; if any one is missing, SIP login
                    // stays off and none of the three values is stored.
                    userEntry.SIPLoginAllowed = true;
                    userEntry.SIPUserID = DirectoryHelper.Helper.NameHelper.RemoveNonValidChars(SipUserId);
                    userEntry.SIPUserName = DirectoryHelper.Helper.NameHelper.RemoveNonValidChars(SipUserName);
                    userEntry.SIPPasswordDecrypted = SipPassword;
                }
                else
                {
                    userEntry.SIPLoginAllowed = false;
                }

                // If ipPbx login is enabled
                if (enableIpPbxLogin)
                {
                    // Without a password, the phone PIN also serves as the login password. Turning
                    // this login off also cancels the IpPbxLoginAllowed that was set earlier from
                    // a password.
                    userEntry.IpPbxLoginAllowed = true;
                    if (string.IsNullOrEmpty(password))
                        userEntry.IpPbxPasswordDecrypted = userEntry.LanPhonePin;
                }
                else
                {
                    userEntry.IpPbxLoginAllowed = false;
                }

                // Generation of only test users
                if (generatingTestUsers)
                {
                    // Test users get their own name as SIP user ID, SIP user name, SIP password
                    // and login password, whatever values were set above.
                    userEntry.SIPUserID = userName;
                    userEntry.SIPUserName = userName;
                    userEntry.SIPPasswordDecrypted = userName;
                    userEntry.IpPbxPasswordDecrypted = userName;
                    userEntry.SIPLoginAllowed = true;
                    userEntry.IpPbxLoginAllowed = true;
                }

                userEntry.LoginDeviceType = LoginDeviceType.IpPbxPc;

                // Set call permission profile
                if (callPermissionProfileId > 0)
                    userEntry.ProfileID = callPermissionProfileId;
                else
                    userEntry.ProfileID = userDefaultValues.ProfileID;

                // Set feature profile
                if (featureProfileId > 0)
                    userEntry.FeatureProfileID = featureProfileId;
                else
                    userEntry.FeatureProfileID = userDefaultValues.FeatureProfileID;

                // Only the call permission and feature profiles can come from the import, and IDs
                // of 0 or below fall back to the defaults. The admin profile comes from the
                // defaults unless the default user replaces it.
                userEntry.AdminProfileID = userDefaultValues.AdminProfileID;

                userEntry.WindowsLoginAllowed = true;

                // Set Location 
                userEntry.LocationID = userDefaultValues.DefaultLocationID;
                // When detection is on, the location is looked up from the stripped number; any
                // failure, including no matching location, silently keeps the default location.
                if (userDefaultValues.DetectLocationByTelephoneNumber)
                {
                    try
                    {
                        userEntry.LocationID = locationEnum.GetLocationFromLocalCollectionByCanonicalNumber(NumberHelper.removeNonValidChars(number)).LocationID;
                    }
                    catch { }
                }

                //Set Password Policy
                userEntry.PasswordPolicyEnabled = passwordPolicy;
                userEntry.PasswordExpired = passwordExpired;

                // Create new NTAccount
                if (NTAccountSID != null)
                {
                    // The SID is stored in its string form, which ties the user to that Windows
                    // account.
                    UserNTAccountEntry userNTEntry = new UserNTAccountEntry();
                    userNTEntry.NTAccount = NTAccountSID.ToString();
                    userEntry.UserNTAccountEntryCollection.Add(userNTEntry);
                }

                // Each user is made a member of every group listed in the defaults.
                foreach (int i in userDefaultValues.GroupIDs)
                {
                    MembershipEntry membershipEntry = new MembershipEntry();
                    membershipEntry.GroupID = i;
                    userEntry.MembershipEntryCollection.Add(membershipEntry);
                }

                // Set exchange mailbox
                if (!String.IsNullOrEmpty(exchangeMailbox))
                {
                    AdminFacade GetuserFacade = libManager.GetAdminFacade();
                    string strUm = string.Empty;
                    string strUmID = string.Empty;

                    // A zero result from HasMailbox stores the mailbox name and ID it returned on
                    // the user; any other result leaves both unset.
                    if (GetuserFacade.HasMailbox(exchangeMailbox, ref strUm, ref strUmID) == 0)
                    {
                        userEntry.ExchangeMailbox = strUm;
                        userEntry.ExchangeMailboxID = strUmID;
                    }
                    GetuserFacade.FreeForReuse();

                    // The first mailbox recorded for a name is kept. The pair holds the server's
                    // mailbox name if one was returned, otherwise the given name, and true only
                    // when an ID came back; for "mbx1" with no match it becomes ("mbx1", false).
                    if (!this.calendarAccessMailboxes.ContainsKey(userName))
                        this.calendarAccessMailboxes.Add(userName, new KeyValuePair<string, bool>(String.IsNullOrEmpty(strUm) ? exchangeMailbox : strUm, String.IsNullOrEmpty(strUmID) ? false : true));
                }
                else
                {
                    // A user without a mailbox still gets an empty entry, so renameUser finds a
                    // key for the name.
                    if (!this.calendarAccessMailboxes.ContainsKey(userName))
                        this.calendarAccessMailboxes.Add(userName, new KeyValuePair<string, bool>("", false));
                }

                // Set values of DefaultUser
                if (m_DefaultUser != null)
                {
                    // Copies the default user's settings over the values chosen above, including
                    // the login, codec, forwarding and password policy fields. The name, numbers,
                    // PIN and SIP credentials are not copied.
                    userEntry.AdminProfileID = m_DefaultUser.AdminProfileID;
                    userEntry.ACDEnabled = m_DefaultUser.ACDEnabled;
                    userEntry.AutoLogin = m_DefaultUser.AutoLogin;
                    userEntry.CodecG711 = m_DefaultUser.CodecG711;
                    userEntry.CodecG729 = m_DefaultUser.CodecG729;
                    userEntry.CodecT38 = m_DefaultUser.CodecT38;
                    userEntry.DefaultFwd = m_DefaultUser.DefaultFwd;
                    userEntry.DefaultFwdNum = m_DefaultUser.DefaultFwdNum;
                    userEntry.DelPhoneCallListOnExit = m_DefaultUser.DelPhoneCallListOnExit;
                    userEntry.DelPhoneCBListOnExit = m_DefaultUser.DelPhoneCBListOnExit;
                    userEntry.DelRedialListOnExit = m_DefaultUser.DelRedialListOnExit;
                    userEntry.DisableLCRForNextCall = m_DefaultUser.DisableLCRForNextCall;
                    userEntry.EnableParallelCalls = m_DefaultUser.EnableParallelCalls;
                    userEntry.EnablePhoneCallList = m_DefaultUser.EnablePhoneCallList;
                    userEntry.FaxType = m_DefaultUser.FaxType;
                    userEntry.FwdOnBusy = m_DefaultUser.FwdOnBusy;
                    userEntry.FwdOnBusyNumber = m_DefaultUser.FwdOnBusyNumber;
                    userEntry.FwdOnNoAnswer = m_DefaultUser.FwdOnNoAnswer;
                    userEntry.FwdOnNoAnswerNumber = m_DefaultUser.FwdOnNoAnswerNumber;
                    userEntry.FwdOnNoAnswerTimeout = m_DefaultUser.FwdOnNoAnswerTimeout;
                    userEntry.FwdSecCall = m_DefaultUser.FwdSecCall;
                    userEntry.H323LoginAllowed = m_DefaultUser.H323LoginAllowed;
                    userEntry.Locked = m_DefaultUser.Locked;
                    userEntry.LoginDeviceType = m_DefaultUser.LoginDeviceType;
                    userEntry.MaxPhoneCallListLen = m_DefaultUser.MaxPhoneCallListLen;
                    userEntry.MaxRedialListLen = m_DefaultUser.MaxRedialListLen;
                    userEntry.MaxVoiceMailRecLen = m_DefaultUser.MaxVoiceMailRecLen;
                    userEntry.RecordingCodec = m_DefaultUser.RecordingCodec;
                    userEntry.RedialImmediately = m_DefaultUser.RedialImmediately;
                    userEntry.SecondCallEnabled = m_DefaultUser.SecondCallEnabled;
                    userEntry.SIPAuthMode = m_DefaultUser.SIPAuthMode;
                    userEntry.SIPLoginAllowed = m_DefaultUser.SIPLoginAllowed;
                    userEntry.SuppressOwnNumber = m_DefaultUser.SuppressOwnNumber;
                    userEntry.WindowsLoginAllowed = m_DefaultUser.WindowsLoginAllowed;
                    // We handle the file seperately, so set to null string
                    userEntry.SetVoiceMailFileNull();
                    userEntry.PasswordPolicyEnabled = m_DefaultUser.PasswordPolicyEnabled;
                }
                else
                {
                    // Without a default user, unanswered calls go to voicemail, and the recording
                    // length stays 0 when the user has no e-mail address.
                    userEntry.AutoLogin = velvodexPhoneAutoLogin;
                    userEntry.FwdOnNoAnswer = (short)DefaultFwdForCallsMode.Voicemail;
                    userEntry.FwdOnNoAnswerNumber = "voicemail";
                    userEntry.FwdOnNoAnswerTimeout = 60;
                    userEntry.MaxVoiceMailRecLen = String.IsNullOrWhiteSpace(userEntry.EMailAddr) ? 0 : 180;
                    // If no default user is given, take the default voice mail file
                    userEntry.VoiceMailFile = ServerDefaultVoiceMailFile;
                }
                //try/catch workaround for time between ContainsEntryInLocalCollectionByName and Add
                try
                {
                    // The pending list is checked again right before Add; a duplicate found here
                    // is only traced.
                    if (!userEnum.PrimaryCollection.ContainsEntryInLocalCollectionByName(userEntry.Name))
                    {
                        this.userEnum.PrimaryCollection.Add(userEntry);
                        ClassTrace.TraceInfo(string.Format("User {0} added to user import list.", userEntry.Name));
                        string re_number = number;

                        // UserNumbers derives the numbers from the default location, the stripped
                        // number and the fax number; explicit internal numbers from the import
                        // then replace the derived ones.
                        UserNumbers numbers = new UserNumbers(
                            this,
                            this.publicNumberEnum,
                            this.locationEnum.GetObjectByPrimaryKey(userDefaultValues.DefaultLocationID),
                            userEntry.Name,
                            re_number,
                            faxnumber,
                            userDefaultValues);

                        // Test users take the derived internal number as their PIN, before an
                        // imported internal number can replace it.
                        if (generatingTestUsers && !String.IsNullOrEmpty(numbers.InternalNumber))
                            userEntry.LanPhonePin = numbers.InternalNumber;

                        if (!String.IsNullOrEmpty(internalNumber))
                            numbers.InternalNumber = internalNumber;

                        if (!String.IsNullOrEmpty(internalFaxNumber))
                            numbers.InternalFaxNumber = internalFaxNumber;

                        // Replaces the numbers a name may still hold from an earlier run.
                        userNumbersTable[userEntry.Name] = numbers;
                    }
                    else
                    {
                        ClassTrace.TraceWarning(string.Format("User {0} skipped, because user is duplicate in user import list.", userEntry.Name));
                    }
                }
                catch (System.Exception e)
                {
                    // On failure, a UserNumbers without numbers is still stored under the name so
                    // that later lookups by name find an entry. Whether the user itself is in the
                    // pending list depends on where the exception arose.
                    UserNumbers numbers = new UserNumbers(
                        this,
                        this.publicNumberEnum,
                        this.locationEnum.GetObjectByPrimaryKey(userDefaultValues.DefaultLocationID),
                        userEntry.Name,
                        "", "",
                        userDefaultValues);

                    userNumbersTable[userEntry.Name] = numbers;
                    ClassTrace.TraceWarning(string.Format("User {0} caused error {1}.", userName, e));
                }
            }
            else
                ClassTrace.TraceWarning(string.Format("User {0} skipped, because user already exists.", userName));
        }

        /// <summary>
        /// Needs a userNumbersTable entry with a numeric internal number, because int.Parse throws
        /// on an empty or non-numeric one. The company, address and department fields are resource
        /// texts followed by the internal number.
        /// </summary>
        private void addFaxClientLocalSettingsForTestUser(UserEntry userEntry)
        {
            UserNumbers userNumbers = (UserNumbers)userNumbersTable[userEntry.Name];
            FaxClientLocalConfigEntry faxClientLocalConfigEntry = new FaxClientLocalConfigEntry();
            faxClientLocalConfigEntry.UserID = userEntry.UserID;
            faxClientLocalConfigEntry.Cover = true;
            faxClientLocalConfigEntry.StationID = userNumbers.InternalNumber;
            faxClientLocalConfigEntry.Company = Properties.Resources.FaxConfigCompany + userNumbers.InternalNumber;
            faxClientLocalConfigEntry.Address = Properties.Resources.FaxConfigAddress + userNumbers.InternalNumber;
            faxClientLocalConfigEntry.Department = Properties.Resources.FaxConfigDepartment + userNumbers.InternalNumber;
            faxClientLocalConfigEntry.Email = userEntry.Name + Properties.Resources.FaxConfigEmail;
            faxClientLocalConfigEntry.InternalNumber = int.Parse(userNumbers.InternalNumber);
            faxClientLocalConfigEntry.Name = userEntry.Name;
            faxClientLocalConfigEntry.Phone = userNumbers.PublicNumber;
            faxClientLocalConfigEntry.Fax = userNumbers.PublicFaxNumber;
            FaxClientFacade faxClientFacade = libManager.GetFaxClientFacade();
            faxClientFacade.SetLocalSettings(userEntry.UserID, faxClientLocalConfigEntry);
        }

        /// <summary>
        /// Reports whether MailAddress accepts the text. Only FormatException is turned into false,
        /// so callers pass non-empty text.
        /// </summary>
        private bool IsEMailAddressValid(string address)
        {
            try
            {
                MailAddress Check = new MailAddress(address);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Throws with a localized message when the address is invalid. Otherwise it makes the
        /// first default-type entry match userEntry.EMailAddr, removing that entry when the address
        /// is empty and adding one when none exists.
        /// </summary>
        private void SetUserEMailAddress(UserEntry userEntry)
        {
            if (!String.IsNullOrEmpty(userEntry.EMailAddr) && !IsEMailAddressValid(userEntry.EMailAddr))
            {
                throw new Exception(Program.sResourceManager.GetString("EMailAddressInvalid"));
            }

            UserEmailAddressesEntryCollection collection = userEntry.UserEmailAddressesEntryCollection;
            foreach (UserEmailAddressesEntry entry in collection)
            {
                if (entry.Type == (short)UserEmailAddressesEntry.EmailTypes.DefaultEmail)
                {
                    if (!String.IsNullOrEmpty(userEntry.EMailAddr))
                        entry.Address = userEntry.EMailAddr;
                    else
                        collection.Remove(entry);
                    // Returning right after the update or removal ends the loop, so the collection
                    // is not enumerated any further after Remove has changed it.
                    return;
                }
            }

            // This point is reached only when there is no default-type entry, and an empty address
            // then adds nothing.
            if (!String.IsNullOrEmpty(userEntry.EMailAddr))
            {
                UserEmailAddressesEntry newEntry = new UserEmailAddressesEntry();
                newEntry.Type = (short)UserEmailAddressesEntry.EmailTypes.DefaultEmail;
                newEntry.Address = userEntry.EMailAddr;
                newEntry.UserID = userEntry.UserID;
                collection.Add(newEntry);
            }
        }
        
        /// <summary>
        /// A database message that mentions both "dbo.UserEmailAddresses" and "duplicate key"
        /// becomes the localized duplicate-address text; any other message is returned unchanged.
        /// </summary>
        private string CheckDuplicate(string message)
        {
            if (message.IndexOf("dbo.UserEmailAddresses") >= 0 && message.IndexOf("duplicate key") >= 0)
            {
                message = Program.sResourceManager.GetString("EMailAddressDuplicate");
            }
            return message;
        }

        /// <summary>
        /// Writes one pending user to the server and reports the outcome in message. On success it
        /// returns true and records the user for the report; on failure it returns false with the
        /// error text after removing whatever part of the user was written.
        /// </summary>
        public bool importUser(UserEntry userEntryOriginal, out String message)
        {
            try
            {
                // The clone is what gets written, so the pending entry in userEnum keeps its own
                // state.
                UserEntry userEntry = userEntryOriginal.Clone();
            
                // Empties the staging list so the single entry added below is at index 0.
                userImportEnum.Clear();
                // The name must have numbers from addUser; if the entry is missing, this lookup or
                // the next line throws, and the catch turns that into false.
                UserNumbers numbers = (UserNumbers)userNumbersTable[userEntry.Name];
                // Internal numbers are replaced only when a public or internal number exists. The
                // user then gets exactly one normal entry, plus a fax entry when an internal fax
                // number is set.
                if (!String.IsNullOrEmpty(numbers.PublicNumber) || !String.IsNullOrEmpty(numbers.InternalNumber))
                {
                    InternalNumberEntry faxNumber = null;
                    InternalNumberEntry normalNumber
                        = new InternalNumberEntry();
                    normalNumber.Number = numbers.InternalNumber;
                    normalNumber.Hide = false;

                    if (!String.IsNullOrEmpty(numbers.InternalFaxNumber))
                    {
                        faxNumber = new InternalNumberEntry();
                        faxNumber.Number = numbers.InternalFaxNumber;
                        faxNumber.Hide = false;
                        faxNumber.IsFaxNumber = true;
                    }

                    while (userEntry.InternalNumberEntryCollection.Count > 0)
                        userEntry.InternalNumberEntryCollection.RemoveAt(0);
                    userEntry.InternalNumberEntryCollection.Add(normalNumber);
                    if (faxNumber != null)
                        userEntry.InternalNumberEntryCollection.Add(faxNumber);

                }

                // Recomputed from the current address: 180 when an address is present, 0 when it
                // is not.
                if (m_DefaultUser == null)
                    userEntry.MaxVoiceMailRecLen = String.IsNullOrWhiteSpace(userEntry.EMailAddr) ? 0 : 180;

                SetUserEMailAddress(userEntry);
                userImportEnum.PrimaryCollection.Add(userEntry);

                // First write. The steps below pass userEntry.UserID to other facades, so they run
                // after it.
                userImportEnum.Update();

                // Mobile Number
                if (userEntry.MobileExtensionEnabled)
                {
                    SStringList MNPList = new SStringList();
                    MNPList.Add(userEntry.NumberMobilePhone);

                    phoneClientFacade.SetUserMINs(userEntry.UserID, MNPList);
                }
                if (this.UserExcelImportTemplate != null && this.UserExcelImportTemplate.DefaultUser)
                {
                    // The default user is reloaded by this user's name, because m_DefaultUser may
                    // still hold the one loaded by a later addUser call; 0 clears it when no
                    // mapping was recorded.
                    if (defaultUsers.ContainsKey(userEntry.Name))
                    {
                        //get ID of default user and set as defaultUser
                        int defaultId = defaultUsers[userEntry.Name];
                        this.SetDefaultUser(defaultId);
                    }
                    else
                    {
                        //there is no default user defined so clear the default User
                        this.SetDefaultUser(0);
                    }
                }
                if (m_DefaultUser != null)
                {
                    // Applies the configuration data that SetDefaultUser read from the default
                    // user.
                    userEntry.SetUserConfigData(this.m_Blob);

                    // Copy voice prompts,
                    if (userDefaultValues.CopyCallRoutingsAndAnnouncements)
                    {
                        // announcements and call routings to new user from default user
                        FilesFacade filesFacade = this.libManager.GetFilesFacade();

                        // Copies each of the default user's files in the listed categories to the
                        // new user by reading every file's contents and adding it again.
                        FileListPrimaryCollection col = filesFacade.GetFileList("%", FileScope.User, PreDefinedFileCategory.VoiceAnnouncement, PreDefinedFileCategory.VoiceWebInternalMusicOnHold, m_DefaultUser.UserID, false);

                        foreach (FileListEntry ann in col)
                        {
                            Byte[] buffer = filesFacade.GetIpPbxFileBuffer(ann);
                            filesFacade.AddIpPbxFile(
                                ann.Name,
                                FileScope.User,
                                ann.Category, userEntry.UserID,
                                ann.Hidden,
                                ann.Private,
                                ann.Description,
                                ann.SystemFile,
                                ann.ReadOnly,
                                ann.Culture,
                                buffer,
                                true
                            );
                        }
                        filesFacade.FreeForReuse();
                        if (!m_DefaultUser.IsVoiceMailFileNull)
                            userEntry.VoiceMailFile = m_DefaultUser.VoiceMailFile;
                    }
                    // Second write, which stores the config data and voicemail file set above.
                    userImportEnum.Update();
                }

                // -1 marks a missing number, and updateNumbers skips IDs of 0 or below.
                int internalNumberId = -1;
                int internalFaxNumberId = -1;
                if (userImportEnum.MoveFirst())
                {
                    // Reads the IDs from the written entry; if there are several entries of one
                    // kind, the last one wins.
                    foreach (InternalNumberEntry internalNumber in userImportEnum.GetCurrentObject().InternalNumberEntryCollection)
                    {
                        if (internalNumber.IsFaxNumber)
                        {
                            internalFaxNumberId = internalNumber.InternalNumberID;
                        }
                        else
                        {
                            internalNumberId = internalNumber.InternalNumberID;
                        }
                    }
                }
                // Attaches the public number and the public fax number to their internal numbers;
                // an empty public number or a missing ID skips that step.
                updateNumbers(this.internalNumberEnum, numbers.PublicNumber, internalNumberId);
                updateNumbers(this.internalNumberEnum, numbers.PublicFaxNumber, internalFaxNumberId);

                // Add avatar image if provided
                if (!string.IsNullOrEmpty(this.m_sAvatarBitmapPath) || this.m_bGenerateRandomAvatar)
                {
                    // If the path should be generated, do so
                    if (this.m_bGenerateRandomAvatar)
                    {
                        BitmapGenerationHelper oBmpGenerationHelper = new BitmapGenerationHelper();
                        // The generated path overwrites the field, so each user gets its own
                        // bitmap, and if generation is later switched off the last generated path
                        // is still used.
                        this.m_sAvatarBitmapPath = oBmpGenerationHelper.CreateRandomColorBitmap(this.m_iAvatarBitmapMaxWidth, this.m_iAvatarBitmapMaxHeight,
                                                                                           this.m_iAvatarBitmapMinWidth, this.m_iAvatarBitmapMinHeight,
                                                                                           userEntry.Name);
                    }

                    // A path that does not exist is skipped silently. The file is stored as
                    // "Avatar" plus the source file's extension, for example "Avatar.png".
                    FileInfo oFileInfo = new FileInfo(this.m_sAvatarBitmapPath);
                    if (oFileInfo.Exists)
                    {
                        FilesFacade filesFacade = this.libManager.GetFilesFacade();
                        filesFacade.AddIpPbxFile("Avatar" + oFileInfo.Extension, FileScope.User, PreDefinedFileCategory.VoiceAvatar, userEntry.UserID,
                                                 false, false, "", 
                                                 false, false, "", 
                                                 oFileInfo.FullName, true);
                    }
                }


                // Add settings for VelvodexFax to be able to send faxes from any fax-client.
                if (ImportSource == ImportSources.Test)
                {
                    // One set of local fax client settings is written for each entry that forwards
                    // faxes to the fax client.
                    foreach (FaxForwardingEntry faxForwardingEntry in userEntry.FaxForwardingEntryCollection)
                        if (faxForwardingEntry.Type == (uint)FaxForwardingType.ForwardToFaxClient)
                            addFaxClientLocalSettingsForTestUser(userEntry); 
                }


                message = "Imported succesfully";

                // Any exception from sending reaches the catch below, which removes the user just
                // written and reports failure.
                if (emailNotification)
                {
                    Properties.Settings settings = new DirectoryHelper.Properties.Settings();

                    EMailConfig.SendMessage(userEntry.EMailAddr, settings.Subject, getUserWelcomeMessage(userEntry, numbers.InternalNumber, numbers.PublicNumber));
                }

                // The original pending entry goes to the list that clearSuccessfullyImported uses,
                // and the written copy goes to the report list.
                lastSuccessfillyImported.Add(userEntryOriginal);
                successfullImported.Add(userImportEnum.PrimaryCollection[0]);
                return true;
            }
            catch (Exception ex)
            {
                // Remove the partly imported user again
                if (userImportEnum.MoveFirst())
                {
                    try
                    {
                        // Removing the staged entry and updating deletes the user from the server
                        // if it was already written. Errors during this cleanup are ignored so
                        // that the original error is the one reported.
                        userImportEnum.PrimaryCollection.Remove(userImportEnum.PrimaryCollection[0]);
                        userImportEnum.Update();
                    }
                    catch { }
                }
                message = CheckDuplicate(ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Loads the internal number by ID, adds a visible public number to it and writes it back.
        /// Does nothing when the enum is null, the public number is empty or the ID is 0 or below.
        /// </summary>
        private void updateNumbers(InternalNumberEnum internalNumberEnum, string publicNumber, int internalNumberID)
        {
            if (internalNumberEnum == null || String.IsNullOrEmpty(publicNumber) || internalNumberID<=0 )
                return;
            internalNumberEnum.ExecuteIDFilter(internalNumberID);
            PublicNumberEntry publicNumberEntry = new PublicNumberEntry();
            publicNumberEntry.Hide = false;
            publicNumberEntry.Number = publicNumber;
            internalNumberEnum.MoveFirst();
            internalNumberEnum.GetCurrentObject().PublicNumberEntryCollection.Add(publicNumberEntry);
            internalNumberEnum.Update();
        }

        private string defaultVoiceMailFile = null;
        /// <summary>
        /// Read from the global config on first use and cached. A failed read is traced and cached
        /// as "", so it is not retried.
        /// </summary>
        private string ServerDefaultVoiceMailFile
        {
            get
            {
                if (defaultVoiceMailFile != null)
                    return defaultVoiceMailFile;
                try
                {
                    GlobalConfigEntry globalConfigEntry = libManager.GetGlobalConfigEntry();
                    defaultVoiceMailFile = globalConfigEntry.DefaultVoiceMailFile;
                }
                catch (Exception e)
                {
                    ClassTrace.TraceException(e);
                    defaultVoiceMailFile = "";
                }

                return defaultVoiceMailFile;
            }
        }


        /// <summary>
        /// Replaces the shared existing-user list with the users whose names start with prefix,
        /// which also limits addUser's duplicate checks to those users; an empty prefix loads every
        /// user.
        /// </summary>
        public UserEntrySortableCollection GetExisitingUsersWithPrefix(string prefix)
        {
            OrderByList listOrderBy = new OrderByList();
            listOrderBy.Add(new OrderBy("Name"));
            existingUsersEnum.ExecuteNameFilter(prefix + "%", listOrderBy);
            return existingUsersEnum.PrimaryCollection.CreateSortableFilterCollection();
        }


        /// <summary>
        /// Empties the shared list so the next read of ExisitingUsers reloads all users.
        /// </summary>
        public void ClearExistingUserList()
        {
            existingUsersEnum.Clear();
        }
        

        /// <summary>
        /// Takes the users imported since the last call out of the pending list only.
        /// successfullImported keeps them for the report, and their numbers stay in
        /// userNumbersTable.
        /// </summary>
        public void clearSuccessfullyImported()
        {
            
            foreach (UserEntry userEntry in lastSuccessfillyImported)
            {
                userEnum.PrimaryCollection.RemoveFromLocalCollection(userEntry);
            }

            lastSuccessfillyImported.Clear();
        }

        /// <summary>
        /// Deletes from the server every user currently loaded in existingUsersEnum, so the result
        /// depends on the last filter run on it.
        /// </summary>
        public void RemoveAllExistingUsers()
        {
            existingUsersEnum.PrimaryCollection.RemoveAll();
            existingUsersEnum.Update();
        }


        public List<UserEntry> SuccessfullyImportedUserEntries
        {
            get
            {
                return successfullImported;
            }
        }

        public ValueList Profiles
        {
            // Each list is looked up by the name of the ValueLists flag it was fetched with in the
            // constructor.
            get { return valueListCollection[ValueLists.Profiles.ToString()]; }
        }

        public ValueList FeatureProfiles
        {
            get { return valueListCollection[ValueLists.Features.ToString()]; }
        }

        public ValueList Locations
        {
            get { return valueListCollection[ValueLists.LocationMultiCell.ToString()]; }
        }

        public ValueList Groups
        {
            get { return valueListCollection[ValueLists.Groups.ToString()]; }
        }

        public bool ImportOnlyUsersWithPhoneNumber
        {
            get
            {
                return importOnlyUsersWithPhoneNumber;
            }
            set
            {
                importOnlyUsersWithPhoneNumber = value;
            }
        }

        public UserPrimaryCollection NewUserList
        {
            get { return userEnum.PrimaryCollection; }
        }

        /// <summary>
        /// Converts the RTF template from settings to plain text through a RichTextBox control,
        /// then fills in the four placeholders; for example "&lt;UserName&gt;, your PIN is
        /// &lt;LanPhonePin&gt;" becomes "alice, your PIN is 0042".
        /// </summary>
        private string getUserWelcomeMessage(UserEntry userEntry, string internalNumber, string publicNumber)
        {
            Properties.Settings settings = new DirectoryHelper.Properties.Settings();
            RichTextBoxPrintCtrl richTextBox = new RichTextBoxPrintCtrl();
            richTextBox.Rtf = settings.EMailTemplate;
            string welcomeMessage = richTextBox.Text;
            richTextBox.Dispose();
            welcomeMessage = welcomeMessage.Replace("<UserName>", userEntry.Name);
            welcomeMessage = welcomeMessage.Replace("<LanPhonePin>", userEntry.LanPhonePin);
            welcomeMessage = welcomeMessage.Replace("<PublicNumber>", publicNumber);
            welcomeMessage = welcomeMessage.Replace("<InternalNumber>", internalNumber);
            return welcomeMessage;
        }

        /// <summary>
        /// Returns false with all outputs empty when the server has no mail server or no sender
        /// address. Otherwise it fills the outputs, leaving user and password empty when they are
        /// unset.
        /// </summary>
        public bool getServerEmailConfiguration(out string server, out string from, out bool smtpAuthentication, out string user, out string password)
        {
            GlobalConfigEntry globalConfigEntry = libManager.GetGlobalConfigEntry();
            server = "";
            smtpAuthentication = false;
            from = "";
            user = "";
            password = "";
            if (globalConfigEntry.IsMailServerNull || globalConfigEntry.IsVoiceMailSenderAddressNull)
                return false;

            server = globalConfigEntry.MailServer;
            smtpAuthentication = globalConfigEntry.UseSMTPAuthentication;
            from = globalConfigEntry.VoiceMailSenderAddress;
            if (!globalConfigEntry.IsSMTPUserNull)
                user = globalConfigEntry.SMTPUser;
            if (!globalConfigEntry.IsSMTPPasswordNull)
                password = globalConfigEntry.SMTPPasswordDecrypted;
            return true;
        }

        /// <summary>
        /// Builds a plain-text table of every user imported in this session, with their numbers,
        /// PIN and SIP user ID, under a title and the current date.
        /// </summary>
        public String GenerateReport()
        {
            // Seven columns; the two header rows form two-line headings such as "Internal" over
            // "Number".
            ReportLines report = new ReportLines(7);
            report.AddLine(new string[] { "Name", "Internal", "Public", "Internal", "Public", "Phone Pin", "SipUserID" });
            report.AddLine(new string[] { "", "Number", "Number", "Fax Number", "Fax Number", "Password", "" });
            report.AddSeperator();

            foreach (UserEntry userEntry in successfullImported)
            {
                // Each reported user needs a userNumbersTable entry, and importUser succeeds only
                // for users that have one.
                UserNumbers numbers = (UserNumbers)userNumbersTable[userEntry.Name];
              
                report.AddLine(new string[] {   userEntry.Name, 
                                                numbers.InternalNumber, 
                                                numbers.PublicNumber, 
                                                numbers.InternalFaxNumber, 
                                                numbers.PublicFaxNumber, 
                                                userEntry.LanPhonePin,
                                                 userEntry.SIPUserID
                                            });
            }

            StringBuilder postbuilder = new StringBuilder();
            postbuilder.AppendLine("Velvodex Directory Import Assistant Report");
            // "f" prints the current date in long form with a short time, in the current culture.
            postbuilder.AppendFormat("{0:f}\n", DateTime.Now);
            postbuilder.AppendLine("");
            foreach (string line in report)
            {
                postbuilder.AppendLine(line);
            }

            return postbuilder.ToString();
        }

        public UserEntry DefaultUser
        {
            get { return m_DefaultUser; }
        }

        /// <summary>
        /// Maps a user name to the default user ID given in addUser so that importUser can reload
        /// that user later.
        /// </summary>
        private Dictionary<string, int> defaultUsers = new Dictionary<string, int>();
        /// <summary>
        /// Clone of the current default user, or null when none is set.
        /// </summary>
        private UserEntry m_DefaultUser = null;
        /// <summary>
        /// Configuration data of the default user, which importUser writes into each new user.
        /// </summary>
        private Byte[] m_Blob;
        /// <summary>
        /// Builds the UNC base path \\server\share\User\name from the lib manager's base URL and
        /// the localized file server path, then creates the client folders below it.
        /// </summary>
        private void CreatePhoneClientDirectories(string UserName)
        {
            ///////////////////////////////////////
            // Create phone client directories
            ///////////////////////////////////////
            StringBuilder sbPhoneClientDir = new StringBuilder();
            sbPhoneClientDir.AppendFormat(@"\\{0}\{1}\User\{2}", libManager.WSBaseUrl, SResourceManager.Localize(SStringResources.IpPbxFileServerPath), UserName);
            CreateDirectoy(sbPhoneClientDir.ToString(), "");
            CreateDirectoy(sbPhoneClientDir.ToString(), "PhoneClient");
            CreateDirectoy(sbPhoneClientDir.ToString(), @"PhoneClient\Voicemail\Samples");
            CreateDirectoy(sbPhoneClientDir.ToString(), @"PhoneClient\Ringing");
            CreateDirectoy(sbPhoneClientDir.ToString(), @"PhoneClient\Scripts\Samples");
            CreateDirectoy(sbPhoneClientDir.ToString(), @"PhoneClient\UserBitmaps");
            CreateDirectoy(sbPhoneClientDir.ToString(), @"PhoneClient\Skins");
        }

        /// <summary>
        /// Appends subDir after a backslash when it is non-empty. Create also makes any missing
        /// parent folders, so the order of the calls above does not matter.
        /// </summary>
        private void CreateDirectoy(string baseDir, string subDir)
        {
            if (subDir != null && subDir.Length > 0)
                baseDir = string.Format("{0}\\{1}",baseDir, subDir);
            DirectoryInfo oDir = new DirectoryInfo(baseDir);
            if (!oDir.Exists)
                oDir.Create();
        }

        internal AdminFacade m_AdminFacade;
        internal UserEntry canonicalDialUser;
        internal UserEnum canonicalDialUserEnum;

        public LocationPrimaryCollection GetAllLocations()
        {
            return this.locationEnum.PrimaryCollection;
        }

        /// <summary>
        /// Creates the LibManager object by assigning application settings to specified members of the object.
        /// </summary>
        /// <returns>LibManage</returns>
        public static SWConfigDataClientLib.LibManager CreateLibManager()
        {
            //check user and password
            string rp = null;
            int x = 0, c = 0, pdwErr = 0;

            // Define settings
            DirectoryHelper.Properties.Settings settings = new DirectoryHelper.Properties.Settings();

            SWConfigDataClientLib.LibManager libManager = new SWConfigDataClientLib.LibManager();
            libManager.BaseProtocol = SWConfigDataClientLib.SProxyObject.BaseProtocol.HTTPS;

            try
            {
                // Shows the login dialog again until a connection succeeds. A rejected login shows
                // a message and asks again, while a dialog that does not report success, or
                // throws, makes the method return null.
                bool loginSucceded = false;
                PasswordStorageClass passwordStorageClass = new PasswordStorageClass();
                

                do
                {
                    // Each attempt starts from the saved server and user names.
                    string server = settings.CDSServer;
                    string user = settings.CDSUser;
                    try
                    {
                        // Ask for the login data
                        passwordStorageClass.QueryPassword(19, "VelvodexWare Login", "Please enter your name and password. The user must have administrative rights.", ref server, ref user, ref x, ref rp, ref c, ref pdwErr);
                        // logon succeded?
                        if ((pdwErr & 1) > 0)                       
                        {
                            // write settings
                            libManager.WSBaseUrl = server;
                            // Bit 1 of pdwErr is tested above and bit 4 here. With bit 4 clear,
                            // basic authentication is used with the entered user name behind the
                            // "ippbx:" prefix and the entered password.
                            if ((pdwErr & 4) > 0)
                            {
                                // windows login
                                libManager.AuthenticationMode = SWConfigDataClientLib.SProxyObject.AuthenticationMode.MixedMode;
                            }
                            else
                            {
                                // set configmanager with user name and password
                                libManager.AuthenticationMode = SWConfigDataClientLib.SProxyObject.AuthenticationMode.BasicAuth;
                                libManager.Username = "ippbx:" + user;
                                libManager.Password = rp;
                            }
                            try
                            {
                                // try to connect, fails when the login data is wrong
                                libManager.GetAdminFacade().GetCurrentUserID();
                                // Server and user are saved only after the test call has
                                // succeeded, so a failed login never replaces the stored values.
                                loginSucceded = true;
                                settings.CDSServer = libManager.WSBaseUrl;
                                settings.CDSUser = user;
                                settings.Save();
                            }
                            catch (SWConfigDataSharedLib.Exceptions.SSecurityException ex)
                            {
                                MessageBox.Show(ex.Message, "Login failed.");
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Login not possible: " + ex.Message, "Login failed.");
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    catch
                    {
                        return null;
                    }
                } while (loginSucceded == false);
            }
            catch
            {
                // error while using lanman usage
                libManager.AuthenticationMode = SWConfigDataClientLib.SProxyObject.AuthenticationMode.KerberosSSPI;
                // Exceptions raised outside the inner try, such as from creating
                // PasswordStorageClass, fall back to Kerberos against the local machine name.
                libManager.WSBaseUrl = Environment.MachineName;
            }
            return libManager;
        }

        /// <summary>
        /// Where the users come from; of the three values, only Test changes what importUser does.
        /// </summary>
        public enum ImportSources
        {
            Directory,
            Excel,
            Test
        }

        /// <summary>
        /// Loads the user with this ID as the default user, and 0 clears it. When the ID filter
        /// does not return exactly one user, the previous default user and its data stay in place.
        /// </summary>
        public void SetDefaultUser(int UserID)
        {
            if (UserID == 0)
            {
                m_DefaultUser = null;
                return;
            }
            existingUsersEnum.ExecuteIDFilter(UserID);
            if (existingUsersEnum.PrimaryCollection.Count == 1)
            {
                m_DefaultUser = existingUsersEnum.PrimaryCollection[0].Clone();
                m_Blob = existingUsersEnum.PrimaryCollection[0].GetUserConfigData();
            }

            // Reloads the shared existing-users collection, which the ID filter replaced, for the
            // name checks in addUser.
            existingUsersEnum.ExecuteNameFilter("%", new OrderByList());
        }

        /// <summary>
        /// Set in the constructor from the server's global config.
        /// </summary>
        public bool DefaultInitialPasswordExpiration;
    }
}
