// Stand-in for the PBX configuration server's client library (SWConfigDataClientLib): users (UserEnum and
// its collections, UserEntry with the collections a user carries) and the value lists (Proxies).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Util;

namespace SWConfigDataClientLib.Proxies
{
    [Flags]
    public enum ValueLists { Users = 1, Profiles = 2, Features = 4, Groups = 8, LocationMultiCell = 16 }

    /// <summary>Value lists by name: the ValueLists member names; the users list also as "UserID".</summary>
    public class ValueListCollection : Dictionary<string, ValueList>
    {
    }

    public class ValueItem
    {
        public ValueItem(int key, string text) { Key = key; Text = text; }
        public int Key { get; private set; }
        public int KeyInt { get { return Key; } }
        public string Text { get; private set; }
        public override string ToString() { return Text; }
    }

    public class SimpleValueList : List<ValueItem>
    {
    }

    public class ValueList
    {
        readonly SimpleValueList values = new SimpleValueList();

        internal ValueList(IEnumerable<ValueItem> items) { values.AddRange(items); }

        public SimpleValueList Values { get { return values; } }

        /// <summary>The item with that key, or null.</summary>
        public ValueItem getItemByID(int id)
        {
            return values.Find(v => v.KeyInt == id);
        }
    }
}

namespace SWConfigDataClientLib.Proxies.Users
{
    public enum PasswordPolicyEnabled { UseSystemSetting, Disabled }
    public enum SIPAuthMode { None, Challenge }
    public enum LoginDeviceType { IpPbxPc }
    public enum DefaultFwdForCallsMode { None, Number, Voicemail }
    public enum FaxType { Standard }

    public class UserNTAccountEntry
    {
        public string NTAccount { get; set; }
    }

    public class MembershipEntry
    {
        public int GroupID { get; set; }
    }

    /// <summary>Type 0 = to the fax client, 1 = to mail (Data "PDF", "TIFF" or "TIFF+PDF"), 2 = to a printer.</summary>
    public class FaxForwardingEntry
    {
        public short Type { get; set; }
        public int UserID { get; set; }
        public string Address { get; set; }
        public string Data { get; set; }
    }

    public class UserEmailAddressesEntry
    {
        public enum EmailTypes { DefaultEmail }
        public short Type { get; set; }
        public string Address { get; set; }
        public int UserID { get; set; }
    }

    public class UserNTAccountEntryCollection : List<UserNTAccountEntry> { }
    public class MembershipEntryCollection : List<MembershipEntry> { }
    public class FaxForwardingEntryCollection : List<FaxForwardingEntry>
    {
        public void RemoveAll() { Clear(); }
    }
    public class UserEmailAddressesEntryCollection : List<UserEmailAddressesEntry> { }

    public class UserEntry
    {
        public UserEntry()
        {
            InternalNumberEntryCollection = new InternalNumberEntryCollection();
            UserNTAccountEntryCollection = new UserNTAccountEntryCollection();
            MembershipEntryCollection = new MembershipEntryCollection();
            FaxForwardingEntryCollection = new FaxForwardingEntryCollection();
            UserEmailAddressesEntryCollection = new UserEmailAddressesEntryCollection();
        }

        /// <summary>The values a new user gets on the server.</summary>
        public void SetDefaultValues()
        {
            CodecG711 = CodecG729 = true;
            EnablePhoneCallList = SecondCallEnabled = true;
            MaxPhoneCallListLen = 100;
            MaxRedialListLen = 20;
            MaxVoiceMailRecLen = 180;
            FwdOnNoAnswerTimeout = 15;
            SIPAuthMode = SIPAuthMode.Challenge;
        }

        public UserEntry Clone() { return Store.Copy(this); }

