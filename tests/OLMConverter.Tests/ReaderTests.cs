/*
 * Checks OLMItemReader's parsing, formatting and conversion helpers against single entries of the
 * sample archive. Load and LoadChanged come from the ArchiveReaderTests base; tests pass them an
 * entry name, and LoadChanged also a text and its replacement, so one entry can be varied per
 * test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mapi;
using GardaBex;
using OLMParsing;
using SevenZip;
using Xunit;

namespace OLMConverter.Tests
{
    // OLMItemReader on Data/test.olm, fed the way Form1.ReadOLMFile feeds it.
    public class ReaderTests : ArchiveReaderTests
    {
        public ReaderTests() : base("ReaderTests_") { }

        [Fact]
        public void LoadMessage_MailWithAttachment()
        {
            OLMMessageInfo item = Load("message_00000.xml");

            Assert.Equal("email", item.messagetype);
            // The subject is kept escaped; UnescapeText turns the entity back into an ampersand.
            Assert.Equal("Quarterly report & plan", reader.UnescapeText(item.MessageInfo.Subject));
            // FormatAddresses gives the name followed by the address in parentheses.
            Assert.Equal("Alice Sender (alice@example.com)", reader.FormatAddresses(item.MessageInfo.FromEmailAddress));
            Assert.Equal("1", item.MessageInfo.HasHTML);
            Assert.Equal("<html><body><p>The report is attached.</p></body></html>", reader.UnescapeText(item.MessageInfo.HTMLBody));
            Assert.Equal(new DateTime(2024, 3, 5, 10, 15, 0), reader.ParseDate(item.MessageInfo.ReceivedTime));
            Attachments attachment = Assert.Single(item.MessageInfo.EmailAttachments);
            Assert.Equal("report.txt", attachment.attachmentName);
            // The attachment has been written to a file at FullPath, and its content is compared.
            Assert.Equal("Report body text\n", File.ReadAllText(attachment.FullPath));
        }

        [Fact]
        public void LoadMessage_MailWithoutAttachment()
        {
            OLMMessageInfo item = Load("message_00001.xml");

            Assert.Equal("email", item.messagetype);
            // With no attachments the list stays null, not empty.
            Assert.Null(item.MessageInfo.EmailAttachments);
            // Flags are kept as the strings "0" and "1", not as booleans.
            Assert.Equal("0", item.MessageInfo.HasHTML);
            Assert.Equal("0", item.MessageInfo.IsRead);
            Assert.Equal("Dave Other (dave@example.com)", reader.FormatAddresses(item.MessageInfo.CcEmailAddress));
        }

        [Fact]
        public void LoadMessage_OtherKinds()
        {
            OLMMessageInfo contact = Load("contact_00000.xml");
            Assert.Equal("contact", contact.messagetype);
            Assert.Equal("Erin", contact.ContactInfo[0].OPFContactCopyFirstName);
            Assert.Equal("Erin Example (erin@example.com)", reader.FormatAddresses(contact.ContactInfo[0].OPFContactCopyDefaultEmailAddress));

            OLMMessageInfo appointment = Load("event_00000.xml");
            Assert.Equal("appointment", appointment.messagetype);
            Assert.Equal("Room 4", appointment.appointmentList[0].OPFCalendarEventCopyLocation);
            // The expected value keeps letters, spaces and dots and ends in a space.
            Assert.Equal("Bob Receiver bob example.com ", reader.RemoveSpecialCharacters(appointment.appointmentList[0].OPFCalendarEventCopyAttendeeList));

            OLMMessageInfo task = Load("task_00000.xml");
            Assert.Equal("task", task.messagetype);
            Assert.Equal("Send the invoice", task.taskList[0].OPFTaskCopyName);

            OLMMessageInfo note = Load("note_00000.xml");
            Assert.Equal("note", note.messagetype);
            Assert.Equal("Shopping list", note.noteList[0].OPFNoteCopyTitle);
        }

        [Fact]
        public void LoadMessage_ControlCharacterInText()
        {
            // Swaps the space before the ampersand for a form feed, a character XML 1.0 does not
            // allow; the subject still reads back with a space there.
            OLMMessageInfo item = LoadChanged("message_00000.xml", "report &amp;", "report\f&amp;");

            Assert.Equal("Quarterly report & plan", reader.UnescapeText(item.MessageInfo.Subject));
        }

        [Fact]
        public void ConvertTask_NameAndNote()
        {
            // Renames the NotePlain element, opening and closing tags both, to Note; the task body
            // must still carry the note text.
            MapiTask task = reader.ConvertTask(LoadChanged("task_00000.xml", "NotePlain>", "Note>").taskList[0]);

            Assert.Equal("Send the invoice", task.Subject);
            Assert.Equal("Invoice number 42.", task.Body);
        }

        [Fact]
        public void ConvertMessage_AttachmentNameWithFolder()
        {
            // Gives the attachment a name with a folder part.
            MapiMessage message = reader.ConvertMessage(LoadChanged("message_00000.xml", "Name=\"report.txt\"", "Name=\"docs/report.txt\""));

            string eml = Path.Combine(work, "1.eml");
            message.Save(eml, Aspose.Email.SaveOptions.DefaultEml);
            Assert.Single(MimeKit.MimeMessage.Load(eml).Attachments);
            // One attachment survives in the saved EML, read back with MimeKit, and no docs folder
            // is created under work.
            Assert.False(Directory.Exists(Path.Combine(work, "docs")));
        }

        [Fact]
        public void LoadMessage_NotAnItem()
        {
            // A plain attachment file in the archive is not an item, so both the type and the
            // message info stay null.
            OLMMessageInfo item = Load("report.txt");

            Assert.Null(item.messagetype);
            Assert.Null(item.MessageInfo);
        }
    }
}
