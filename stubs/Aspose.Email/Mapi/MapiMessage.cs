// Replacement (stand-in) for Aspose.Email, a commercial library not served here: namespace Aspose.Email.Mapi.
// The MAPI message and its item base; MSG files are written with MsgKit, the other formats through the
// MimeKit-based Aspose.Email.MailMessage.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Aspose.Email.Calendar;

namespace Aspose.Email.Mapi
{
    public interface IMapiMessageItem
    {
    }

    public abstract class MapiMessageItemBase : IMapiMessageItem
    {
        string subject = "";

        public virtual string Subject
        {
            get { return subject; }
            set { subject = value ?? ""; }
        }

        public virtual string Body { get; set; }
        public string MessageClass { get; set; }

        // The item as an Outlook MSG file.
        internal abstract void WriteMsg(Stream stream);

        internal void SaveMsg(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
            {
                WriteMsg(stream);
            }
        }

        internal static string HtmlToText(string html)
        {
            string text = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<(br|/p|/div|/tr|/li)[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            return WebUtility.HtmlDecode(text).Trim();
        }

        internal static MsgKit.Sender Sender(string address, string displayName)
        {
            return new MsgKit.Sender(address ?? "", displayName ?? "");
        }
    }

    public enum MapiRecipientType
    {
        /// <summary>
        /// Only the originator and To kinds exist in this stub; Aspose.Email's MapiRecipientType
        /// also has MAPI_CC and MAPI_BCC.
        /// </summary>
        MAPI_ORIG = 0,
        MAPI_TO = 1
    }

    public class MapiRecipient
    {
        /// <summary>
        /// These are internal fields here, so only this assembly can read them, unlike
        /// Aspose.Email, whose MapiRecipient exposes EmailAddress, DisplayName and RecipientType as
        /// public properties.
        /// </summary>
        internal string EmailAddress;
        internal string DisplayName;
        internal MapiRecipientType RecipientType;
    }

    public class MapiRecipientCollection : System.Collections.Generic.List<MapiRecipient>
    {
        public void Add(string address, string displayName, MapiRecipientType recipientType)
        {
            Add(new MapiRecipient { EmailAddress = address, DisplayName = displayName, RecipientType = recipientType });
        }
    }

    public class MapiAttachment
    {
        internal MapiAttachment(string fileName, byte[] binaryData)
        {
            FileName = fileName;
            BinaryData = binaryData;
        }

        public string FileName { get; private set; }
        public byte[] BinaryData { get; private set; }
    }

    public class MapiAttachmentCollection : System.Collections.Generic.List<MapiAttachment>
    {
        internal void AddFrom(AttachmentCollection attachments)
        {
            foreach (Attachment attachment in attachments)
            {
                Add(new MapiAttachment(attachment.Name, attachment.Data));
            }
        }

        internal void WriteTo(MsgKit.Attachments attachments)
        {
            foreach (MapiAttachment attachment in this)
            {
                attachments.Add(new MemoryStream(attachment.BinaryData), attachment.FileName);
            }
        }
    }

    public class MapiMessage : MapiMessageItemBase
    {
        internal MailMessage Mail = new MailMessage();

        public MapiMessage()
        {
            MessageClass = "IPM.Note";
        }

        public override string Subject
        {
            get { return Mail.Subject; }
            set { Mail.Subject = value; }
        }

        public override string Body
        {
            get { return Mail.Body ?? (Mail.HtmlBody == null ? null : HtmlToText(Mail.HtmlBody)); }
            set { Mail.Body = value; }
        }

        public DateTime DeliveryTime { get; set; }
        public DateTime ClientSubmitTime { get; set; }

        // A mail that carries a meeting request (a text/calendar view with METHOD:REQUEST) becomes one.
        public static MapiMessage FromMailMessage(MailMessage mail)
        {
            MapiMessage message = new MapiMessage();
            message.Mail = mail;
            if (CalendarView(mail) != null)
            {
                message.MessageClass = "IPM.Schedule.Meeting.Request";
            }
            message.DeliveryTime = mail.Date;
            message.ClientSubmitTime = mail.Date;
            return message;
        }

        static AlternateView CalendarView(MailMessage mail)
        {
            foreach (AlternateView view in mail.AlternateViews)
            {
                if (view.MediaType.StartsWith("text/calendar", StringComparison.OrdinalIgnoreCase) && view.MediaType.IndexOf("method=REQUEST", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return view;
                }
            }
            return null;
        }

        // The item the message class stands for; a class without an item type is refused.
        public IMapiMessageItem ToMapiMessageItem()
        {
            string messageClass = MessageClass ?? "";
            if (messageClass.StartsWith("IPM.Schedule.Meeting", StringComparison.OrdinalIgnoreCase) || messageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase))
            {
                MapiCalendar calendar = new MapiCalendar();
                AlternateView view = CalendarView(Mail);
                if (view != null)
                {
                    Appointment appointment = Appointment.Parse(view.Content);
                    calendar.Subject = appointment.Summary;
                    calendar.Location = appointment.Location;
                    calendar.Body = appointment.Description;
                    calendar.StartDate = appointment.StartDate;
                    calendar.EndDate = appointment.EndDate;
                    if (appointment.Organizer != null)
                    {
                        calendar.Recipients.Add(appointment.Organizer.Address, appointment.Organizer.DisplayName, MapiRecipientType.MAPI_ORIG);
                    }
                    foreach (MailAddress attendee in appointment.Attendees)
                    {
                        calendar.Attendees.AppointmentRecipients.Add(attendee.Address, attendee.DisplayName, MapiRecipientType.MAPI_TO);
                    }
                }
                else
                {
                    calendar.Subject = Subject;
                    calendar.Body = Body;
                }
                calendar.Attachments.AddFrom(Mail.Attachments);
                return calendar;
            }
            if (messageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase))
            {
                // In this stub a contact gets only a display name taken from the subject, plus the
                // body, unlike Aspose.Email, which fills the contact from the message's MAPI
                // contact properties.
                MapiContact contact = new MapiContact();
                contact.NameInfo.DisplayName = Subject;
                contact.Body = Body;
                return contact;
            }
            if (messageClass.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase))
            {
                // In this stub a task gets only subject, body and attachments, with no start, due
                // or reminder dates, unlike Aspose.Email, which takes the task fields from the
                // message's MAPI properties.
                MapiTask task = new MapiTask();
                task.Subject = Subject;
                task.Body = Body;
                task.Attachments.AddFrom(Mail.Attachments);
                return task;
            }
            if (messageClass.StartsWith("IPM.StickyNote", StringComparison.OrdinalIgnoreCase))
            {
                MapiNote note = new MapiNote();
                note.Subject = Subject;
                note.Body = Body;
                return note;
            }
            if (messageClass.StartsWith("IPM.Note", StringComparison.OrdinalIgnoreCase))
            {
                return this;
            }
            throw new NotSupportedException("The message class " + messageClass + " has no MAPI item type.");
        }

        // Saves as MSG whatever the extension.
        public void Save(string fileName)
        {
            SaveMsg(fileName);
        }

        public void Save(string fileName, SaveOptions options)
        {
            using (FileStream stream = File.Create(fileName))
            {
                Mail.Save(stream, options);
            }
        }

        internal override void WriteMsg(Stream stream)
        {
            using (MemoryStream eml = new MemoryStream())
            {
                Mail.ToMime().WriteTo(eml);
                eml.Position = 0;
                MsgKit.Converter.ConvertEmlToMsg(eml, stream);
            }
        }
    }
}
