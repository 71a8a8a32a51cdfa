// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices.Data) AND for the Exchange / Office 365
// server behind it, which cannot be had here. It is not Microsoft's library and talks to no network.
// The mailbox lives on this machine: <root>/<e-mail address>/ is the mailbox's top folder (MsgFolderRoot),
// each mail folder is a directory, and each saved item is a file a person can read (a mail's MIME content as
// .eml; the fields of a contact, appointment, task or note as a text file, attachments beside it).
// <root> is the environment variable OLMCONVERTER_EWS_ROOT, or else <local application data>/OLMConverter/Exchange.
// Login: any well-formed e-mail address with a non-empty password is accepted (the calls throw otherwise).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1 }

    public enum WellKnownFolderName { MsgFolderRoot, Inbox }

    public class WebCredentials
    {
        internal readonly string User, Password;
        public WebCredentials(string username, string password) { User = username; Password = password; }
    }

    public class Mailbox
    {
        public Mailbox(string smtpAddress) { }
    }

    public class ExchangeService
    {
        public ExchangeService() : this(ExchangeVersion.Exchange2013_SP1) { }
        public ExchangeService(ExchangeVersion requestedServerVersion) { }

        public WebCredentials Credentials { get; set; }
        public Uri Url { get; set; }
        public bool UseDefaultCredentials { get; set; }

        internal static string StoreRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("OLMCONVERTER_EWS_ROOT");
                if (!string.IsNullOrEmpty(root)) return root;
                string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return Path.Combine(local == "" ? Path.GetTempPath() : local, "OLMConverter", "Exchange");
            }
        }

        // Every request authenticates: the mailbox of the credentials' address, created (with its Inbox) on first use.
        internal string MailboxPath()
        {
            string user = Credentials?.User;
            bool valid = false;
            try { valid = Url != null && !string.IsNullOrEmpty(Credentials.Password) && new System.Net.Mail.MailAddress(user).Address == user; } catch { }
            if (!valid) throw new UnauthorizedAccessException("The request failed. The remote server returned an error: (401) Unauthorized.");
            string path = Path.Combine(StoreRoot, user.ToLowerInvariant());
            Directory.CreateDirectory(Path.Combine(path, "Inbox"));
            return path;
        }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            return FindFolders(Folder.Bind(this, parentFolderName).Id, view);
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            MailboxPath();
            parentFolderId.Check();
            return new FindFoldersResults(Directory.GetDirectories(parentFolderId.Location).OrderBy(d => d, StringComparer.OrdinalIgnoreCase)
                .Take(view.PageSize).Select(d => Folder.Open(this, d)).ToList());
        }
    }

    public class FolderView
    {
        public FolderView(int pageSize) { PageSize = pageSize; }
        public int PageSize { get; set; }
    }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        private readonly List<Folder> folders;
        internal FindFoldersResults(List<Folder> folders) { this.folders = folders; }
        public IEnumerator<Folder> GetEnumerator() { return folders.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class FolderId
    {
        internal readonly string Location;
        internal FolderId(string location) { Location = location; }
        internal void Check()
        {
            if (!Directory.Exists(Location)) throw new InvalidOperationException("The specified folder could not be found in the store.");
        }
    }

    public class Folder
    {
        private const string ClassFile = ".folderclass";
        private readonly ExchangeService service;

        public Folder(ExchangeService service) { this.service = service; }

        public FolderId Id { get; private set; }
        public string DisplayName { get; set; }
        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            string path = service.MailboxPath();
            return Open(service, name == WellKnownFolderName.Inbox ? Path.Combine(path, "Inbox") : path);
        }

        internal static Folder Open(ExchangeService service, string path)
        {
            string classFile = Path.Combine(path, ClassFile);
            return new Folder(service) { Id = new FolderId(path), DisplayName = Path.GetFileName(path), FolderClass = File.Exists(classFile) ? File.ReadAllText(classFile) : null };
        }

        // Creates the folder under the parent; folder names are unique regardless of case, as on Exchange.
        public void Save(FolderId parentFolderId)
        {
            service.MailboxPath();
            parentFolderId.Check();
            if (Id != null) throw new InvalidOperationException("This operation can't be performed because this service object already has an ID.");
            string name = Item.SafeName(DisplayName, null);
            if (name == null) throw new InvalidOperationException("The folder name is empty.");
            if (Directory.GetDirectories(parentFolderId.Location).Any(d => string.Equals(Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase)))
                throw new InvalidOperationException("A folder with the specified name already exists.");
            string path = Path.Combine(parentFolderId.Location, name);
            Directory.CreateDirectory(path);
            if (!string.IsNullOrEmpty(FolderClass)) File.WriteAllText(Path.Combine(path, ClassFile), FolderClass);
            Id = new FolderId(path);
        }
    }
}
