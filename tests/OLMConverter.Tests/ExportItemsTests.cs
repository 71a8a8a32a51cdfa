/*
 * Drives the Export Items dialog end to end. Export lists archive entries from a
 * SevenZipExtractor, loads each listed entry through OLMItemReader into a FastObjectListView on a
 * host form, and hands the dialog the same lists. It then clicks Export while a timer closes
 * message boxes and records their texts. Tests pick the format button, the listed entries or a
 * selected row, and inspect the destination folder or the PST, which they open as a zip archive. A
 * test may replace olm or clear completes before calling Export; Dispose releases the extractor
 * and deletes the work folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GardaBex;
using Paravit;
using SevenZip;
using Xunit;

namespace OLMConverter.Tests
{
    // The Export Items dialog (RightExportItems), fed as Form1.Handlers.cs (exportItemsToolStripMenuItem_Click) feeds it, with the test archive's
    // Inbox listed as Form1.ItemList.cs lists it (read by the reader, one row a mail, `no` = its index in the file list).
    public class ExportItemsTests : IDisposable
    {
        /// <summary>
        /// Inbox path in the extractor's backslash form; Export matches entry names against it with
        /// StartsWith and gives it to the dialog as SelectedFolder.
        /// </summary>
        const string Inbox = @"Accounts\bob@example.com\com.microsoft.__Messages\Inbox";
        const string Contact = @"Local\Contacts\contact_00000.xml";
        readonly string work = Path.Combine(Path.GetTempPath(), "ExportItemsTests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Not readonly: FailingMailIsReported points it at a modified copy before calling Export,
        /// which opens whatever path it holds.
        /// </summary>
        string olm = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "test.olm");
        /// <summary>
        /// Kept in a field so Dispose can release it after the dialog, which reads the archive
        /// through it as zipfile, has finished.
        /// </summary>
        SevenZipExtractor zip;
        readonly List<string> messages = new List<string>();
        /// <summary>
        /// When false, Export leaves the destination folder uncreated and requires lblStatus not to
        /// read "Export Completed".
        /// </summary>
        bool completes = true;

        public void Dispose()
        {
            // Null-conditional because a test may fail before Export created the extractor; it is
            // disposed before the delete, since the archive may lie inside work.
            zip?.Dispose();
            Directory.Delete(work, true);
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Lists the given entries (the Inbox mails if none), picks the format (and, if row >= 0, "Export Attachment Files" with
        // that row selected), sets the destination as btnbrowse_Click does (left uncreated unless completes), clicks Export and
        // answers the message boxes (their texts in messages); returns the destination when the export is done.
        string Export(string formatButton, int row, params string[] listed)
        {
            // work has to exist first: the reader uses it as its working folder and
            // ConvertTests.Archive copies into it.
            Directory.CreateDirectory(work);
            zip = new SevenZipExtractor(olm);
            List<OLMFileInfo> files = new List<OLMFileInfo>();
            List<OLMFolderInfo> folders = new List<OLMFolderInfo>();
            List<ArchiveFileInfo> fileList = new List<ArchiveFileInfo>();
            // Folder entries go only to folders; each file entry goes to files and, when no names
            // are given, the Inbox's message_ entries also go to fileList in archive order.
            foreach (ArchiveFileInfo entry in zip.ArchiveFileData)
            {
                if (entry.IsDirectory)
                {
                    folders.Add(new OLMFolderInfo { FolderPath = entry.FileName, entry = entry });
                    continue;
                }
                files.Add(new OLMFileInfo { FullFilePath = entry.FileName, entry = entry });
                if (listed.Length == 0 && entry.FileName.StartsWith(Inbox + @"\message_"))
                {
                    fileList.Add(entry);
                }
            }
            // Named entries are appended in the given order; Single throws if a name is absent or
            // appears twice. With no names this adds nothing, so the list is just the Inbox mails.
            fileList.AddRange(listed.Select(name => files.Single(f => f.FullFilePath == name).entry));
            // A plain form hosts the list view and owns the dialog; it is shown before any rows
            // are added.
            Form main = new Form();
            FastObjectListView list = new FastObjectListView();
            main.Controls.Add(list);
            main.Show();
            OLMParsing.OLMItemReader reader = new OLMParsing.OLMItemReader { WorkingFolder = work, Extractor = zip, Files = files };
            // Rows are added in fileList order with no set to i, so row n and fileList[n] always
            // refer to the same entry.
            for (int i = 0; i < fileList.Count; i++)
            {
                OLMMessageInfo mail = reader.LoadMessage(fileList[i], fileList[i].FileName);
                // The subject passes through UnescapeText; MessageInfo may be null, as for a
                // listed contact, which gives a null subject.
                list.AddObject(new clsMessageHeader { no = i, szTYPE = mail.messagetype, szSubject = reader.UnescapeText(mail.MessageInfo?.Subject), entry = fileList[i] });
            }
            RightExportItems dialog = new RightExportItems();
            dialog.tempPath = work;
            dialog.SoftwareAs = "FreeTrial";
            dialog.OLMFilePath = olm;
            dialog.objectListView1 = list;
            dialog.FileList = fileList;
            dialog.pd = new Product { pd_title = "OLM Converter" };
            dialog.SelectedFolder = Inbox;
            dialog.DestinationStoreName = "test";
            dialog.olmfileInfo = files;
            dialog.olmfolderInfo = folders;
            dialog.zipfile = zip;
            dialog.Show(main);
            Field<RadioButton>(dialog, formatButton).Checked = true;
            // With row < 0 nothing is selected and the whole list is exported; otherwise only that
            // row is selected and the chkExport radio is checked.
            if (row >= 0)
            {
                list.Items[row].Selected = true;
                Field<RadioButton>(dialog, "chkExport").Checked = true;
            }
            // Ends with a separator, as the browse handler sets it; DestinationPath is private, so
            // it is set by reflection below.
            string destination = Path.Combine(work, "Export") + Path.DirectorySeparatorChar;
            // Leaving the folder uncreated is how FailingPstIsReported makes the PST write fail.
            if (completes)
            {
                Directory.CreateDirectory(destination);
            }
            typeof(RightExportItems).GetField("DestinationPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, destination);
            // A box still open on a later tick is closed again, but HashSet.Add keeps its text
            // from being recorded twice.
            HashSet<Form> boxes = new HashSet<Form>();
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += delegate
            {
                // The InvokeRequired filter keeps only forms of this thread, the only ones this
                // tick may close directly.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && !f.InvokeRequired).ToList())
                {
                    if (boxes.Add(box))
                    {
                        messages.Add(Field<string>(box, "msgbox_text"));
                    }
                    box.Close();
                }
            };
            answer.Start();
            Button export = Field<Button>(dialog, "btnExport");
            export.PerformClick();
            DateTime end = DateTime.Now.AddSeconds(30);
            // Ends once two or more distinct boxes were seen and Export is enabled again, or after
            // 30 seconds; Sleep keeps the pumping loop from spinning.
            while (!(boxes.Count >= 2 && export.Enabled) && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            answer.Stop();
            System.Threading.Thread.Sleep(1000);
            Assert.True(export.Enabled);
            // Checks both ways: completes true requires "Export Completed", false requires any
            // other status text.
            Assert.Equal(completes, Field<Label>(dialog, "lblStatus").Text == "Export Completed");
            dialog.Close();
            main.Close();
            return destination;
        }

        [Fact]
        public void ListedMailsExportAsEml()
        {
            string destination = Export("exporteml", -1);
            string[] eml = Directory.GetFiles(destination, "*.eml", SearchOption.AllDirectories).OrderBy(f => f).ToArray();
            Assert.Equal(2, eml.Length);
            // Sorted, the first file is 0.eml in the Messages folder, the Inbox's parent, with the
            // separators turned into the system's own.
            Assert.Equal(Path.Combine(destination, @"Accounts\bob@example.com\com.microsoft.__Messages".Replace('\\', Path.DirectorySeparatorChar), "0.eml"), eml[0]);
            string first = File.ReadAllText(eml[0]);
            Assert.Contains("Quarterly report & plan", first);
            // The attachment's file name appears in the first mail's EML.
            Assert.Contains("report.txt", first);
            Assert.Contains("Lunch on Friday?", File.ReadAllText(eml[1]));
        }

        // A contact listed after the mails is saved beside them, not over the first.
        [Fact]
        public void ListedContactExportsAsMsgBesideTheMails()
        {
            string destination = Export("exportmsg", -1, Inbox + @"\message_00000.xml", Inbox + @"\message_00001.xml", Contact);
            // Three files: the two mails and the contact, none written over another.
            Assert.Equal(3, Directory.GetFiles(destination, "*.msg", SearchOption.AllDirectories).Length);
        }

        // The mails listed after a contact go to the PST too.
        [Fact]
        public void ListedContactAndMailsExportToPst()
        {
            string destination = Export("exportpst", -1, Contact, Inbox + @"\message_00000.xml", Inbox + @"\message_00001.xml");
            using (ZipArchive pst = ZipFile.OpenRead(Path.Combine(destination, "test.pst")))
            {
                // Counts the PST's .msg entries: the contact listed first, then both mails.
                Assert.Equal(3, pst.Entries.Count(e => e.FullName.EndsWith(".msg")));
            }
        }

        // A listed mail with no fields fails to convert: the error is shown before "Export Completed".
        [Fact]
        public void FailingMailIsReported()
        {
            // The copy gains a third Inbox message with an empty email element, which the default
            // Inbox listing picks up.
            olm = ConvertTests.Archive(work, "Accounts/bob@example.com/com.microsoft.__Messages/Inbox/message_00002.xml", "<emails><email/></emails>");
            Export("exportpst", -1);
            // The failure's texts come first; "Export Completed" is the third and last.
            Assert.Equal(3, messages.Count);
            Assert.Equal("Export Completed", messages[2]);
        }

        // The PST cannot be made (the destination folder is gone): the error is shown and Export can be clicked again.
        [Fact]
        public void FailingPstIsReported()
        {
            completes = false;
            Export("exportpst", -1);
            Assert.Equal(2, messages.Count);
        }

        /// <summary>
        /// Row 1 is selected with chkExport, so only that one mail is exported.
        /// </summary>
        [Fact]
        public void SelectedMailExportsToPst()
        {
            string destination = Export("exportpst", 1);
            using (ZipArchive pst = ZipFile.OpenRead(Path.Combine(destination, "test.pst")))
            {
                ZipArchiveEntry mail = Assert.Single(pst.Entries, e => e.FullName.EndsWith(".msg"));
                Assert.StartsWith("Accounts/bob@example.com/com.microsoft.__Messages/", mail.FullName);
                using (StreamReader reader = new StreamReader(mail.Open(), System.Text.Encoding.Unicode))
                {
                    Assert.Contains("Lunch on Friday?", reader.ReadToEnd());
                }
            }
        }
    }
}
