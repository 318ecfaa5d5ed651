/*
 * Generates a run of numbered test users from prefixes and starting postfixes, and passes each one
 * to the import manager. For the i-th user, every postfix is its starting value plus i, so names,
 * Windows accounts, numbers, fax numbers, mobile extensions and mail addresses advance together.
 * Before the loop the shared defaults are set to import public numbers. Inside the loop the digit
 * counts on those defaults are updated before each addUser call.
 */
using System;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataSharedLib.Tracing;
using System.Security.Principal;
using System.ComponentModel;

namespace DirectoryHelper.ImportManager
{
    public class UserGenerationTemplate
    {
        static STraceInfo ClassTrace = new STraceInfo(TraceModules.AdminConfigImportExport, typeof(UserGenerationTemplate));

        /// <summary>
        /// The name postfix is zero-padded to the width chosen in AddUsers. The other postfixes are
        /// written without padding.
        /// </summary>
        public string NamePrefix;
        public int FirstPostfix;
        public int NumberNewUsers;

        public bool GenerateNumber;
        public string NumberPrefix;
        /// <summary>
        /// Values of 0 or less turn internal number creation off. Positive values are written as
        /// digits in front of the postfix.
        /// </summary>
        public int InternalNumberPrefix;
        public long FirstNumberPostFix;

        public bool GenerateFaxNumber;
        /// <summary>
        /// Used only when GenerateFaxNumber is false. In that case false keeps the bare fax postfix
        /// as the fax number, and true leaves the fax number empty.
        /// </summary>
        public bool FaxNumberPostFixIsEmpty;
        public string FaxNumberPrefix;
        public int InternalFaxNumberPrefix;
        public long FirstFaxNumberPostFix;

        public bool EnableMobileExtensionNumber;
        public string NumberMobilePhone;
        public int NumberMobilePhonePostNumber;

        public bool AssignUserEmailAddress;
        public string UserEmailPrefix;
        public string UserEmailDomain;
        public int UserEmailFirstPostfix;

        public bool AssignWindowsUser;
        public string NTDomain;
        public string NTNamePrefix;
        public int NTNameFirstPostfix;

