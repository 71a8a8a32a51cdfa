/*
 * Plain data classes with properties and no behaviour, used to carry one parsed message item.
 * OLMMessageInfo pairs a message-type string with a single EmailInfoData and lists of contact,
 * appointment, task and note records. EmailInfoData holds address lists, attachments and many text
 * fields. Attachments keeps name/value pairs from NodeAttibute along with a path and a name.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;
namespace GardaBex
{
    public class EmailInfoData
    {
        /// <summary>
        /// None of these lists is initialised, so each is null until assigned, and callers must
        /// create it before adding entries.
        /// </summary>
        public List<Attachments> EmailAttachments { get; set; }
        public List<OLMEmailAddress> FromEmailAddress { get; set; }
        public List<OLMEmailAddress> ToEmailAddress { get; set; }
        public List<OLMEmailAddress> CcEmailAddress { get; set; }
        public List<OLMEmailAddress> BCCEmailAddress { get; set; }
        public List<OLMEmailAddress> ReplyToAddresses { get; set; }
        public List<OLMEmailAddress> SenderAddress { get; set; }
        /// <summary>
        /// ReplyTo is a lone string kept beside the ReplyToAddresses list, and this class does
        /// nothing to keep the two in step.
        /// </summary>
        public string ReplyTo { get; set; }
        public string TextBody { get; set; }
        /// <summary>
        /// Flags, dates and booleans are all stored as raw strings with no parsing or checks, so
        /// their format is whatever the filler wrote.
        /// </summary>
        public string FlagStatus { get; set; }
        public string HTMLBody { get; set; }
        public string ModDate { get; set; }
        public string ReceivedTime { get; set; }
        public string SentTime { get; set; }
        public string CompletedDateTime { get; set; }
        public string DueDateTime { get; set; }
        public string StartDateTime { get; set; }
        public string ReminderDateTime { get; set; }
        public string ReceivedRepresentingName { get; set; }
        public string Subject { get; set; }
        public string Topic { get; set; }
        public string HasHTML { get; set; }
        public string CalendarAcceptStatus { get; set; }
        public string HasRichText { get; set; }
        public string IsRead { get; set; }
        public string Encoding { get; set; }
        public string Priority { get; set; }
        public string WasSent { get; set; }
        public string IsCalendarMessage { get; set; }
        public string IsMeeting { get; set; }
        public string IsOutgoing { get; set; }
        public string IsOutgoingMeetingResponse { get; set; }
    }


    public class OLMMessageInfo
    {
        /// <summary>
        /// Nothing here links messagetype to which of the other members is filled.
        /// </summary>
        public string messagetype { get; set; }
        public EmailInfoData MessageInfo { get; set; }
        public List<ContactInfoData> ContactInfo { get; set; }
        public List<AppointmentInfoData> appointmentList { get; set; }
        public List<TaskInfoData> taskList { get; set; }
        public List<NoteInfoData> noteList { get; set; }
    }

    public class NodeAttibute
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class OLMEmailAddress
    {
        public string Name { get; set; }
        public string type { get; set; }
        public string Address { get; set; }
    }

    public class Attachments
    {
        /// <summary>
        /// Attachment holds raw name/value pairs, while FullPath and attachmentName are separate
        /// fields that this class does not derive from those pairs.
        /// </summary>
        public List<NodeAttibute> Attachment { get; set; }
        public string FullPath { get; set; }
        public string attachmentName { get; set; }
    }
}
