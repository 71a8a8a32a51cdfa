// Replacement for Aspose.Email's IMAP client (Aspose.Email.Clients.Imap): a stand-in that hands the work on to
// MailKit's ImapClient. Only the members that GMailMigration calls; it connects and logs in on first use, as Aspose does.
using System.Collections.Generic;
using MailKit;
using MailKit.Security;
using MimeKit;

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        public string Name { get; set; }
    }

    public class ImapFolderInfoCollection : List<ImapFolderInfo>
    {
    }

    public class ImapClient
    {
        private MailKit.Net.Imap.ImapClient client;

        public string Host { get; set; }
        public int Port { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public SecurityOptions SecurityOptions { get; set; }
        public ImapFolderInfo CurrentFolder { get; private set; }

        private MailKit.Net.Imap.ImapClient Client
        {
            get
            {
                if (client == null || !client.IsConnected)
                {
                    MailKit.Net.Imap.ImapClient connection = new MailKit.Net.Imap.ImapClient();
                    connection.Connect(Host, Port, Socket(SecurityOptions));
                    connection.Authenticate(Username, Password);
                    client = connection;
                }
                return client;
            }
        }

        private static SecureSocketOptions Socket(SecurityOptions options)
        {
            switch (options)
            {
                case SecurityOptions.None: return SecureSocketOptions.None;
                case SecurityOptions.SSLImplicit: return SecureSocketOptions.SslOnConnect;
                case SecurityOptions.SSLExplicit: return SecureSocketOptions.StartTls;
                default: return SecureSocketOptions.Auto;
            }
        }

        private char Separator
        {
            get { return Client.PersonalNamespaces.Count > 0 ? Client.PersonalNamespaces[0].DirectorySeparator : '/'; }
        }

        private IMailFolder Folder(string name)
        {
            return Client.GetFolder(name);
        }

        public ImapFolderInfoCollection ListFolders()
        {
            ImapFolderInfoCollection list = new ImapFolderInfoCollection();
            foreach (IMailFolder folder in Client.GetFolders(Client.PersonalNamespaces[0]))
                list.Add(new ImapFolderInfo { Name = folder.FullName });
            return list;
        }

        public bool ExistFolder(string folderName)
        {
            try
            {
                return Folder(folderName).Exists;
            }
            catch (FolderNotFoundException)
            {
                return false;
            }
        }

        public void CreateFolder(string folderName)
        {
            int cut = folderName.LastIndexOf(Separator);
            IMailFolder parent;
            if (cut < 0)
                parent = Client.GetFolder(Client.PersonalNamespaces[0]);
            else
            {
                string parentName = folderName.Substring(0, cut);
                if (!ExistFolder(parentName))
                    CreateFolder(parentName);
                parent = Folder(parentName);
            }
            parent.Create(folderName.Substring(cut + 1), true);
        }

        public ImapFolderInfo GetFolderInfo(string folderName)
        {
            return new ImapFolderInfo { Name = Folder(folderName).FullName };
        }

        public void SelectFolder(string folderName)
        {
            IMailFolder folder = Folder(folderName);
            folder.Open(FolderAccess.ReadWrite);
            CurrentFolder = new ImapFolderInfo { Name = folder.FullName };
        }

        public void SubscribeFolder(string folderName)
        {
            Folder(folderName).Subscribe();
        }

        public string AppendMessage(string folderName, string fileName)
        {
            UniqueId? uid = Folder(folderName).Append(MimeMessage.Load(fileName));
            return uid.HasValue ? uid.Value.ToString() : null;
        }
    }
}
