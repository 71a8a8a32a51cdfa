using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GardaBex;
using Xunit;

namespace OLMConverter.Tests
{
    // Forms and message boxes of one test at a time (other classes' tests close open message boxes too).
    [CollectionDefinition("Dialogs", DisableParallelization = true)]
    public class DialogsCollection
    {
    }

    // The Convert dialog (SaveData), fed as Form1.Handlers.cs (btnConvert_Click) feeds it after Form1 has loaded the test archive.
    [Collection("Dialogs")]
    public class ConvertTests : IDisposable
    {
        /// <summary>
        /// A new folder for each test instance (xUnit makes one per test), so no test sees
        /// another's output; Dispose removes it with everything below it.
        /// </summary>
        readonly string work = Path.Combine(Path.GetTempPath(), "ConvertTests_" + Guid.NewGuid().ToString("N"));
        static readonly string testOlm = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "test.olm");
        readonly List<string> messages = new List<string>();

        public void Dispose()
        {
            Directory.Delete(work, true);
        }

        static T Field<T>(object o, string name)
        {
            // GetField returns null for an unknown name, so a renamed field shows up here as a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Loads the archive (test.olm if none) through Form1's OLMFile/ReadOLMFile/ExtractFolderInfo, opens the dialog, picks
        // the format and options, clicks Start and closes the message boxes (their texts in messages) until the job has ended
        // with one; returns the destination.
        string Convert(string formatButton, Action<SaveData> options, string olm = null, bool completes = true)
        {
            olm = olm ?? testOlm;
            string destination = Path.Combine(work, "Out");
            Directory.CreateDirectory(destination);
            Form1 main = new Form1();
            TreeView tree = Field<TreeView>(main, "treeViewFolder");
            // Reading Handle creates the tree's window handle, although Form1 itself is never
            // shown.
            IntPtr handle = tree.Handle;
            // Extraction goes below work, so Dispose removes it too.
            typeof(Form1).GetField("tempPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, Path.Combine(work, "AutoLoad"));
            // FileName "test" names the output, hence test.pst in the tests below.
            sourceFileList source = new sourceFileList { FilePath = olm, FileName = "test", tempPath = Path.Combine(work, "AutoLoad") };
            main.OLMFile(olm, source);
            main.ReadOLMFile(source);
            main.ExtractFolderInfo(tree.Nodes.Add(olm), source);
            SaveData dialog = new SaveData();
            dialog.tempPath = source.tempPath;
            dialog.SoftwareAs = "FreeTrial";
            dialog.FolderList = source.FolderList;
            dialog.pd = new Product { pd_title = "OLM Converter" };
            dialog.olmfolderInfo = source.olmfolderInfo;
            dialog.olmfileInfo = source.olmfileInfo;
            dialog.zipfile = source.zipfile;
            dialog.sourceFileListData = new List<sourceFileList> { source };
            dialog.FilePath = destination;
            dialog.Show();
            Field<RadioButton>(dialog, formatButton).Checked = true;
            options(dialog);
            // A Windows Forms timer ticks on this thread, so it ticks only while the loop below
            // pumps messages with DoEvents.
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += delegate
            {
                // ToList copies the forms first, because closing a box changes OpenForms while it
                // is being enumerated.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add(Field<string>(box, "msgbox_text"));
                    box.Close();
                }
            };
            answer.Start();
            Button start = Field<Button>(dialog, "btnStart");
            start.PerformClick();
            DateTime end = DateTime.Now.AddSeconds(30);
            // Stops once a box has been shown and Start is enabled again, or after 30 seconds; a
            // timeout then fails the Enabled check below.
            while (!(messages.Count > 0 && start.Enabled) && DateTime.Now < end)
            {
                Application.DoEvents();
            }
            answer.Stop();
            Assert.True(start.Enabled);
            if (completes)
            {
                Assert.Equal("Process Completed", Field<Label>(dialog, "label2").Text);
            }
            dialog.Close();
            // Releases the archive file, so Dispose can delete the work folder.
            source.zipfile.Dispose();
            return destination;
        }

        static string Text(ZipArchiveEntry entry)
        {
            // The PST and MSG items are read as UTF-16 text.
            using (StreamReader reader = new StreamReader(entry.Open(), System.Text.Encoding.Unicode))
            {
                return reader.ReadToEnd();
            }
        }

        // A copy of test.olm in the folder with one more entry.
        internal static string Archive(string folder, string name, string text)
        {
            string olm = Path.Combine(folder, "more.olm");
            Directory.CreateDirectory(folder);
            // File.Copy throws if more.olm already exists, so this is called at most once per work
            // folder.
            File.Copy(testOlm, olm);
            // The writer is disposed before the archive, so the entry is complete when Update mode
            // writes the file back.
            using (ZipArchive zip = ZipFile.Open(olm, ZipArchiveMode.Update))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name).Open()))
            {
                writer.Write(text);
            }
            return olm;
        }

        // A copy of test.olm with every entry under an "Outlook for Mac Archive" top folder.
        internal static string TopFolderArchive(string folder)
        {
            string olm = Path.Combine(folder, "top.olm");
            Directory.CreateDirectory(folder);
            // The folder may be shared between tests (GMailTests passes a fixed one), and Create
            // mode throws on an existing file.
            File.Delete(olm);
            using (ZipArchive source = ZipFile.OpenRead(testOlm))
            using (ZipArchive copy = ZipFile.Open(olm, ZipArchiveMode.Create))
                foreach (ZipArchiveEntry entry in source.Entries)
                    using (Stream from = entry.Open(), to = copy.CreateEntry("Outlook for Mac Archive/" + entry.FullName).Open()) from.CopyTo(to);
            return olm;
        }

        string SecondContact()
        {
            using (ZipArchive zip = ZipFile.OpenRead(testOlm))
            using (StreamReader reader = new StreamReader(zip.GetEntry("Local/Contacts/contact_00000.xml").Open()))
            {
                // The second contact differs only in its name, so the MSG test can find each one.
                return Archive(work, "Local/Contacts/contact_00001.xml", reader.ReadToEnd().Replace("Erin", "Frank"));
            }
        }

        // All folders but Local\Notes ticked: the mails go to their folder, the contact to Local\Contacts and the appointment to
        // Local\Calendar (made with their classes), the task to Local, the note nowhere; the same under an "Outlook for Mac Archive" top folder.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TickedFoldersConvertToPst(bool underTopFolder)
        {
            // Node keys end with a backslash; [0] throws if the Notes node is missing.
            string destination = Convert("exportpst", dialog => Field<TreeView>(dialog, "treeData").Nodes.Find(@"Local\Notes\", true)[0].Checked = false, underTopFolder ? TopFolderArchive(work) : null);
            using (ZipArchive pst = ZipFile.OpenRead(Path.Combine(destination, "test.pst")))
            {
                // Item entries start with their number, which leaves out the folder's .folder
                // entry; mails[0] is the first in entry order.
                string[] mails = pst.Entries.Where(e => e.FullName.StartsWith("Accounts/bob@example.com/com.microsoft.__Messages/Inbox/0")).Select(Text).ToArray();
                Assert.Equal(2, mails.Length);
                Assert.Contains("Quarterly report & plan", mails[0]);
                Assert.Contains("Lunch on Friday?", mails[1]);
                Assert.Contains("Send the invoice", Text(Assert.Single(pst.Entries, e => e.FullName.StartsWith("Local/0"))));
                Assert.Contains("Erin Example", Text(Assert.Single(pst.Entries, e => e.FullName.StartsWith("Local/Contacts/0"))));
                Assert.Contains("Room 4", Text(Assert.Single(pst.Entries, e => e.FullName.StartsWith("Local/Calendar/0"))));
                Assert.Equal("IPF.Contact", new StreamReader(pst.GetEntry("Local/Contacts/.folder").Open()).ReadToEnd());
                Assert.Equal("IPF.Appointment", new StreamReader(pst.GetEntry("Local/Calendar/.folder").Open()).ReadToEnd());
            }
        }

        // Two contact files in Local\Contacts: both in the one Contacts folder of the PST, and both saved as MSG.
        [Fact]
        public void ContactFilesOfAFolderConvertToOneContactsFolder()
        {
            string destination = Convert("exportpst", dialog => { }, SecondContact());
            using (ZipArchive pst = ZipFile.OpenRead(Path.Combine(destination, "test.pst")))
            {
                Assert.Equal(2, pst.Entries.Count(e => e.FullName.StartsWith("Local/Contacts/0")));
            }
        }

        [Fact]
        public void ContactFilesOfAFolderConvertToMsgEach()
        {
            string destination = Convert("exportmsg", dialog => { }, SecondContact());
            // MSG folders are named with the Base64 of the UTF-8 folder path.
            string folder = Path.Combine(destination, System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(@"Local\Contacts")));
            string[] contacts = Directory.GetFiles(folder).Select(f => File.ReadAllText(f, System.Text.Encoding.Unicode)).ToArray();
            Assert.Contains(contacts, c => c.Contains("Erin"));
            Assert.Contains(contacts, c => c.Contains("Frank"));
        }

        // A mail with no fields fails to convert: the error is shown before "Process Completed".
        [Fact]
        public void FailingMailIsReported()
        {
            Convert("exportpst", dialog => { }, Archive(work, "Accounts/bob@example.com/com.microsoft.__Messages/Inbox/message_00002.xml", "<emails><email/></emails>"));
            // The conversion error comes first, then "Process Completed".
            Assert.Equal(2, messages.Count);
            Assert.Equal("Process Completed", messages[1]);
        }

        // An empty size box stops the job: the error is shown and the buttons are enabled again.
        [Fact]
        public void EmptySizeIsReported()
        {
            // completes is false because this job ends without "Process Completed".
            Convert("exportpst", dialog => Field<ComboBox>(dialog, "textFileSize").Text = "", null, false);
            Assert.NotEqual("Process Completed", Assert.Single(messages));
        }

        // Date filter: only the mail received on 6 March 2024, as EML in the folder named after its path.
        [Fact]
        public void MailsInTheDateRangeConvertToEml()
        {
            string destination = Convert("exporteml", dialog =>
            {
                Field<CheckBox>(dialog, "chkDateFilter").Checked = true;
                Field<DateTimePicker>(dialog, "dtpFrom").Value = new DateTime(2024, 3, 6);
                // The range from 6 to 7 March keeps only one of the two Inbox mails.
                Field<DateTimePicker>(dialog, "dtpTo").Value = new DateTime(2024, 3, 7);
            });
            string eml = Assert.Single(Directory.GetFiles(destination, "*", SearchOption.AllDirectories));
            Assert.Equal(Path.Combine(destination, "QWNjb3VudHNcYm9iQGV4YW1wbGUuY29tXGNvbS5taWNyb3NvZnQuX19NZXNzYWdlc1xJbmJveA==", "0.eml"), eml);
            Assert.Contains("Lunch on Friday?", File.ReadAllText(eml));
        }

        // MSG: one folder per exported folder (Local\Contacts, \Calendar, \Tasks and \Notes each apart), empty ones removed.
        [Fact]
        public void ItemsConvertToMsgOneFolderEach()
        {
            string destination = Convert("exportmsg", dialog => { });
            // Five folders: the Inbox with both mails and four Local ones with one item each. The
            // counts are sorted, so the order of the directories does not matter.
            Assert.Equal(new[] { 2, 1, 1, 1, 1 }, Directory.GetDirectories(destination).Select(d => Directory.GetFiles(d, "*.msg").Length).OrderByDescending(n => n));
        }

        // One MBOX file for all folders: Mbox/default.mbox, its folder made first.
        [Fact]
        public void MailsConvertToOneMbox()
        {
            string destination = Convert("exportmbox", dialog => Field<CheckBox>(dialog, "chkSingleMbox").Checked = true);
            string mbox = File.ReadAllText(Path.Combine(destination, "Mbox", "default.mbox"));
            Assert.Contains("Quarterly report & plan", mbox);
            Assert.Contains("Lunch on Friday?", mbox);
        }
    }
}
