/*
 * Runs sample items from the test archive through the reader's ConvertMessage, ConvertContact,
 * ConvertAppointment, ConvertTask and ConvertNote. Each result is saved as EML, MSG, vCard,
 * iCalendar or PST. Each file is then read back with other libraries (MimeKit, OpenMcdf, MsgKit,
 * ZipArchive) to check the values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using GardaBex;
using MimeKit;
using OLMParsing;
using SevenZip;
using Xunit;

namespace OLMConverter.Tests
{
    // Items of Data/test.olm converted by OLMItemReader and written through the Aspose.Email stand-in, then read back.
    public class AsposeEmailTests : ArchiveReaderTests
    {
        public AsposeEmailTests() : base("AsposeEmailTests_") { }

        /// <summary>
        /// Reads one stream of a saved MSG compound file whole and decodes it as UTF-16LE text; the
        /// stream name chooses which stored property is read.
        /// </summary>
        private static string MsgString(string path, string stream)
        {
            using (OpenMcdf.RootStorage root = OpenMcdf.RootStorage.OpenRead(path, OpenMcdf.StorageModeFlags.None))
            using (OpenMcdf.CfbStream value = root.OpenStream(stream))
            {
                byte[] bytes = new byte[value.Length];
                value.Read(bytes, 0, bytes.Length);
                return Encoding.Unicode.GetString(bytes);
            }
        }

        /// <summary>
        /// Used both for the direct EML and for the MSG converted back to EML. Both routes must
        /// keep the subject with its ampersand unescaped, one sender, one recipient, the HTML body
        /// and exactly one attachment.
        /// </summary>
        private static void AssertMail(MimeMessage mail)
        {
            Assert.Equal("Quarterly report & plan", mail.Subject);
            Assert.Equal("alice@example.com", mail.From.Mailboxes.Single().Address);
            Assert.Equal("bob@example.com", mail.To.Mailboxes.Single().Address);
            Assert.Contains("The report is attached.", mail.HtmlBody);
            MimePart attachment = (MimePart)mail.Attachments.Single();
            Assert.Equal("report.txt", attachment.FileName);
            using (MemoryStream content = new MemoryStream())
            {
                // DecodeTo undoes the transfer encoding, so the check is on the attachment's raw
                // bytes, trailing newline included.
                attachment.Content.DecodeTo(content);
                Assert.Equal("Report body text\n", Encoding.UTF8.GetString(content.ToArray()));
            }
        }

        [Fact]
        public void ConvertMessage_SavedAsEmlAndMsg()
        {
            MapiMessage message = reader.ConvertMessage(Load("message_00000.xml"));
            // DateTime equality compares ticks only and ignores Kind, so this holds whatever Kind
            // DeliveryTime carries.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 15, 0), message.DeliveryTime);

            string eml = Path.Combine(work, "1.eml");
            message.Save(eml, SaveOptions.DefaultEml);
            AssertMail(MimeMessage.Load(eml));

            string msg = Path.Combine(work, "1.msg");
            message.Save(msg);
            Assert.Equal("IPM.Note", MsgString(msg, "__substg1.0_001A001F"));
            string back = Path.Combine(work, "back.eml");
            // A second, independent library turns the MSG back into EML, so AssertMail checks what
            // survived the MSG format.
            MsgKit.Converter.ConvertMsgToEml(msg, back);
            AssertMail(MimeMessage.Load(back));
        }

        [Fact]
        public void ConvertContact_SavedAsVCard()
        {
            MapiContact contact = reader.ConvertContact(Load("contact_00000.xml").ContactInfo[0]);
            string vcf = Path.Combine(work, "1.vcf");
            contact.Save(vcf, ContactSaveFormat.VCard);

            // Contains needs an exact whole line, so a folded line or an extra parameter fails the
            // check.
            string[] lines = File.ReadAllLines(vcf);
            Assert.Equal("BEGIN:VCARD", lines.First());
            // vCard N order is family;given;additional;prefix;suffix, and in ADR the fourth
            // component is the locality, so only the city is expected.
            Assert.Contains("N:Example;Erin;;;", lines);
            Assert.Contains("FN:Erin Example", lines);
            Assert.Contains("EMAIL;TYPE=INTERNET:erin@example.com", lines);
            Assert.Contains("ORG:Example Ltd;", lines);
            Assert.Contains("TEL;TYPE=CELL,VOICE:+1 555 0100", lines);
            Assert.Contains("ADR;TYPE=HOME:;;;Springfield;;;", lines);
            Assert.Contains("NOTE:Met at the conference.", lines);
            Assert.Equal("END:VCARD", lines.Last());
        }

        [Fact]
        public void ConvertAppointment_SavedAsIcs()
        {
            MapiCalendar calendar = reader.ConvertAppointment(Load("event_00000.xml").appointmentList[0]);
            string ics = Path.Combine(work, "1.ics");
            calendar.Save(ics, AppointmentSaveFormat.Ics);

            string[] lines = File.ReadAllLines(ics);
            Assert.Contains("SUMMARY:Project review", lines);
            Assert.Contains("LOCATION:Room 4", lines);
            Assert.Contains("DESCRIPTION:Review the quarterly plan.", lines);
            // The expected times are local times turned to UTC on the test machine, so the test
            // holds in any time zone as long as the writer treats the item's times as local; in
            // UTC+1, 09:00 gives 20240307T080000Z.
            Assert.Contains("DTSTART:" + new DateTime(2024, 3, 7, 9, 0, 0).ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'"), lines);
            Assert.Contains("DTEND:" + new DateTime(2024, 3, 7, 10, 0, 0).ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'"), lines);
            Assert.Contains("ORGANIZER;CN=\"alice@example.com\":mailto:alice@example.com", lines);
            Assert.Contains("ATTENDEE;ROLE=REQ-PARTICIPANT;CN=\"Bob Receiver\":mailto:bob@example.com", lines);
            // A reminder 15 minutes before the start, written as an iCalendar duration relative to
            // DTSTART.
            Assert.Contains("TRIGGER:-PT15M", lines);
        }

        [Fact]
        public void ConvertTaskAndNote_SavedAsMsg()
        {
            string task = Path.Combine(work, "task.msg");
            reader.ConvertTask(Load("task_00000.xml").taskList[0]).Save(task, TaskSaveFormat.Msg);
            Assert.Equal("IPM.Task", MsgString(task, "__substg1.0_001A001F"));
            Assert.Equal("Send the invoice", MsgString(task, "__substg1.0_0037001F"));
            Assert.Equal("Invoice number 42.", MsgString(task, "__substg1.0_1000001F"));

            string note = Path.Combine(work, "note.msg");
            reader.ConvertNote(Load("note_00000.xml").noteList[0]).Save(note, NoteSaveFormat.Msg);
            Assert.Equal("IPM.StickyNote", MsgString(note, "__substg1.0_001A001F"));
            Assert.Equal("Shopping list", MsgString(note, "__substg1.0_0037001F"));
            Assert.Equal("Milk, bread, eggs", MsgString(note, "__substg1.0_1000001F"));
        }

        [Fact]
        public void PersonalStorage_TwoFoldersReadBackFromFile()
        {
            string pst = Path.Combine(work, "out.pst");
            using (PersonalStorage storage = PersonalStorage.Create(pst, FileFormatVersion.Unicode))
            {
                storage.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox).AddMessage(reader.ConvertMessage(Load("message_00000.xml")));
                Aspose.Email.Storage.Pst.FolderInfo contacts = storage.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                contacts.AddMapiMessageItem(reader.ConvertContact(Load("contact_00000.xml").ContactInfo[0]));
                // A name that differs only in case from the existing Inbox is expected to be
                // refused.
                Assert.Throws<InvalidOperationException>(() => storage.RootFolder.AddSubFolder("inbox"));
                // A subfolder is expected to take the container class of its parent.
                Assert.Equal("IPF.Contact", contacts.AddSubFolder("Family").ContainerClass);
            }

            using (PersonalStorage storage = PersonalStorage.FromFile(pst, false))
            {
                var folders = storage.RootFolder.EnumerateFolders().ToList();
                // Disposing the first storage wrote the file; reading it back checks that the
                // folders come back in creation order with their classes.
                Assert.Equal(new[] { "Inbox", "Contacts" }, folders.Select(f => f.DisplayName));
                Assert.Equal(new[] { "IPF.Note", "IPF.Contact" }, folders.Select(f => f.ContainerClass));
                Assert.Equal("Family", folders[1].EnumerateFolders().Single().DisplayName);
            }
            using (ZipArchive archive = ZipFile.OpenRead(pst))
            {
                // The saved PST is itself opened as a ZIP archive. Each folder numbers its items
                // from 000001, and sorting makes the check independent of entry order.
                Assert.Equal(new[] { "Contacts/000001.msg", "Inbox/000001.msg" }, archive.Entries.Select(e => e.FullName).Where(n => n.EndsWith(".msg")).OrderBy(n => n));
            }
        }
    }
}
