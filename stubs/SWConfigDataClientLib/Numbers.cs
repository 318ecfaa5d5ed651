// Stand-in for the PBX configuration server's client library (SWConfigDataClientLib): numbers, locations,
// groups, the admin, phone-client and fax-client facades and the global configuration.
using System;
using System.Collections.Generic;
using System.Linq;
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.PublicNumbers;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Util;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Helpers;

namespace SWConfigDataClientLib.Proxies.PublicNumbers
{
    public class PublicNumberEntry
    {
        public string Number { get; set; }
        public bool Hide { get; set; }
    }

    public class PublicNumberEntryCollection : List<PublicNumberEntry> { }

    /// <summary>Public numbers are kept with their internal number (InternalNumberEnum); callers only pass this enum around.</summary>
    public class PublicNumberEnum
    {
    }
}

namespace SWConfigDataClientLib.Proxies.InternalNumbers
{
    public class InternalNumberEntry
    {
        public InternalNumberEntry() { PublicNumberEntryCollection = new PublicNumberEntryCollection(); }
        public int InternalNumberID { get; set; }
        public string Number { get; set; }
        public bool Hide { get; set; }
        public bool IsFaxNumber { get; set; }
        public PublicNumberEntryCollection PublicNumberEntryCollection { get; private set; }
    }

    public class InternalNumberEntryCollection : List<InternalNumberEntry> { }

    /// <summary>Internal numbers (held by their users); Update() saves changed numbers into their owners.</summary>
    public class InternalNumberEnum
    {
        readonly LibManager lib;
        List<InternalNumberEntry> items = new List<InternalNumberEntry>();
        int current = -1;

        internal InternalNumberEnum(LibManager lib) { this.lib = lib; }

        public void ExecuteIDFilter(int internalNumberId)
        {
            items = Store.Read(lib, d => d.Users.SelectMany(u => u.InternalNumberEntryCollection)
                .Where(n => n.InternalNumberID == internalNumberId).Select(n => Store.Copy(n)).ToList());
            current = -1;
        }

        public bool MoveFirst()
        {
            current = items.Count > 0 ? 0 : -1;
            return current == 0;
        }

        public InternalNumberEntry GetCurrentObject() { return items[current]; }

        public void Update()
        {
            Store.Change(lib, d =>
            {
                List<UserEntry> owners = new List<UserEntry>();
                foreach (InternalNumberEntry number in items)
                {
                    Predicate<InternalNumberEntry> same = n => n.InternalNumberID == number.InternalNumberID;
                    UserEntry owner = owners.FirstOrDefault(u => u.InternalNumberEntryCollection.Exists(same));
                    if (owner == null)
                    {
                        owner = d.Users.FirstOrDefault(u => u.InternalNumberEntryCollection.Exists(same));
                        if (owner == null)
                            throw new SArgumentException(string.Format("The internal number with id {0} does not exist.", number.InternalNumberID));
                        owners.Add(owner = Store.Copy(owner));
                    }
                    owner.InternalNumberEntryCollection[owner.InternalNumberEntryCollection.FindIndex(same)] = Store.Copy(number);
                }
                Store.SaveUsers(d, owners, new UserEntry[0]);
            });
        }
    }
}

namespace SWConfigDataClientLib.Proxies.Locations
{
    /// <summary>A location with its dialling codes; CanonicalNumberBase is the start of its public numbers.</summary>
    public class LocationEntry
    {
        public int LocationID { get; set; }
        public string Name { get; set; }
        public string CountryCode { get; set; }
        public string AreaCode { get; set; }
        public string InternationalPrefix { get; set; }
        public string NationalPrefix { get; set; }
        public string DefaultPublicAccessPrefix { get; set; }
        public string CanonicalNumberBase { get; set; }
    }

    public class LocationPrimaryCollection : List<LocationEntry> { }

    public class LocationEnum
    {
        readonly LibManager lib;
        readonly LocationPrimaryCollection collection = new LocationPrimaryCollection();

        internal LocationEnum(LibManager lib) { this.lib = lib; }

        public LocationPrimaryCollection PrimaryCollection { get { return collection; } }