        public void AddUsers(UserImportManager importManager, BackgroundWorker worker)
        {

            // evaluate the max of user ID number (eg. 999)
            int MaxUserNumber = importManager.ExisitingUsers.Count + NumberNewUsers;   

            //identify the number of digits of this MaxUserNumber, eg (999) has 3 digits.
            string inNumberFormat = "d1";
            // Picks the zero-pad width from the total of existing users plus new users. Example:
            // 40 existing and 80 new gives 120, so "d3" and names like "User007". Totals of 9 or
            // fewer get "d1".
            if ( MaxUserNumber > 9)
            {
                inNumberFormat = "d2";
            }
            if ( MaxUserNumber > 99 )
            {
                inNumberFormat = "d3";
            }
            if ( MaxUserNumber > 999)
            {
                inNumberFormat = "d4";
            }
            if ( MaxUserNumber > 9999)
            {
                inNumberFormat = "d5";
            }

            // The generated numbers are public numbers; no page sets this for test users.
            importManager.UserDefaultValues.importPublic = true;

            // Each pass builds one user whose postfixes are the starting values plus i.
            for (int i = 0; i < NumberNewUsers; i++)
            {
                // For example, prefix "Test", FirstPostfix 10, i 0 and "d2" give "Test10". A value
                // wider than the format is not cut, so "d1" with 12 gives "12".
                string NumberFormat = "{0}{1:" + inNumberFormat + "}";

                // generate user name
                string Name = String.Format(NumberFormat,NamePrefix, FirstPostfix + i);

                // generate NT account
                string NtAccount = String.Format("{0}\\{1}{2}", NTDomain, NTNamePrefix, NTNameFirstPostfix + i);

                // The NT account just above uses the same i but no padding, as in "LAB\tester5".
                string Number = "";
                string InternalNumber = "";
                string InternalFaxNumber = "";

                string NumberMobilePhoneExt = "";
                if (EnableMobileExtensionNumber)
                {
                    // The extension is plain text concatenation. For example, "0171" and post
                    // number 20 with i 2 give "017122".
                    NumberMobilePhoneExt = NumberMobilePhone + (NumberMobilePhonePostNumber + i);
                }

                string FaxNumber = "";

                // Both postfixes are long values, so large starting numbers do not overflow an
                // int.
                long LastFax = FirstFaxNumberPostFix + i;
                long LastNum = FirstNumberPostFix + i;

                // The digit counts are the lengths of this user's postfixes. For example,
                // FirstNumberPostFix 98 with i 3 gives 101, which is 3 digits.
                int DigitNumber = LastNum.ToString().Length;   //number of external number digit
                int DigitInternalFaxNumber = LastFax.ToString().Length; //number of fax digit
                          
                SecurityIdentifier SID = null;

                // If GenerateFaxNumber is true, the fax number is the prefix plus the postfix.
                // Otherwise it is the bare postfix, unless FaxNumberPostFixIsEmpty is set, in
                // which case it stays empty.
                if (GenerateFaxNumber)
                {
                    FaxNumber = FaxNumberPrefix + (FirstFaxNumberPostFix + i);
                }
                else if (!FaxNumberPostFixIsEmpty)
                {
                    FaxNumber = (FirstFaxNumberPostFix + i).ToString();
                }

                // Written into the shared defaults on every pass, so they always describe the
                // current user's postfix lengths when addUser is called.
                importManager.UserDefaultValues.DigitsOfInternalNumber = DigitNumber; 
                importManager.UserDefaultValues.DigitsOfInternalFaxNumber = DigitInternalFaxNumber;
               

                // Without GenerateNumber, the public number is still the bare postfix, and the
                // flag is passed to addUser as is.
                if (GenerateNumber)
                {  //prefix of external number
                    Number = NumberPrefix + (FirstNumberPostFix + i);
                }
                else
                {
                    Number = (FirstNumberPostFix + i).ToString();
                }

                if (InternalNumberPrefix > 0)
                {
                    // The internal number is the prefix digits placed directly before the postfix.
                    // For example, prefix 2 and postfix 150 give "2150".
                    InternalNumber = (InternalNumberPrefix) + "" + (FirstNumberPostFix + i);
                }
                if (InternalFaxNumberPrefix > 0)
                {
                    InternalFaxNumber = InternalFaxNumberPrefix + "" + (FirstFaxNumberPostFix + i);
                }

                string Email = "";
                if (AssignUserEmailAddress)
                {
                    // The prefix, the number and the domain are joined with nothing between them,
                    // so no "@" is added here.
                    Email = String.Format("{0}{1}{2}", UserEmailPrefix, (UserEmailFirstPostfix + i), UserEmailDomain);
                }

                if (AssignWindowsUser)
                {
                    try
                    {
                        NTAccount ntClient = new NTAccount(NtAccount);
                        if (ntClient.IsValidTargetType(typeof(SecurityIdentifier)))
                        {
                            SID = (SecurityIdentifier)ntClient.Translate(typeof(SecurityIdentifier));
                        }
                    }
                    catch ( Exception e )
                    {
                        // A failed lookup is traced, and the user is still added without a SID.
                        SID = null;
                        ClassTrace.TraceInfo("AddUsers", "Validating NTAccount failed for {0}, Exception: {1}", NtAccount, e.Message);
                    }
                }


                // MaxUserNumber is passed as the total for every user. These users get
                // PasswordPolicyEnabled.Disabled and false in the password expiration position,
                // where the other templates use the manager's defaults.
                importManager.addUser(
                    Name,
                    "",
                    GenerateNumber,
                    Number,
                    (InternalNumber != null && InternalNumber.Length > 0) ? InternalNumber : "",
                    FaxNumber,
                    (InternalFaxNumber != null && InternalFaxNumber.Length > 0) ? InternalFaxNumber : "",
                    "",
                    true,
                    SID ,
                    Email,
                    "",         
                    true,
                    "",
                    "",
                    true,
                    MaxUserNumber,
                    true,
                    "",
                    "",
                    "",
                    true,
                    true,
                    EnableMobileExtensionNumber,
                    NumberMobilePhoneExt,
                    0,
                    0,
                    0,
                    "",
                    false,
                    PasswordPolicyEnabled.Disabled
                    );
              
                    // One progress step for each generated user.
                    worker.ReportProgress(-1,1);
                }
   
           }
        }
}