        public int UserID { get; set; }
        public string Name { get; set; }
        public string Comment { get; set; }
        public string IpPbxPasswordDecrypted { get; set; }
        public string LanPhonePin { get; set; }
        public string NumberMobilePhone { get; set; }
        public string EMailAddr { get; set; }
        public string AutoLoginPhone { get; set; }
        public string SIPUserID { get; set; }
        public string SIPUserName { get; set; }
        public string SIPPasswordDecrypted { get; set; }
        public string ExchangeMailbox { get; set; }
        public string ExchangeMailboxID { get; set; }
        public string DefaultFwdNum { get; set; }
        public string FwdOnBusyNumber { get; set; }
        public string FwdOnNoAnswerNumber { get; set; }
        public string VoiceMailFile { get; set; }
        public bool IsVoiceMailFileNull { get { return VoiceMailFile == null; } }
        public void SetVoiceMailFileNull() { VoiceMailFile = null; }

        public bool AutoLogin { get; set; }
        public bool IpPbxLoginAllowed { get; set; }
        public bool MobileExtensionEnabled { get; set; }
        public bool Locked { get; set; }
        public bool CodecG711 { get; set; }
        public bool CodecG729 { get; set; }
        public bool CodecT38 { get; set; }
        public bool ConferenceUser { get; set; }
        public bool SIPLoginAllowed { get; set; }
        public bool WindowsLoginAllowed { get; set; }
        public bool H323LoginAllowed { get; set; }
        public bool PasswordExpired { get; set; }
        public bool ACDEnabled { get; set; }
        public bool DelPhoneCallListOnExit { get; set; }
        public bool DelPhoneCBListOnExit { get; set; }
        public bool DelRedialListOnExit { get; set; }
        public bool DisableLCRForNextCall { get; set; }
        public bool EnableParallelCalls { get; set; }
        public bool EnablePhoneCallList { get; set; }
        public bool RedialImmediately { get; set; }
        public bool SecondCallEnabled { get; set; }
        public bool SuppressOwnNumber { get; set; }

        public int LocationID { get; set; }
        public int ProfileID { get; set; }
        public int FeatureProfileID { get; set; }
        public int AdminProfileID { get; set; }
        public int MaxVoiceMailRecLen { get; set; }
        public int MaxPhoneCallListLen { get; set; }
        public int MaxRedialListLen { get; set; }
        public int FwdOnNoAnswerTimeout { get; set; }
        public int NewVoicemail { get; set; }
        public short DefaultFwd { get; set; }
        public short FwdOnBusy { get; set; }
        public short FwdOnNoAnswer { get; set; }
        public short FwdSecCall { get; set; }
        public short RecordingCodec { get; set; }
        public FaxType FaxType { get; set; }
        public SIPAuthMode SIPAuthMode { get; set; }
        public LoginDeviceType LoginDeviceType { get; set; }
        public PasswordPolicyEnabled PasswordPolicyEnabled { get; set; }

        /// <summary>The user's configuration blob (public only for the store file).</summary>
        public byte[] UserConfigData { get; set; }
        public byte[] GetUserConfigData() { return UserConfigData; }
        public void SetUserConfigData(byte[] data) { UserConfigData = data; }

        public InternalNumberEntryCollection InternalNumberEntryCollection { get; private set; }
        public UserNTAccountEntryCollection UserNTAccountEntryCollection { get; private set; }
        public MembershipEntryCollection MembershipEntryCollection { get; private set; }
        public FaxForwardingEntryCollection FaxForwardingEntryCollection { get; private set; }
        public UserEmailAddressesEntryCollection UserEmailAddressesEntryCollection { get; private set; }
    }

    public class UserEntrySortableCollection : List<UserEntry>
    {
        public UserEntrySortableCollection(IEnumerable<UserEntry> users) : base(users) { }
    }

    /// <summary>
    /// The client-side list of an enum (bindable). Removing an entry that exists on the server marks it
    /// for deletion by the next Update(); Clear() and RemoveFromLocalCollection act on the list only.
    /// </summary>
    public class UserPrimaryCollection : BindingList<UserEntry>
    {
        internal readonly List<UserEntry> Removed = new List<UserEntry>();

        protected override void RemoveItem(int index)
        {
            if (this[index].UserID != 0)
                Removed.Add(this[index]);
            base.RemoveItem(index);
        }

        public void RemoveAll()
        {
            while (Count > 0)
                RemoveAt(0);
        }

        public void RemoveFromLocalCollection(UserEntry entry)
        {
            int index = IndexOf(entry);
            if (index >= 0)
                base.RemoveItem(index);
        }

