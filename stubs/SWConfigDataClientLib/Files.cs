// Stand-in for the PBX configuration server's client library (SWConfigDataClientLib): the server's file
// store (FilesFacade), files with owner, scope, category, attributes and content.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SWConfigDataClientLib.Util;
using SWConfigDataSharedLib.Exceptions;

namespace SWConfigDataClientLib.Proxies.Files
{
    public enum FileScope { Unknown, SystemDefault, Global, UserDefault, User }

    /// <summary>The predefined file categories (FileListEntry.Category; other categories are free text).</summary>
    public static class PreDefinedFileCategory
    {
        public const string VoiceAnnouncement = "VoiceAnnouncement";
        public const string VoiceWebInternalMusicOnHold = "VoiceWebInternalMusicOnHold";
        public const string VoiceAvatar = "VoiceAvatar";
    }

    /// <summary>One file of the store; UserID is the owner of a User-scope file (IsUserIDNull otherwise).</summary>
    public class FileListEntry
    {
        public Guid FileID { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public FileScope Scope { get; set; }
        public int UserID { get; set; }
        public bool IsUserIDNull { get; set; }
        public int OriginalFileSize { get; set; }
        public bool Hidden { get; set; }
        public bool Private { get; set; }
        public string Description { get; set; }
        public bool SystemFile { get; set; }
        public bool ReadOnly { get; set; }
        public string Culture { get; set; }

        internal FileListEntry Copy() { return (FileListEntry)MemberwiseClone(); }
    }

    public class FileListPrimaryCollection : List<FileListEntry>
    {
        internal FileListPrimaryCollection(IEnumerable<FileListEntry> files) : base(files) { }
    }

    public class FilesFacade
    {
        readonly LibManager lib;

        internal FilesFacade(LibManager lib) { this.lib = lib; }

        public void FreeForReuse() { }

        public FileListPrimaryCollection GetAllFiles()
        {
            return Find(f => true);
        }

        /// <summary>
        /// Files of a scope whose name matches the LIKE pattern and whose category is one of the two given
        /// (both empty: any); for scope User only the files of userId. The last flag is not used here.
        /// </summary>
        public FileListPrimaryCollection GetFileList(string pattern, FileScope scope, string category1, string category2, int userId, bool reserved)
        {
            var like = Store.Like(pattern);
            bool anyCategory = string.IsNullOrEmpty(category1) && string.IsNullOrEmpty(category2);
            return Find(f => f.Scope == scope && like.IsMatch(f.Name) && (scope != FileScope.User || f.UserID == userId)
                && (anyCategory || f.Category == category1 || f.Category == category2));
        }

        FileListPrimaryCollection Find(Func<FileListEntry, bool> match)
        {
            return new FileListPrimaryCollection(Store.Read(lib, d => d.Files.Select(f => f.Entry).Where(match).Select(f => f.Copy()).ToList()));
        }

        public byte[] GetIpPbxFileBuffer(FileListEntry file)
        {
            return Store.Read(lib, d => (byte[])Stored(d, file).Content.Clone());
        }

        /// <summary>
        /// Stores a file; a file of the same name, scope and owner is replaced when overwrite is set,
        /// otherwise refused (duplicate key).
        /// </summary>
        public FileListEntry AddIpPbxFile(string name, FileScope scope, string category, int userId, bool hidden, bool isPrivate,
            string description, bool systemFile, bool readOnly, string culture, byte[] content, bool overwrite)
        {
            bool user = scope == FileScope.User;
            FileListEntry entry = new FileListEntry
            {
                Name = name, Scope = scope, Category = category, UserID = user ? userId : 0, IsUserIDNull = !user,
                OriginalFileSize = content.Length, Hidden = hidden, Private = isPrivate, Description = description,
                SystemFile = systemFile, ReadOnly = readOnly, Culture = culture
            };
            Store.Change(lib, d =>
            {
                if (user && !d.Users.Any(u => u.UserID == userId))
                    throw new SArgumentException(string.Format("The user with id {0} does not exist.", userId));
                StoredFile old = d.Files.Find(f => f.Entry.Scope == scope && f.Entry.UserID == entry.UserID
                    && string.Equals(f.Entry.Name, name, StringComparison.OrdinalIgnoreCase));
                if (old != null && !overwrite)
                    throw new SBaseException(string.Format("Cannot insert duplicate key row in object 'dbo.IpPbxFiles' with unique index 'IX_IpPbxFiles_Name'. The duplicate key value is ({0}, {1}, {2}).", name, scope, entry.UserID));
                entry.FileID = old != null ? old.Entry.FileID : Guid.NewGuid();
                d.Files.Remove(old);
                d.Files.Add(new StoredFile { Entry = entry.Copy(), Content = (byte[])content.Clone() });
            });
            return entry;
        }

        public FileListEntry AddIpPbxFile(string name, FileScope scope, string category, int userId, bool hidden, bool isPrivate,
            string description, bool systemFile, bool readOnly, string culture, string localFilePath, bool overwrite)
        {
            return AddIpPbxFile(name, scope, category, userId, hidden, isPrivate, description, systemFile, readOnly, culture, File.ReadAllBytes(localFilePath), overwrite);
        }

        public void DeleteIpPbxFile(FileListEntry file)
        {
            Store.Change(lib, d => d.Files.Remove(Stored(d, file)));
        }

        static StoredFile Stored(StoreData d, FileListEntry file)
        {
            StoredFile stored = d.Files.Find(f => f.Entry.FileID == file.FileID);
            if (stored == null)
                throw new SArgumentException(string.Format("The file '{0}' does not exist.", file.Name));
            return stored;
        }
    }
}
