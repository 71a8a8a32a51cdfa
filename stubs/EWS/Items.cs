// Stand-in for the item classes of the EWS Managed API (see ExchangeService.cs): Save(folderId) writes the item
// into the folder's directory of the local mailbox as a readable file (mail with MIME content: .eml; otherwise
// "<subject>.<kind>.txt", kind from the item class (contact, appointment, task, stickynote), with one "Field: value" line per field that was set, and each attachment beside it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// Only Text is defined here, while the library's BodyType also has HTML.
    /// </summary>
    public enum BodyType { Text }
    /// <summary>
    /// Only two of the library's MAPI property types are defined here.
    /// </summary>
    public enum MapiPropertyType { Integer, SystemTime }
    public enum FileAsMapping { SurnameCommaGivenName }
    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }
    public enum PhysicalAddressKey { Home, Business, Other }
    public enum PhoneNumberKey
    {
        AssistantPhone, BusinessFax, BusinessPhone, BusinessPhone2, Callback, CarPhone, CompanyMainPhone, HomeFax, HomePhone,
        HomePhone2, Isdn, MobilePhone, OtherTelephone, Pager, PrimaryPhone, RadioPhone, Telex, TtyTddPhone
    }

    public class MessageBody
    {
        private readonly string text;
        /// <summary>
        /// The body type is dropped and only the text is kept, unlike the library's MessageBody,
        /// which keeps it in its BodyType property; ToString gives that text, which is what an
        /// item's file shows for Body.
        /// </summary>
        public MessageBody(BodyType bodyType, string text) { this.text = text; }
        public static implicit operator MessageBody(string textBody) { return new MessageBody(BodyType.Text, textBody); }
        public override string ToString() { return text; }
    }

    public class MimeContent
    {
        internal readonly byte[] Content;
        /// <summary>
        /// The character set is ignored here, unlike the library's MimeContent, which keeps it in
        /// CharacterSet; only the bytes are stored, and they are later written out as the .eml
        /// file.
        /// </summary>
        public MimeContent(string characterSet, byte[] content) { Content = content; }
    }

    public class ExtendedPropertyDefinition
    {
        internal readonly int Tag;
        private readonly MapiPropertyType type;
        public ExtendedPropertyDefinition(int tag, MapiPropertyType type) { Tag = tag; this.type = type; }
        public override string ToString() { return string.Format("ExtendedProperty 0x{0:X4} ({1})", Tag, type); }
    }

    public class EmailAddress
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public override string ToString() { return string.IsNullOrEmpty(Name) ? Address : Name + " <" + Address + ">"; }
    }

    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string CountryOrRegion { get; set; }
        public string PostalCode { get; set; }
        public override string ToString() { return string.Join(", ", new[] { Street, City, State, PostalCode, CountryOrRegion }.Where(s => !string.IsNullOrEmpty(s))); }
    }

    public class AttachmentCollection
    {
        internal readonly List<KeyValuePair<string, byte[]>> Files = new List<KeyValuePair<string, byte[]>>();
        /// <summary>
        /// Returns nothing here, whereas the library's AddFileAttachment returns the new
        /// FileAttachment.
        /// </summary>
        public void AddFileAttachment(string name, byte[] content) { Files.Add(new KeyValuePair<string, byte[]>(name, content)); }
    }

    // Entries are kept among the item's fields as "Name[Key]".
    public abstract class DictionaryProperty<TKey, TEntry>
    {
        private readonly Item owner;
        private readonly string name;
        internal DictionaryProperty(Item owner, string name) { this.owner = owner; this.name = name; }
        public TEntry this[TKey key] { get { return owner.Get<TEntry>(name + "[" + key + "]"); } set { owner.Set(name + "[" + key + "]", value); } }
    }
    public class EmailAddressDictionary : DictionaryProperty<EmailAddressKey, EmailAddress> { internal EmailAddressDictionary(Item o) : base(o, "EmailAddresses") { } }
    public class PhysicalAddressDictionary : DictionaryProperty<PhysicalAddressKey, PhysicalAddressEntry> { internal PhysicalAddressDictionary(Item o) : base(o, "PhysicalAddresses") { } }
    public class PhoneNumberDictionary : DictionaryProperty<PhoneNumberKey, string> { internal PhoneNumberDictionary(Item o) : base(o, "PhoneNumbers") { } }

    public class Item
    {
        protected readonly ExchangeService Service;
        private readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        internal Item(ExchangeService service, string itemClass)
        {
            Service = service;
            Attachments = new AttachmentCollection();
            ItemClass = itemClass;
        }

        internal T Get<T>(string name) { object value; return fields.TryGetValue(name, out value) ? (T)value : default(T); }
        internal void Set(string name, object value) { fields[name] = value; }

        public string ItemClass { get { return Get<string>("ItemClass"); } set { Set("ItemClass", value); } }
        public string Subject { get { return Get<string>("Subject"); } set { Set("Subject", value); } }
        public MessageBody Body { get { return Get<MessageBody>("Body"); } set { Set("Body", value); } }
        public AttachmentCollection Attachments { get; }

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value) { Set(extendedPropertyDefinition.ToString(), value); }

        protected virtual string Title { get { return Subject; } }

        // CreateItem in the folder: the file's name comes from the title, made unique in the folder.
        public void Save(FolderId parentFolderId)
        {
            Service.MailboxPath();
            parentFolderId.Check();
            string name = SafeName(Title, GetType().Name);
            string file = Unique(parentFolderId.Location, name, Extension);
            Write(file);
            foreach (KeyValuePair<string, byte[]> attachment in Attachments.Files)
            {
                File.WriteAllBytes(Unique(parentFolderId.Location, Path.GetFileName(file) + " - " + SafeName(attachment.Key, "attachment"), ""), attachment.Value);
            }
        }

        protected virtual string Extension { get { string itemClass = ItemClass ?? "item"; return "." + itemClass.Substring(itemClass.LastIndexOf('.') + 1).ToLowerInvariant() + ".txt"; } }

        protected virtual void Write(string file)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> field in fields)
            {
                string text = field.Value is DateTime ? ((DateTime)field.Value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(field.Value, CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(text)) lines.Add(field.Key + ": " + text);
            }
            lines.AddRange(Attachments.Files.Select(a => "Attachment: " + a.Key));
            File.WriteAllLines(file, lines);
        }

        internal static string SafeName(string name, string fallback)
        {
            if (string.IsNullOrWhiteSpace(name)) return fallback;
            string safe = new string(name.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '\\' || c == '/' ? '_' : c).ToArray()).Trim();
            return safe.Length > 80 ? safe.Substring(0, 80) : safe;
        }

        private static string Unique(string folder, string name, string extension)
        {
            string path = Path.Combine(folder, name + extension);
            for (int n = 2; File.Exists(path); n++) path = Path.Combine(folder, name + " (" + n + ")" + extension);
            return path;
        }
    }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service, "IPM.Note") { }

        public MimeContent MimeContent { get; set; }

        protected override string Extension { get { return MimeContent != null ? ".eml" : base.Extension; } }

        protected override string Title { get { return MimeContent != null ? MimeKit.MimeMessage.Load(new MemoryStream(MimeContent.Content)).Subject : Subject; } }

        // A mail with MIME content is stored as it is; its delivery time (PR_MESSAGE_DELIVERY_TIME) becomes the file's time.
        protected override void Write(string file)
        {
            if (MimeContent == null) { base.Write(file); return; }
            File.WriteAllBytes(file, MimeContent.Content);
            object delivery = Get<object>(new ExtendedPropertyDefinition(0x0E06, MapiPropertyType.SystemTime).ToString());
            if (delivery is DateTime && (DateTime)delivery > new DateTime(1980, 1, 1)) File.SetLastWriteTime(file, (DateTime)delivery);
        }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service, "IPM.Contact")
        {
            EmailAddresses = new EmailAddressDictionary(this);
            PhysicalAddresses = new PhysicalAddressDictionary(this);
            PhoneNumbers = new PhoneNumberDictionary(this);
        }

        protected override string Title { get { return DisplayName ?? (GivenName + " " + Surname).Trim(); } }

        public string DisplayName { get { return Get<string>("DisplayName"); } set { Set("DisplayName", value); } }
        public string GivenName { get { return Get<string>("GivenName"); } set { Set("GivenName", value); } }
        public string MiddleName { get { return Get<string>("MiddleName"); } set { Set("MiddleName", value); } }
        public string Surname { get { return Get<string>("Surname"); } set { Set("Surname", value); } }
        public string Initials { get { return Get<string>("Initials"); } set { Set("Initials", value); } }
        public string NickName { get { return Get<string>("NickName"); } set { Set("NickName", value); } }
        public FileAsMapping FileAsMapping { get { return Get<FileAsMapping>("FileAsMapping"); } set { Set("FileAsMapping", value); } }
        public string CompanyName { get { return Get<string>("CompanyName"); } set { Set("CompanyName", value); } }
        public string Department { get { return Get<string>("Department"); } set { Set("Department", value); } }
        public string JobTitle { get { return Get<string>("JobTitle"); } set { Set("JobTitle", value); } }
        public string Manager { get { return Get<string>("Manager"); } set { Set("Manager", value); } }
        public string OfficeLocation { get { return Get<string>("OfficeLocation"); } set { Set("OfficeLocation", value); } }
        public string Profession { get { return Get<string>("Profession"); } set { Set("Profession", value); } }
        public string AssistantName { get { return Get<string>("AssistantName"); } set { Set("AssistantName", value); } }
        public string BusinessHomePage { get { return Get<string>("BusinessHomePage"); } set { Set("BusinessHomePage", value); } }
        public string SpouseName { get { return Get<string>("SpouseName"); } set { Set("SpouseName", value); } }
        public EmailAddressDictionary EmailAddresses { get; }
        public PhysicalAddressDictionary PhysicalAddresses { get; }
        public PhoneNumberDictionary PhoneNumbers { get; }
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service, "IPM.Appointment") { }

        public DateTime Start { get { return Get<DateTime>("Start"); } set { Set("Start", value); } }
        public DateTime End { get { return Get<DateTime>("End"); } set { Set("End", value); } }
        public string Location { get { return Get<string>("Location"); } set { Set("Location", value); } }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service, "IPM.Task") { }

        public DateTime? StartDate { get { return Get<DateTime?>("StartDate"); } set { Set("StartDate", value); } }
        public DateTime? DueDate { get { return Get<DateTime?>("DueDate"); } set { Set("DueDate", value); } }
    }
}
