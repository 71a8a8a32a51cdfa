// Replacement (stand-in) for Aspose.Email, a commercial library not served here: namespace Aspose.Email.Mapi.
// The calendar, task and note items; MSG files are written with MsgKit, ICS by hand (Aspose.Email.Calendar).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Email.Calendar;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType
    {
        Html
    }

    public enum TaskSaveFormat
    {
        Msg
    }

    public enum NoteSaveFormat
    {
        Msg
    }

    public class MapiCalendarAttendees
    {
        public MapiCalendarAttendees()
        {
            AppointmentRecipients = new MapiRecipientCollection();
        }

        public MapiRecipientCollection AppointmentRecipients { get; private set; }
    }

    public class MapiCalendar : MapiMessageItemBase
    {
        public MapiCalendar()
        {
            MessageClass = "IPM.Appointment";
            Attendees = new MapiCalendarAttendees();
            Recipients = new MapiRecipientCollection();
            Attachments = new MapiAttachmentCollection();
        }

        public string Location { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string BodyHtml { get; private set; }
        public int ReminderDelta { get; set; }
        public string ReminderFileParameter { get; set; }
        public bool ReminderSet { get; set; }
        public MapiCalendarAttendees Attendees { get; set; }
        public MapiRecipientCollection Recipients { get; private set; }
        public MapiAttachmentCollection Attachments { get; private set; }

        /// <summary>
        /// contentType is not read: content is always stored as the HTML body and, stripped of
        /// tags, as the plain body. Html is the only value this stub's BodyContentType has, while
        /// Aspose.Email's also offers PlainText and Rtf.
        /// </summary>
        public void SetBodyContent(string content, BodyContentType contentType)
        {
            BodyHtml = content;
            Body = HtmlToText(content);
        }

        public void Save(string fileName, AppointmentSaveFormat format)
        {
            if (format == AppointmentSaveFormat.Ics)
            {
                File.WriteAllText(fileName, Appointment.Write("PUBLISH", Subject, Location, Body, StartDate, EndDate, Organizer(), AttendeeAddresses(), ReminderSet ? ReminderDelta : -1));
            }
            else
            {
                SaveMsg(fileName);
            }
        }

        MailAddress Organizer()
        {
            foreach (MapiRecipient recipient in Recipients)
            {
                if (recipient.RecipientType == MapiRecipientType.MAPI_ORIG)
                {
                    return new MailAddress(recipient.EmailAddress, recipient.DisplayName);
                }
            }
            return null;
        }

        List<MailAddress> AttendeeAddresses()
        {
            List<MailAddress> addresses = new List<MailAddress>();
            if (Attendees != null)
            {
                foreach (MapiRecipient recipient in Attendees.AppointmentRecipients)
                {
                    addresses.Add(new MailAddress(recipient.EmailAddress, recipient.DisplayName));
                }
            }
            return addresses;
        }

        internal override void WriteMsg(Stream stream)
        {
            MailAddress organizer = Organizer();
            using (MsgKit.Appointment appointment = new MsgKit.Appointment(organizer == null ? Sender("", "") : Sender(organizer.Address, organizer.DisplayName), Subject, false))
            {
                appointment.Location = Location;
                // A time that is not set takes the other one, or the start of MAPI time (MSG stores FILETIMEs).
                DateTime none = DateTime.FromFileTimeUtc(0);
                appointment.MeetingStart = StartDate != DateTime.MinValue ? StartDate : (EndDate != DateTime.MinValue ? EndDate : none);
                appointment.MeetingEnd = EndDate != DateTime.MinValue ? EndDate : (StartDate != DateTime.MinValue ? StartDate : none);
                appointment.BodyText = Body;
                appointment.BodyHtml = BodyHtml;
                foreach (MailAddress attendee in AttendeeAddresses())
                {
                    appointment.Recipients.AddTo(attendee.Address, attendee.DisplayName);
                }
                Attachments.WriteTo(appointment.Attachments);
                appointment.AddProperty(MsgKit.NamedPropertyTags.PidLidReminderSet, ReminderSet);
                appointment.AddProperty(MsgKit.NamedPropertyTags.PidLidReminderDelta, ReminderDelta);
                appointment.Save(stream);
            }
        }
    }

    public class MapiTask : MapiMessageItemBase
    {
        public MapiTask()
        {
            MessageClass = "IPM.Task";
            Attachments = new MapiAttachmentCollection();
        }

        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime ReminderTime { get; set; }
        public MapiAttachmentCollection Attachments { get; private set; }

        public void Save(string fileName, TaskSaveFormat format)
        {
            SaveMsg(fileName);
        }

        internal override void WriteMsg(Stream stream)
        {
            using (MsgKit.Task task = new MsgKit.Task(Sender("", ""), Subject, false))
            {
                task.BodyText = Body;
                if (StartDate != DateTime.MinValue)
                {
                    task.StartDate = StartDate;
                }
                if (DueDate != DateTime.MinValue)
                {
                    task.DueDate = DueDate;
                }
                if (ReminderTime != DateTime.MinValue)
                {
                    task.ReminderTime = ReminderTime;
                }
                Attachments.WriteTo(task.Attachments);
                task.Save(stream);
            }
        }
    }

    public class MapiNote : MapiMessageItemBase
    {
        public MapiNote()
        {
            MessageClass = "IPM.StickyNote";
        }

        public void Save(string fileName, NoteSaveFormat format)
        {
            SaveMsg(fileName);
        }

        // MsgKit has no sticky-note item: an e-mail item whose message class stream (and its size in the
        // property stream) is then rewritten to IPM.StickyNote.
        internal override void WriteMsg(Stream stream)
        {
            using (MemoryStream msg = new MemoryStream())
            {
                using (MsgKit.Email email = new MsgKit.Email(Sender("", ""), Subject, false, false, false))
                {
                    email.BodyText = Body;
                    email.Save(msg);
                }
                using (OpenMcdf.RootStorage root = OpenMcdf.RootStorage.Open(msg, OpenMcdf.StorageModeFlags.LeaveOpen))
                {
                    byte[] value = Encoding.Unicode.GetBytes(MessageClass);
                    using (OpenMcdf.CfbStream messageClass = root.OpenStream("__substg1.0_001A001F"))
                    {
                        messageClass.SetLength(0);
                        messageClass.Write(value, 0, value.Length);
                    }
                    using (OpenMcdf.CfbStream properties = root.OpenStream("__properties_version1.0"))
                    {
                        byte[] entries = new byte[properties.Length];
                        properties.Read(entries, 0, entries.Length);
                        for (int i = 32; i + 16 <= entries.Length; i += 16)
                        {
                            if (BitConverter.ToUInt32(entries, i) == 0x001A001F)
                            {
                                properties.Position = i + 8;
                                properties.Write(BitConverter.GetBytes(value.Length + 2), 0, 4);
                            }
                        }
                    }
                }
                msg.WriteTo(stream);
            }
        }
    }
}