        public bool ContainsEntryInLocalCollectionByName(string name)
        {
            return this.Any(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public bool ContainsEntryInLocalCollectionByLanPhonePin(string pin)
        {
            return !string.IsNullOrEmpty(pin) && this.Any(u => u.LanPhonePin == pin);
        }

        public UserEntrySortableCollection CreateSortableFilterCollection()
        {
            return new UserEntrySortableCollection(this);
        }

        internal void Load(IEnumerable<UserEntry> users)
        {
            RaiseListChangedEvents = false;
            ClearItems();
            foreach (UserEntry user in users)
                Add(user);
            Removed.Clear();
            RaiseListChangedEvents = true;
            ResetBindings();
        }
    }

    /// <summary>Queries users into PrimaryCollection; Update() writes the collection's changes to the server.</summary>
    public class UserEnum
    {
        readonly LibManager lib;
        readonly UserPrimaryCollection collection = new UserPrimaryCollection();
        int current = -1;

        internal UserEnum(LibManager lib) { this.lib = lib; }

        public UserPrimaryCollection PrimaryCollection { get { return collection; } }

        /// <summary>Users whose name matches a LIKE pattern ("%" or "*" = any text), e.g. "Test%".</summary>
        public void ExecuteNameFilter(string pattern, OrderByList orderBy)
        {
            var like = Store.Like(pattern);
            Fill(u => like.IsMatch(u.Name ?? ""), orderBy);
        }

        public void ExecuteIDFilter(int userId)
        {
            Fill(u => u.UserID == userId, null);
        }

        public void ExecuteLocationFilter(int locationId, OrderByList orderBy)
        {
            Fill(u => u.LocationID == locationId, orderBy);
        }

        void Fill(Func<UserEntry, bool> match, OrderByList orderBy)
        {
            List<UserEntry> users = Store.Read(lib, d => d.Users.Where(match).Select(u => Store.Copy(u)).ToList());
            collection.Load(orderBy == null ? users : orderBy.Apply(users));
            current = -1;
        }

        public void Clear()
        {
            collection.Load(new UserEntry[0]);
            current = -1;
        }

        public bool MoveFirst()
        {
            current = collection.Count > 0 ? 0 : -1;
            return current == 0;
        }

        public UserEntry GetCurrentObject() { return collection[current]; }

        /// <summary>
        /// Creates the new entries (ids are set on them), saves the others and deletes the removed ones.
        /// A duplicate user name, internal/public number or e-mail address is refused (duplicate key).
        /// </summary>
        public void Update()
        {
            Store.Change(lib, d => Store.SaveUsers(d, collection.ToList(), collection.Removed));
            collection.Removed.Clear();
        }

        public ValueListCollection getValueLists(ValueLists lists)
        {
            return Store.Read(lib, d =>
            {
                ValueListCollection result = new ValueListCollection();
                if ((lists & ValueLists.Users) != 0)
                    result["UserID"] = result[ValueLists.Users.ToString()] = new ValueList(d.Users.OrderBy(u => u.Name).Select(u => new ValueItem(u.UserID, u.Name)));
                if ((lists & ValueLists.Profiles) != 0)
                    result[ValueLists.Profiles.ToString()] = Profiles(d, ProfileKind.CallPermission);
                if ((lists & ValueLists.Features) != 0)
                    result[ValueLists.Features.ToString()] = Profiles(d, ProfileKind.Feature);
                if ((lists & ValueLists.Groups) != 0)
                    result[ValueLists.Groups.ToString()] = new ValueList(d.Groups.Select(g => new ValueItem(g.GroupID, g.Name)));
                if ((lists & ValueLists.LocationMultiCell) != 0)
                    result[ValueLists.LocationMultiCell.ToString()] = new ValueList(d.Locations.Select(l => new ValueItem(l.LocationID, l.Name)));
                return result;
            });
        }

        static ValueList Profiles(StoreData d, ProfileKind kind)
        {
            return new ValueList(d.Profiles.Where(p => p.Kind == kind).Select(p => new ValueItem(p.ProfileID, p.Name)));
        }
    }
}