        public void ExecuteAllFilter(OrderByList orderBy)
        {
            collection.Clear();
            collection.AddRange(orderBy.Apply(Store.Read(lib, d => d.Locations.Select(l => Store.Copy(l)).ToList())));
        }

        /// <summary>The loaded location whose number base starts the canonical number (longest match).</summary>
        public LocationEntry GetLocationFromLocalCollectionByCanonicalNumber(string number)
        {
            LocationEntry location = collection
                .Where(l => !string.IsNullOrEmpty(l.CanonicalNumberBase) && (number ?? "").StartsWith(l.CanonicalNumberBase))
                .OrderByDescending(l => l.CanonicalNumberBase.Length).FirstOrDefault();
            if (location == null)
                throw new SArgumentException("No location for the number " + number);
            return location;
        }

        public LocationEntry GetObjectByPrimaryKey(int locationId)
        {
            LocationEntry location = collection.Find(l => l.LocationID == locationId);
            if (location == null)
                throw new SArgumentException(string.Format("The location with id {0} does not exist.", locationId));
            return location;
        }
    }
}

namespace SWConfigDataClientLib.Proxies.Groups
{
    public class GroupEntry
    {
        public int GroupID { get; set; }
        public string Name { get; set; }
        public bool IsEveryoneGroup { get; set; }
    }

    public class GroupEnum
    {
        readonly LibManager lib;
        List<GroupEntry> groups = new List<GroupEntry>();

        internal GroupEnum(LibManager lib) { this.lib = lib; }

        /// <summary>Loads the everyone group(s) (true) or the other groups (false).</summary>
        public void ExceuteEveryoneGroupFilter(bool everyone, OrderByList orderBy)
        {
            groups = orderBy.Apply(Store.Read(lib, d => d.Groups.Where(g => g.IsEveryoneGroup == everyone).Select(g => Store.Copy(g)).ToList())).ToList();
        }

        /// <summary>The loaded group with that id; SArgumentException when it is not loaded.</summary>
        public GroupEntry GetObjectByPrimaryKey(int groupId)
        {
            GroupEntry group = groups.Find(g => g.GroupID == groupId);
            if (group == null)
                throw new SArgumentException(string.Format("The group with id {0} does not exist.", groupId));
            return group;
        }
    }
}

namespace SWConfigDataClientLib.Proxies.Admin
{
    /// <summary>A range of internal numbers of a location.</summary>
    public class NumberRangeAdminViewEntry
    {
        public int LocationID { get; set; }
        public string Name { get; set; }
        public string FirstNumber { get; set; }
        public string LastNumber { get; set; }
    }

    public class NumberRangeAdminViewPrimaryCollection : List<NumberRangeAdminViewEntry> { }

    public class AdminFacade
    {
        readonly LibManager lib;

        internal AdminFacade(LibManager lib) { this.lib = lib; }

        public void FreeForReuse() { }

        public int GetCurrentUserID()
        {
            return Store.Read(lib, d => lib.CheckLogin(d));
        }

        public NumberRangeAdminViewPrimaryCollection GetNumberRangeAdminView1()
        {
            NumberRangeAdminViewPrimaryCollection result = new NumberRangeAdminViewPrimaryCollection();
            result.AddRange(Store.Read(lib, d => d.NumberRanges.Select(r => Store.Copy(r)).ToList()));
            return result;
        }

        /// <summary>
        /// Looks the mailbox up on the mail server: 0 = found (um, umId set). This server has no Exchange
        /// server attached, so nothing is found.
        /// </summary>
        public int HasMailbox(string mailbox, ref string um, ref string umId)
        {
            return Store.Read(lib, d => 1);
        }

