// Stand-in for the PBX configuration server's client library (SWConfigDataClientLib): the server's data.
// The "server" is an XML file, read at first use and written back after every change, so separate runs
// and programs see the same server. Path: environment variable SWCONFIG_STORE, else
// <ApplicationData>/SWConfigStandIn/store.xml. A missing file starts from the embedded seed-store.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using SWConfigDataClientLib.Proxies.Admin;
using SWConfigDataClientLib.Proxies.FaxClient;
using SWConfigDataClientLib.Proxies.Files;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.Groups;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataSharedLib.Exceptions;

namespace SWConfigDataClientLib.Util
{
    /// <summary>All data of the server (the XML store file).</summary>
    public class StoreData
    {
        public List<LocationEntry> Locations = new List<LocationEntry>();
        public List<GroupEntry> Groups = new List<GroupEntry>();
        public List<ProfileEntry> Profiles = new List<ProfileEntry>();
        public List<NumberRangeAdminViewEntry> NumberRanges = new List<NumberRangeAdminViewEntry>();
        public GlobalConfigItems GlobalConfigItems = new GlobalConfigItems();
        public GlobalConfigEntry GlobalConfig = new GlobalConfigEntry();
        public List<UserEntry> Users = new List<UserEntry>();
        public List<StoredFile> Files = new List<StoredFile>();
        public List<FaxClientLocalConfigEntry> FaxClientSettings = new List<FaxClientLocalConfigEntry>();
        public List<UserMINsEntry> UserMINs = new List<UserMINsEntry>();
    }

    public enum ProfileKind { CallPermission, Feature, Admin }

    /// <summary>A call-permission, feature or admin profile.</summary>
    public class ProfileEntry
    {
        public int ProfileID;
        public string Name;
        public ProfileKind Kind;
    }

    public class StoredFile
    {
        public FileListEntry Entry;
        public byte[] Content;
    }

    /// <summary>The mobile numbers (MINs) of one user.</summary>
    public class UserMINsEntry
    {
        public int UserID;
        public List<string> Numbers = new List<string>();
    }

