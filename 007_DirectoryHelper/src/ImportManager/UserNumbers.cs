/*
 * Derives a user's public and internal numbers, for voice and for fax, from the numbers found in
 * an import source. UserDefaultValues holds the settings for one import. UserNumbers runs
 * ProcessNumber once for the phone number and once for the fax number. Each run makes the public
 * form canonical through the import manager's admin facade and takes the internal number as the
 * trailing digits. The import manager also keeps a cached canonicalDialUser for the last location
 * seen, and ProcessNumber refreshes it only when the location changes.
 */
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.PublicNumbers;

namespace DirectoryHelper.ImportManager
{
    /// <summary>
    /// Defaults shared across one import. Generating test users sets importPublic and the digit
    /// counts.
    /// </summary>
    public class UserDefaultValues
    {   
        public bool CopyCallRoutingsAndAnnouncements;
        public int DefaultLocationID;
        public bool DetectLocationByTelephoneNumber;
        public int ProfileID;
        public int[] GroupIDs;

        /// <summary>
        /// importPublic decides whether a public number is kept. Either it or createInternal turns
        /// on the canonicalization step in ProcessNumber.
        /// </summary>
        public bool importPublic;
        public bool createInternal;
        /// <summary>
        /// The count of trailing digits that NumberByDigit keeps. A value of 0 always gives an
        /// empty internal number.
        /// </summary>
        public int DigitsOfInternalNumber;
        public int DigitsOfInternalFaxNumber;

        public int FeatureProfileID;
        public int AdminProfileID;

    }

    public class UserNumbers
    {
        public string UserName;

        public string PublicNumber;
        public string InternalNumber;

        public string PublicFaxNumber;
        public string InternalFaxNumber;
        public bool bFaxNumber;

        /// <summary>
        /// The phone number is processed first and the fax number second, each with the same
        /// location and defaults. Each run writes only its own pair of fields.
        /// </summary>
        public UserNumbers(UserImportManager userImportManager, PublicNumberEnum publicNumberEnum, LocationEntry location, string UserName, string FoundNumber, string FoundFaxNumber, UserDefaultValues userDefaultValues)
        {
            this.UserName = UserName;
            ProcessNumber(userImportManager, publicNumberEnum, location, UserName, FoundNumber, userDefaultValues, false);
            ProcessNumber(userImportManager, publicNumberEnum, location, UserName, FoundFaxNumber, userDefaultValues, true);
        }

        private void ProcessNumber(UserImportManager userImportManager, PublicNumberEnum publicNumberEnum, LocationEntry location, string UserName, string FoundNumber, UserDefaultValues userDefaultValues, bool bIsFax)
        {
            string PublicNumber;
            string InternalNumber;


            if ((userDefaultValues.importPublic) || (userDefaultValues.createInternal))
            {
                // The entry is looked up again only when none is cached or the cached one belongs
                // to another location. Users from the same location therefore share one query.
                if ((userImportManager.canonicalDialUser == null) || (userImportManager.canonicalDialUser.LocationID != location.LocationID))
                {
                    userImportManager.canonicalDialUserEnum.ExecuteLocationFilter(location.LocationID, new SWConfigDataClientLib.Data.OrderByList());
                    if (userImportManager.canonicalDialUserEnum.PrimaryCollection.Count > 0)
                    {
                        // Only the first entry of the filtered collection is used. An empty result
                        // leaves the cache null, which makes the code below only strip characters.
                        userImportManager.canonicalDialUser = userImportManager.canonicalDialUserEnum.PrimaryCollection[0];
                    }
                    else
                    {
                        userImportManager.canonicalDialUser = null;
                    }
                }

                // A number that is already canonical is passed to MakeNumberCanonical after
                // stripping, and only when the location has a canonicalDialUser.
                if (SWConfigDataSharedLib.Helpers.NumberHelper.IsNumberCanonical(FoundNumber))
                {
                    if (userImportManager.canonicalDialUser == null)
                    {
                        PublicNumber = SWConfigDataSharedLib.Helpers.NumberHelper.removeNonValidChars(FoundNumber);
                    }
                    else
                    {
                        PublicNumber = userImportManager.m_AdminFacade.MakeNumberCanonical(SWConfigDataSharedLib.Helpers.NumberHelper.removeNonValidChars(FoundNumber), location.LocationID);
                    }
                }
                else
                {
                    if (userImportManager.canonicalDialUser == null)
                    {
                        PublicNumber = SWConfigDataSharedLib.Helpers.NumberHelper.removeNonValidChars(FoundNumber);
                    }
                    else
                    {
                        try
                        {
                            string sCallInfo;
                            string sMakeCanonical;
                            if (SWConfigDataSharedLib.Helpers.NumberHelper.IsNumberCanonical(FoundNumber))
                            {
                                sCallInfo = FoundNumber;
                            }
                            else
                            {
                                // A number that is not canonical gets the location's public access
                                // prefix in front before it is converted.
                                sCallInfo = location.DefaultPublicAccessPrefix + FoundNumber;
                            }

                            sMakeCanonical = userImportManager.m_AdminFacade.MakeNumberCanonical(sCallInfo, location.LocationID);
                            // When the combined text is exactly "0", the result is cleared to an
                            // empty string.
                            if (sCallInfo == "0")
                            {
                                sMakeCanonical = "";
                            }
                            PublicNumber = sMakeCanonical;
                        }
                        catch
                        {
                            // If conversion throws, the stripped original number is used instead.
                            PublicNumber = SWConfigDataSharedLib.Helpers.NumberHelper.removeNonValidChars(FoundNumber);
                        }

                    }

                }
            }
            else
            {
                PublicNumber = "";
            }
            InternalNumber = "";
            // The fax digit count is used only for a fax that has a public number. A phone number,
            // or a fax whose public number is empty, uses the internal-number digit count. The
            // internal number is always taken from the original found number, not from the public
            // form.
            if ( PublicNumber.Length > 0 && ( bIsFax != false))
            {
                InternalNumber = NumberByDigit(userDefaultValues, FoundNumber, userDefaultValues.DigitsOfInternalFaxNumber);
            }
            else
            {
                InternalNumber = NumberByDigit(userDefaultValues, FoundNumber, userDefaultValues.DigitsOfInternalNumber);
            }

            // The public number is cleared here as well, so with only createInternal set the
            // canonicalization above still runs, but only the internal number is kept.
            if (!userDefaultValues.importPublic)
            {
                PublicNumber = "";
            }

            if (bIsFax)
            {
                PublicFaxNumber = PublicNumber;
                InternalFaxNumber = InternalNumber;

            }
            else
            {
                this.PublicNumber = PublicNumber;
                this.InternalNumber = InternalNumber;

            }

        }

        /// <summary>
        /// Strips the number and keeps its last N characters. For example, "891234567" with 3
        /// digits gives "567". A number shorter than N, or N equal to 0, gives an empty string.
        /// </summary>
        private string NumberByDigit(UserDefaultValues userDefaultValues, string foundNumber, int digitsOfInternalNumber)
        {
            string internalNum = SWConfigDataSharedLib.Helpers.NumberHelper.removeNonValidChars(foundNumber);

            if (internalNum.Length >= digitsOfInternalNumber && digitsOfInternalNumber != 0)
            {
                internalNum = internalNum.Substring(internalNum.Length - digitsOfInternalNumber);
            }
            else
            {
                return internalNum = "";
            }
            return internalNum;
        }
    }
}
