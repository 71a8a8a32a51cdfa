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

    // The Convert dialog (SaveData), fed as Form1.5.cs (X7TYMLZWSQ) feeds it after Form1 has loaded the test archive.
    [Collection("Dialogs")]
    public class ConvertTests : IDisposable
    {
        readonly string work = Path.Combine(Path.GetTempPath(), "ConvertTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(work, true);
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        // Loads the archive through Form1's OLMFile/ReadOLMFile/ExtractFolderInfo, opens the dialog, picks the format and
        // options, clicks Start and closes the "Process Completed" box; returns the destination.
        string Convert(string formatButton, Action<SaveData> options)
        {
            string olm = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "test.olm");
            string destination = Path.Combine(work, "Out");
            Directory.CreateDirectory(destination);
            Form1 main = new Form1();
            TreeView tree = Field<TreeView>(main, "treeViewFolder");
            IntPtr handle = tree.Handle;
            typeof(Form1).GetField("tempPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, Path.Combine(work, "AutoLoad"));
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
            int boxes = 0;
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    box.Close();
                    boxes++;
                }
            };
            answer.Start();
            Field<Button>(dialog, "button2").PerformClick();
            DateTime end = DateTime.Now.AddSeconds(30);
            while (boxes < 1 && DateTime.Now < end)
            {
                Application.DoEvents();
            }
            answer.Stop();
            Assert.Equal("Process Completed", Field<Label>(dialog, "label2").Text);
            dialog.Close();
            source.zipfile.Dispose();
            return destination;
        }

        static string Text(ZipArchiveEntry entry)
        {
            using (StreamReader reader = new StreamReader(entry.Open(), System.Text.Encoding.Unicode))
            {
                return reader.ReadToEnd();
            }
        }

        // All folders but Local\Notes ticked: the mails go to their folder, the contact, the appointment and the task to Local, the note nowhere.
        [Fact]
        public void TickedFoldersConvertToPst()
        {
            string destination = Convert("radioButton1", dialog => Field<TreeView>(dialog, "treeData").Nodes.Find(@"Local\Notes\", true)[0].Checked = false);
            using (ZipArchive pst = ZipFile.OpenRead(Path.Combine(destination, "test.pst")))
            {
                string[] mails = pst.Entries.Where(e => e.FullName.StartsWith("Accounts/bob@example.com/com.microsoft.__Messages/Inbox/0")).Select(Text).ToArray();
                Assert.Equal(2, mails.Length);
                Assert.Contains("Quarterly report & plan", mails[0]);
                Assert.Contains("Lunch on Friday?", mails[1]);
                string[] local = pst.Entries.Where(e => e.FullName.StartsWith("Local/0")).Select(Text).ToArray();
                Assert.Equal(3, local.Length);
                Assert.Contains("Erin Example", local[0]);
                Assert.Contains("Room 4", local[1]);
                Assert.Contains("Send the invoice", local[2]);
            }
        }

        // Date filter: only the mail received on 6 March 2024, as EML in the folder named after its path.
        [Fact]
        public void MailsInTheDateRangeConvertToEml()
        {
            string destination = Convert("radioButton6", dialog =>
            {
                Field<CheckBox>(dialog, "checkBox1").Checked = true;
                Field<DateTimePicker>(dialog, "dateTimePicker1").Value = new DateTime(2024, 3, 6);
                Field<DateTimePicker>(dialog, "dateTimePicker2").Value = new DateTime(2024, 3, 7);
            });
            string eml = Assert.Single(Directory.GetFiles(destination, "*", SearchOption.AllDirectories));
            Assert.Equal(Path.Combine(destination, "QWNjb3VudHNcYm9iQGV4YW1wbGUuY29tXGNvbS5taWNyb3NvZnQuX19NZXNzYWdlc1xJbmJveA==", "0.eml"), eml);
            Assert.Contains("Lunch on Friday?", File.ReadAllText(eml));
        }

        // MSG: one folder per exported folder (Local\Contacts, \Calendar, \Tasks and \Notes each apart), empty ones removed.
        [Fact]
        public void ItemsConvertToMsgOneFolderEach()
        {
            string destination = Convert("radioButton9", dialog => { });
            Assert.Equal(new[] { 2, 1, 1, 1, 1 }, Directory.GetDirectories(destination).Select(d => Directory.GetFiles(d, "*.msg").Length).OrderByDescending(n => n));
        }

        // One MBOX file for all folders: Mbox/default.mbox, its folder made first.
        [Fact]
        public void MailsConvertToOneMbox()
        {
            string destination = Convert("radioButton8", dialog => Field<CheckBox>(dialog, "checkBox2").Checked = true);
            string mbox = File.ReadAllText(Path.Combine(destination, "Mbox", "default.mbox"));
            Assert.Contains("Quarterly report & plan", mbox);
            Assert.Contains("Lunch on Friday?", mbox);
        }
    }
}
