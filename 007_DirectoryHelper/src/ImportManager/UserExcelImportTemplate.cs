/*
 * Collects spreadsheet rows as pending users and later submits them all to the import manager.
 * AddUser trims and stores each row, and it resolves the default user and the two profile names to
 * IDs right away against lists held by the import manager. AddExcelUsers then walks the stored
 * list in insertion order. As it passes each user to addUser, it resolves the Windows account to a
 * SID and turns the text flags into booleans. The import manager is kept in a static field so the
 * nested row class can reach it, and that field is shared by every instance.
 */
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.Users;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace DirectoryHelper.ImportManager
{
    public class UserExcelImportTemplate
    {

        private bool m_ImportPublicNumber = false;
        private bool m_ImportInternalNumber = false;

        private bool m_ImportFaxNumber = false;
        private bool m_ImportInternalFaxNumber = false;

        private bool m_FaxForwarding = false;
        private bool m_ForwardToFaxClient = false;

        private bool m_EmailAddress = false;
        private bool m_DefaultUser = false;
        private bool m_callPermissionProfile = false;
        private bool m_featureProfile = false;
       

        /// <summary>
        /// Static, so each constructor call replaces it for every instance. Rows added later
        /// resolve names against the manager given to the most recently built template.
        /// </summary>
        private static UserImportManager userImportManager;

        /// <summary>
        /// One pending row as text, plus the three IDs that are resolved as soon as the row is
        /// added.
        /// </summary>
        private class ExcelImportUser
        {
            public string Name;
            public string Password;
            public string Number;
            public string InternalNumber;
            public string FaxNumber;
            public string InternalFaxNumber;
            public string FaxForwarding;
            public string ForwardFaxClient;
            public string Email;
            public string NTAccount;
            public string Comment;
            public string VelvodexPhonePIN;
            public string VelvodexPhoneMac;
            public string VelvodexPhoneAutoLogin;
            public string SipUserId;
            public string SipUserName;
            public string SipPassword;
            public string MobileNumber;
            /// <summary>
            /// An ID of 0 means no match was found, or the spreadsheet cell was empty.
            /// </summary>
            public int DefaultUserId;
            public int CallPermissionProfileId;
            public int FeatureProfileId;
            public string CalendarAccessMailbox;

            public System.Security.Principal.SecurityIdentifier SID;

            public ExcelImportUser()
            {
                DefaultUserId = 0;
                CallPermissionProfileId = 0;
                FeatureProfileId = 0;
            }

            /// <summary>
            /// The match is exact and case-sensitive on the user name, and every entry is checked,
            /// so if several users share the name the last one wins. An empty name matches no real
            /// entry only if no existing user has an empty name.
            /// </summary>
            public void setDefaultUser(string defaultUser)
            {
                UserEntrySortableCollection entries = userImportManager.ExisitingUsers;
                foreach (UserEntry entry in entries)
                {
                    if (entry.Name.Equals(defaultUser))
                    {
                        DefaultUserId = entry.UserID;
                    }
                }
            }

            /// <summary>
            /// The match ignores case through ToLower. As in the default-user lookup, the last
            /// matching item's KeyInt wins.
            /// </summary>
            public void setCallPermissionProfile(string callPermissionProfile)
            {
                SWConfigDataClientLib.Proxies.ValueList list = userImportManager.Profiles;

                foreach (SWConfigDataClientLib.Proxies.ValueItem item in list.Values)
                {
                    if (item.Text.ToLower().Equals (callPermissionProfile.ToLower ()))
                    {
                        CallPermissionProfileId = item.KeyInt;
                    }
                }
            }

            /// <summary>
            /// Uses the same case-insensitive, last-match-wins rule as setCallPermissionProfile,
            /// but against the feature profile list.
            /// </summary>
            public void setFeatureProfile(string featureProfile)
            {
                SWConfigDataClientLib.Proxies.ValueList list = userImportManager.FeatureProfiles;

                foreach (SWConfigDataClientLib.Proxies.ValueItem item in list.Values)
                {
                    if (item.Text.ToLower().Equals (featureProfile.ToLower()))
                    {
                        FeatureProfileId = item.KeyInt;
                    }
                }
            }

            /// <summary>
            /// The SID is resolved on first use and then cached in the SID field. For that reason
            /// AddUser sets it to null, and the account is only looked up when AddExcelUsers runs.
            /// </summary>
            public System.Security.Principal.SecurityIdentifier GetSID()
            {
                if (SID != null)
                    return SID;
                // An empty or blank account gives null without asking Windows.
                if (NTAccount == null || NTAccount.Trim().Length == 0)
                {
                    return null;
                }
                // Any failure in translation, such as an unknown account, is swallowed and gives
                // null, so the user is still imported without a SID.
                try
                {
                    System.Security.Principal.NTAccount ntClient = new System.Security.Principal.NTAccount(NTAccount);
                    if (ntClient.IsValidTargetType(typeof(System.Security.Principal.SecurityIdentifier)))
                    {
                        SID = (System.Security.Principal.SecurityIdentifier)ntClient.Translate(typeof(System.Security.Principal.SecurityIdentifier));
                        return SID;
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Rows in the order AddUser received them. AddExcelUsers submits them in that same order.
        /// </summary>
        private List<ExcelImportUser> m_ImportList;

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
        public bool importInternalNumber
        {
            set
            {
                m_ImportInternalNumber = value;
            }
            get
            {
                return m_ImportInternalNumber;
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
        public bool importInternalFaxNumber
        {
            set
            {
                m_ImportInternalFaxNumber = value;
            }
            get
            {
                return m_ImportInternalFaxNumber;
            }
        }
        public bool FaxForwarding
        {
            set
            {
                m_FaxForwarding = value;
            }
            get
            {
                return m_FaxForwarding;
            }
        }
        public bool ForwardingToFaxClient
        {
            set
            {
                m_ForwardToFaxClient = value;
            }
            get
            {
                return m_ForwardToFaxClient;
            }
        }
        public bool EmailAddress
        {
            set
            {
                m_EmailAddress = value;
            }
            get
            {
                return m_EmailAddress;
            }
        }

        public bool DefaultUser
        {
            set
            {
                m_DefaultUser = value;
            }
            get
            {
                return m_DefaultUser;
            }
        }

        public bool CallPermissionProfile
        {
            set
            {
                m_callPermissionProfile = value;
            }
            get
            {
                return m_callPermissionProfile;
            }
        }

        public bool FeatureProfile
        {
            set
            {
                m_featureProfile = value;
            }
            get
            {
                return m_featureProfile;
            }
        }

        #endregion
        public UserExcelImportTemplate(UserImportManager userImportManager)
        {
            UserExcelImportTemplate.userImportManager = userImportManager;

            m_ImportList = new List<ExcelImportUser>();
        }

        /// <summary>
        /// Every argument must be non-null, because Trim and the lookup methods are called on each
        /// one. The two SIP identifiers go through NameHelper instead of Trim, and the calendar
        /// mailbox is stored exactly as given.
        /// </summary>
        public void AddUser(
            string name,
            string password,
            string number,
            string internalNumber,
            string faxNumber,
            string internalFaxNumber,
            string faxForwarding,
            string forwardFaxClient,
            string email,
            string ntAccount,
            string comment,
            string velvodexPhonePIN,
            string velvodexPhoneMac,
            string velvodexPhoneAutoLogin,
            string sipUserId,
            string sipUserName,
            string sipPassword,
            string mobileNumber,
            string defaultUser,
            string callPermissionProfile,
            string featureProfile,
            string calendarAccessMailbox)
        {
            ExcelImportUser user = new ExcelImportUser();
            user.Name = name.Trim();
            user.Password = password.Trim();
            user.Number = number.Trim();
            user.InternalNumber = internalNumber.Trim();
            user.FaxNumber = faxNumber.Trim();
            user.InternalFaxNumber = internalFaxNumber.Trim();
            user.FaxForwarding = faxForwarding.Trim();
            user.ForwardFaxClient = forwardFaxClient.Trim();
            user.Email = email.Trim();
            user.NTAccount = ntAccount.Trim();
            user.SID = null;
            user.Comment = comment.Trim();
            user.VelvodexPhonePIN = velvodexPhonePIN.Trim();
            user.VelvodexPhoneMac = velvodexPhoneMac.Trim();
            user.VelvodexPhoneAutoLogin = velvodexPhoneAutoLogin.Trim();
            user.SipUserId = DirectoryHelper.Helper.NameHelper.RemoveNonValidChars(sipUserId);
            user.SipUserName = DirectoryHelper.Helper.NameHelper.RemoveNonValidChars(sipUserName);
            user.SipPassword = sipPassword.Trim();
            user.MobileNumber = mobileNumber.Trim();
            // Names are resolved now against the import manager's current lists. Users or profiles
            // created later in the same import are not found.
            user.setDefaultUser(defaultUser.Trim());
            user.setCallPermissionProfile(callPermissionProfile.Trim());
            user.setFeatureProfile(featureProfile.Trim());
            user.CalendarAccessMailbox = calendarAccessMailbox;

            m_ImportList.Add(user);
        }

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case, with surrounding whitespace.
        /// Other text such as "yes" or "1" gives false instead of an error.
        /// </summary>
        private bool parseBoolean ( string boolean )
        {
            try
            {
                return bool.Parse ( boolean );
            }
            catch ( FormatException )
            {
                return false;
            }
        }
        public void AddExcelUsers(UserImportManager importManager, BackgroundWorker worker)
        {
            // Reports the total rows with percentage 0 before the loop.
            worker.ReportProgress(0, m_ImportList.Count);

            foreach (ExcelImportUser user in m_ImportList)
            {
                // A flag cell is true only when it is non-empty and parses as true. The argument
                // after Comment is true exactly when no PIN was given. The list count is passed as
                // the total for every user.
                importManager.addUser(
                    user.Name,
                    user.Password,
                    true,
                    user.Number,
                    user.InternalNumber,
                    user.FaxNumber,
                    user.InternalFaxNumber,
                    user.FaxForwarding,
                    (!string.IsNullOrEmpty(user.ForwardFaxClient)) && parseBoolean(user.ForwardFaxClient),
                    user.GetSID(), user.Email, user.Comment,
                    string.IsNullOrEmpty(user.VelvodexPhonePIN), user.VelvodexPhonePIN, user.VelvodexPhoneMac,
                    (!string.IsNullOrEmpty(user.VelvodexPhoneAutoLogin)) && parseBoolean(user.VelvodexPhoneAutoLogin), 
                    (m_ImportList.Count),
                    true, user.SipUserId, user.SipUserName, user.SipPassword, true, false, (!string.IsNullOrEmpty(user.MobileNumber)), user.MobileNumber, user.DefaultUserId, user.CallPermissionProfileId, user.FeatureProfileId, user.CalendarAccessMailbox, importManager.DefaultInitialPasswordExpiration, SWConfigDataClientLib.Proxies.Users.PasswordPolicyEnabled.UseSystemSetting);
    
                // One progress step per submitted row, after addUser returns.
                worker.ReportProgress(-1, 1);
            }
        }

    }
}