        /// <summary>
        /// Makes "+CC AREA NUMBER" from a number as dialled at the location: a canonical number stays,
        /// otherwise the public access prefix is required and removed, then the international or national
        /// prefix, or else the area code, is applied. Throws SArgumentException for anything else.
        /// </summary>
        public string MakeNumberCanonical(string number, int locationId)
        {
            LocationEntry location = Store.Read(lib, d => d.Locations.Find(l => l.LocationID == locationId));
            if (location == null)
                throw new SArgumentException(string.Format("The location with id {0} does not exist.", locationId));
            string n = NumberHelper.removeNonValidChars(number);
            if (string.IsNullOrEmpty(number) || n.Length != number.Count(c => !" -/().".Contains(c)) || n.LastIndexOf('+') > 0 || n.IndexOfAny("*#".ToCharArray()) >= 0)
                throw new SArgumentException("Not a telephone number: " + number);
            string prefix = location.DefaultPublicAccessPrefix ?? "";
            if (!n.StartsWith("+"))
            {
                if (!n.StartsWith(prefix) || n.Length == prefix.Length)
                    throw new SArgumentException("Not a public number (no public access prefix): " + number);
                n = n.Substring(prefix.Length);
                if (!string.IsNullOrEmpty(location.InternationalPrefix) && n.StartsWith(location.InternationalPrefix))
                    n = "+" + n.Substring(location.InternationalPrefix.Length);
                else if (!string.IsNullOrEmpty(location.NationalPrefix) && n.StartsWith(location.NationalPrefix))
                    n = "+" + location.CountryCode + n.Substring(location.NationalPrefix.Length);
                else
                    n = "+" + location.CountryCode + location.AreaCode + n;
            }
            if (n.Length < 4)
                throw new SArgumentException("Not a public number: " + number);
            return n;
        }
    }
}

namespace SWConfigDataClientLib.Proxies.PhoneClient
{
    public class PhoneClientFacade
    {
        readonly LibManager lib;

        internal PhoneClientFacade(LibManager lib) { this.lib = lib; }

        /// <summary>Sets the mobile numbers (MINs) of a user.</summary>
        public void SetUserMINs(int userId, SStringList numbers)
        {
            Store.Change(lib, d =>
            {
                d.UserMINs.RemoveAll(m => m.UserID == userId);
                UserMINsEntry entry = new UserMINsEntry { UserID = userId };
                entry.Numbers.AddRange(numbers);
                d.UserMINs.Add(entry);
            });
        }
    }
}

namespace SWConfigDataClientLib.Proxies.GlobalConfig
{
    public class GlobalConfigItems
    {
        public int DefaultCallAccessProfileID { get; set; }
        public int DefaultFeatureProfileID { get; set; }
        public int DefaultAdminProfileID { get; set; }
        public void FreeForReuse() { }
    }

    public class GlobalConfigEntry
    {
        public int DefaultInitialPasswordExpiration { get; set; }
        public string DefaultVoiceMailFile { get; set; }
        public string MailServer { get; set; }
        public bool IsMailServerNull { get { return MailServer == null; } }
        public string VoiceMailSenderAddress { get; set; }
        public bool IsVoiceMailSenderAddressNull { get { return VoiceMailSenderAddress == null; } }
        public bool UseSMTPAuthentication { get; set; }
        public string SMTPUser { get; set; }
        public bool IsSMTPUserNull { get { return SMTPUser == null; } }
        public string SMTPPasswordDecrypted { get; set; }
        public bool IsSMTPPasswordNull { get { return SMTPPasswordDecrypted == null; } }
    }
}

namespace SWConfigDataClientLib.Proxies.FaxClient
{
    public class FaxClientLocalConfigEntry
    {
        public int UserID { get; set; }
        public bool Cover { get; set; }
        public string StationID { get; set; }
        public string Company { get; set; }
        public string Address { get; set; }
        public string Department { get; set; }
        public string Email { get; set; }
        public int InternalNumber { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
    }

    public class FaxClientFacade
    {
        readonly LibManager lib;

        internal FaxClientFacade(LibManager lib) { this.lib = lib; }

        /// <summary>Sets the fax client's local settings of a user.</summary>
        public void SetLocalSettings(int userId, FaxClientLocalConfigEntry entry)
        {
            Store.Change(lib, d =>
            {
                d.FaxClientSettings.RemoveAll(s => s.UserID == userId);
                FaxClientLocalConfigEntry copy = Store.Copy(entry);
                copy.UserID = userId;
                d.FaxClientSettings.Add(copy);
            });
        }
    }
}