    internal static class Store
    {
        static readonly object sync = new object();
        static readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();
        static StoreData data;
        static string loadedPath;
        static DateTime loadedTime;   // MinValue: taken from the seed, not yet written
        static long loadedLength;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("SWCONFIG_STORE");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SWConfigStandIn"), "store.xml");
                return path;
            }
        }

        static XmlSerializer Serializer(Type type)
        {
            lock (serializers)
            {
                XmlSerializer s;
                if (!serializers.TryGetValue(type, out s))
                    serializers[type] = s = new XmlSerializer(type);
                return s;
            }
        }

        /// <summary>Deep copy of a plain data object (the client never holds the server's objects).</summary>
        internal static T Copy<T>(T item)
        {
            XmlSerializer s = Serializer(typeof(T));
            using (MemoryStream stream = new MemoryStream())
            {
                s.Serialize(stream, item);
                stream.Position = 0;
                return (T)s.Deserialize(stream);
            }
        }

        /// <summary>Runs f on the server's data after checking the login; a change is written to the file.</summary>
        internal static T Use<T>(LibManager lib, bool write, Func<StoreData, T> f)
        {
            lock (sync)
            {
                StoreData d = Current();
                lib.CheckLogin(d);
                try
                {
                    T result = f(d);
                    if (write)
                        Save(d);
                    return result;
                }
                catch
                {
                    if (write)
                        data = null;    // drop a half-made change: reload on next use
                    throw;
                }
            }
        }

        internal static T Read<T>(LibManager lib, Func<StoreData, T> f)
        {
            return Use(lib, false, f);
        }

        internal static void Change(LibManager lib, Action<StoreData> change)
        {
            Use(lib, true, d => { change(d); return 0; });
        }

        static StoreData Current()
        {
            string path = FilePath;
            FileInfo file = new FileInfo(path);
            if (file.Exists)
            {
                if (data == null || path != loadedPath || file.LastWriteTimeUtc != loadedTime || file.Length != loadedLength)
                {
                    using (Stream stream = file.OpenRead())
                        data = (StoreData)Serializer(typeof(StoreData)).Deserialize(stream);
                    Remember(path, file);
                }
            }
            else if (data == null || path != loadedPath || loadedTime != DateTime.MinValue)
            {
                using (Stream stream = typeof(Store).Assembly.GetManifestResourceStream("seed-store.xml"))
                    data = (StoreData)Serializer(typeof(StoreData)).Deserialize(stream);
                loadedPath = path;
                loadedTime = DateTime.MinValue;
            }
            return data;
        }

        static void Remember(string path, FileInfo file)
        {
            loadedPath = path;
            loadedTime = file.LastWriteTimeUtc;
            loadedLength = file.Length;
        }

        static void Save(StoreData d)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedPath)));
            using (Stream stream = File.Create(loadedPath))
                Serializer(typeof(StoreData)).Serialize(stream, d);
            Remember(loadedPath, new FileInfo(loadedPath));
        }

        /// <summary>A SQL LIKE pattern ('%' or '*' = any text, '_' = one character), case-insensitive.</summary>
        internal static Regex Like(string pattern)
        {
            string r = Regex.Escape(pattern ?? "%").Replace("%", ".*").Replace(@"\*", ".*").Replace("_", ".");
            return new Regex("^" + r + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        /// <summary>
        /// Writes users: the incoming entries are inserted (UserID 0: new ids for the user and its new
        /// internal numbers are set on the client's entries) or replace the stored ones; removed entries are
        /// deleted with their files, MINs and fax settings. The unique keys of the server's database
        /// are checked first, so a refused update changes nothing.
        /// </summary>
        internal static void SaveUsers(StoreData d, IList<UserEntry> incoming, IEnumerable<UserEntry> removed)
        {
            HashSet<int> gone = new HashSet<int>(removed.Select(u => u.UserID));
            HashSet<int> replaced = new HashSet<int>(incoming.Where(u => u.UserID != 0).Select(u => u.UserID));
            foreach (int id in replaced)
                if (!d.Users.Any(u => u.UserID == id))
                    throw new SArgumentException(string.Format("The user with id {0} does not exist.", id));
            CheckUnique(d.Users.Where(u => !replaced.Contains(u.UserID) && !gone.Contains(u.UserID)).Concat(incoming));

            int nextUserID = d.Users.Select(u => u.UserID).DefaultIfEmpty(0).Max() + 1;
            int nextNumberID = d.Users.SelectMany(u => u.InternalNumberEntryCollection).Select(n => n.InternalNumberID).DefaultIfEmpty(0).Max() + 1;
            d.Users.RemoveAll(u => gone.Contains(u.UserID) || replaced.Contains(u.UserID));
            d.Files.RemoveAll(f => f.Entry.Scope == FileScope.User && gone.Contains(f.Entry.UserID));
            d.UserMINs.RemoveAll(m => gone.Contains(m.UserID));
            d.FaxClientSettings.RemoveAll(s => gone.Contains(s.UserID));
            foreach (UserEntry user in incoming)
            {
                if (user.UserID == 0)
                    user.UserID = nextUserID++;
                foreach (InternalNumberEntry number in user.InternalNumberEntryCollection)
                    if (number.InternalNumberID == 0)
                        number.InternalNumberID = nextNumberID++;
                foreach (var forwarding in user.FaxForwardingEntryCollection)
                    forwarding.UserID = user.UserID;
                foreach (var address in user.UserEmailAddressesEntryCollection)
                    address.UserID = user.UserID;
                d.Users.Add(Copy(user));
            }
        }

        static void CheckUnique(IEnumerable<UserEntry> users)
        {
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (UserEntry user in users)
            {
                Unique(seen, "dbo.Users", "IX_Users_Name", user.Name);
                foreach (InternalNumberEntry number in user.InternalNumberEntryCollection)
                {
                    Unique(seen, "dbo.InternalNumbers", "IX_InternalNumbers_Number", number.Number);
                    foreach (var publicNumber in number.PublicNumberEntryCollection)
                        Unique(seen, "dbo.PublicNumbers", "IX_PublicNumbers_Number", publicNumber.Number);
                }
                foreach (var address in user.UserEmailAddressesEntryCollection)
                    Unique(seen, "dbo.UserEmailAddresses", "IX_UserEmailAddresses_Address", address.Address);
            }
        }

        static void Unique(HashSet<string> seen, string table, string index, string value)
        {
            if (!string.IsNullOrEmpty(value) && !seen.Add(table + "|" + value))
                throw new SBaseException(string.Format("Cannot insert duplicate key row in object '{0}' with unique index '{1}'. The duplicate key value is ({2}).", table, index, value));
        }
    }
}
