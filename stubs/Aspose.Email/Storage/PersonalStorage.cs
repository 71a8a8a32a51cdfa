// Replacement (stand-in) for Aspose.Email, a commercial library not served here: namespace Aspose.Email.Storage.Pst.
// NOT Outlook's PST format (no served package writes it): a plain stand-in store kept in ONE file at the .pst path,
// a ZIP archive holding each folder as a directory ("Inbox/Sub/") with a ".folder" entry that holds its container
// class, each item as an Outlook MSG file ("Inbox/000001.msg", written with MsgKit), and the store's display name
// in the entry ".store".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        DeletedItems,
        Contacts,
        Appointment,
        Inbox,
        SentItems,
        Journal,
        Notes
    }

    public class MessageStore
    {
        readonly PersonalStorage storage;

        internal MessageStore(PersonalStorage storage)
        {
            this.storage = storage;
        }

        public void ChangeDisplayName(string name)
        {
            storage.WriteEntry(".store", name);
        }
    }

    public class PersonalStorage : IDisposable
    {
        internal const string FolderEntry = ".folder";
        internal ZipArchive Archive;

        PersonalStorage(FileStream file)
        {
            Archive = new ZipArchive(file, file.CanWrite ? ZipArchiveMode.Update : ZipArchiveMode.Read);
            Store = new MessageStore(this);
            RootFolder = new FolderInfo(this, null, "", null, "");
            List<ZipArchiveEntry> folders = new List<ZipArchiveEntry>();
            foreach (ZipArchiveEntry entry in Archive.Entries)
            {
                if (entry.FullName.EndsWith("/" + FolderEntry))
                {
                    folders.Add(entry);
                }
            }
            folders.Sort((a, b) => a.FullName.Split('/').Length.CompareTo(b.FullName.Split('/').Length));
            foreach (ZipArchiveEntry entry in folders)
            {
                string[] names = entry.FullName.Split('/');
                FolderInfo folder = RootFolder;
                for (int i = 0; i < names.Length - 2; i++)
                {
                    folder = folder.Find(FolderInfo.Unescape(names[i]));
                }
                using (StreamReader reader = new StreamReader(entry.Open()))
                {
                    folder.Load(FolderInfo.Unescape(names[names.Length - 2]), reader.ReadToEnd());
                }
            }
        }

        public FolderInfo RootFolder { get; private set; }
        public MessageStore Store { get; private set; }

        /// <summary>
        /// The version argument is ignored here, whereas Aspose.Email uses it to choose the PST
        /// file format it writes.
        /// </summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            return new PersonalStorage(new FileStream(path, FileMode.Create, FileAccess.ReadWrite));
        }

        public static PersonalStorage FromFile(string path, bool writable)
        {
            return new PersonalStorage(new FileStream(path, FileMode.Open, writable ? FileAccess.ReadWrite : FileAccess.Read));
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            switch (folder)
            {
                case StandardIpmFolder.Contacts: return RootFolder.AddSubFolder(name, "IPF.Contact");
                case StandardIpmFolder.Appointment: return RootFolder.AddSubFolder(name, "IPF.Appointment");
                case StandardIpmFolder.Journal: return RootFolder.AddSubFolder(name, "IPF.Journal");
                case StandardIpmFolder.Notes: return RootFolder.AddSubFolder(name, "IPF.StickyNote");
                default: return RootFolder.AddSubFolder(name, "IPF.Note");
            }
        }

        internal void WriteEntry(string name, string text)
        {
            ZipArchiveEntry entry = Archive.GetEntry(name);
            if (entry != null)
            {
                entry.Delete();
            }
            using (Stream stream = Archive.CreateEntry(name).Open())
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        // Writes the store to its file and closes it.
        public void Dispose()
        {
            if (Archive != null)
            {
                Archive.Dispose();
                Archive = null;
            }
        }
    }

    public class FolderInfo
    {
        readonly PersonalStorage storage;
        readonly FolderInfo parent;
        readonly string path;
        readonly List<FolderInfo> folders = new List<FolderInfo>();
        int itemCount;

        internal FolderInfo(PersonalStorage storage, FolderInfo parent, string displayName, string containerClass, string path)
        {
            this.storage = storage;
            this.parent = parent;
            this.path = path;
            DisplayName = displayName;
            ContainerClass = containerClass;
            foreach (ZipArchiveEntry entry in storage.Archive.Entries)
            {
                if (entry.FullName.StartsWith(path) && entry.FullName.IndexOf('/', path.Length) < 0 && entry.FullName.EndsWith(".msg"))
                {
                    itemCount++;
                }
            }
        }

        public string DisplayName { get; private set; }
        public string ContainerClass { get; private set; }

        internal static string Escape(string name)
        {
            return name.Replace("%", "%25").Replace("/", "%2F");
        }

        internal static string Unescape(string name)
        {
            return name.Replace("%2F", "/").Replace("%25", "%");
        }

        internal FolderInfo Find(string name)
        {
            return folders.Find(folder => folder.DisplayName == name);
        }

        internal FolderInfo Load(string name, string containerClass)
        {
            FolderInfo folder = new FolderInfo(storage, this, name, containerClass, path + Escape(name) + "/");
            folders.Add(folder);
            return folder;
        }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return folders.ToArray();
        }

        // Without a class the folder takes its parent's, or IPF.Note.
        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, String.IsNullOrEmpty(ContainerClass) ? "IPF.Note" : ContainerClass);
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            if (folders.Exists(folder => String.Equals(folder.DisplayName, name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new InvalidOperationException("The folder " + name + " already exists.");
            }
            FolderInfo added = Load(name, containerClass);
            storage.WriteEntry(added.path + PersonalStorage.FolderEntry, containerClass);
            return added;
        }

        public void AddMessage(MapiMessage message)
        {
            AddMapiMessageItem(message);
        }

        public void AddMapiMessageItem(IMapiMessageItem item)
        {
            using (MemoryStream msg = new MemoryStream())
            {
                ((MapiMessageItemBase)item).WriteMsg(msg);
                itemCount++;
                using (Stream stream = storage.Archive.CreateEntry(path + itemCount.ToString("D6") + ".msg").Open())
                {
                    msg.WriteTo(stream);
                }
            }
        }

        public string RetrieveFullPath()
        {
            return parent == null ? "\\" : (parent.parent == null ? "" : parent.RetrieveFullPath()) + "\\" + DisplayName;
        }
    }
}
