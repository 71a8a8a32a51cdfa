/*
 * Checks the main window's item list and preview through a shared MainWindow, whose Load runs in
 * each test's constructor. List clears the list view, selects a folder node and waits for the tree
 * to be enabled with the expected row count; Select then picks a row, which fills the header
 * labels and attachment list and writes preview files under the window's tempPath. Each read of
 * the window's controls goes through window.OnUi with MainWindow.Get, and tests check those
 * controls, the clsMessageHeader objects behind the rows and the written files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GardaBex;
using OutlookStyleControls;
using Xunit;

namespace OLMConverter.Tests
{
    /// <summary>
    /// Tests of the MainWindow collection run one after another, never in parallel with each other.
    /// </summary>
    [Collection("MainWindow")]
    public class ListPreviewTests
    {
        private const string Inbox = @"Accounts\bob@example.com\com.microsoft.__Messages\Inbox";
        private readonly MainWindow window;

        public ListPreviewTests(MainWindow window)
        {
            this.window = window;
            window.Load();
        }

        private T Get<T>(string field)
        {
            return window.OnUi(() => MainWindow.Get<T>(window.Form, field));
        }

        // Clicks the folder and waits for its listing; returns the listed rows.
        private List<clsMessageHeader> List(string folder, int rows)
        {
            TreeNode node = window.Node(folder);
            window.OnUi(() =>
            {
                // Clearing first keeps stale rows from meeting the row count, as when Local\Notes
                // (one row) is listed right after Local\Tasks (one row).
                MainWindow.Get<Paravit.FastObjectListView>(window.Form, "messageListView").ClearObjects();
                return MainWindow.Get<TreeView>(window.Form, "treeViewFolder").SelectedNode = node;
            });
            // the worker disables the tree before it lists the first item and enables it after the last
            MainWindow.WaitFor(() => window.OnUi(() => MainWindow.Get<TreeView>(window.Form, "treeViewFolder").Enabled
                && MainWindow.Get<Paravit.FastObjectListView>(window.Form, "messageListView").Items.Count == rows));
            // Returns the objects behind the rows, in list order.
            return window.OnUi(() => MainWindow.Get<Paravit.FastObjectListView>(window.Form, "messageListView").Objects.Cast<clsMessageHeader>().ToList());
        }

        private void Select(int row)
        {
            window.OnUi(() => MainWindow.Get<Paravit.FastObjectListView>(window.Form, "messageListView").Items[row].Selected = true);
        }

        [Fact]
        public void ClickingAFolder_ListsItsItems()
        {
            List<clsMessageHeader> mails = List(Inbox, 2);
            Assert.Equal(new[] { "Quarterly report & plan", "Lunch on Friday?" }, mails.Select(m => m.szSubject));
            Assert.Equal("Alice Sender (alice@example.com)", mails[0].szFrom);
            // Compared with DateTime.ToString, so the expected text follows the current culture.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 15, 0).ToString(), mails[0].szDate);
            // Only the first mail, the one with an attachment, has Att set.
            Assert.Equal(new[] { true, false }, mails.Select(m => m.Att));
            Assert.Equal(new[] { "8", "6" }, window.OnUi(() => MainWindow.Get<Paravit.FastObjectListView>(window.Form, "messageListView").Items.Cast<ListViewItem>().Select(i => i.ImageKey).ToArray()));
            // The subject column reads "Subject" for mail; the loop below checks that other
            // folders rename it.
            Assert.Equal("Subject", Get<Paravit.OLVColumn>("olvColumnSubject").Text);

            // each row shows under the subject and from columns the fields their headers name
            foreach (string[] folder in new[] { new[] { @"Local\Contacts", "Contact First Name", "Erin", "Erin Example (erin@example.com)" }, new[] { @"Local\Calendar", "Calendar Event Subject", "Project review", "Room 4" },
                new[] { @"Local\Tasks", "Task Name", "Send the invoice", "" }, new[] { @"Local\Notes", "Note Creation Date", "2024-03-02T18:30:00", "Shopping list" } })
            {
                // Skip(2) passes the first two cells, so the next two must show folder[2] and
                // folder[3]; the task's second one is empty.
                List(folder[0], 1);
                Assert.Equal(new[] { folder[2], folder[3] }, window.OnUi(() => MainWindow.Get<Paravit.FastObjectListView>(window.Form, "messageListView").Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Take(2).Select(c => c.Text).ToArray()));
                Assert.Equal(folder[1], Get<Paravit.OLVColumn>("olvColumnSubject").Text);
            }
        }

        [Fact]
        public void SelectingAMail_FillsTheHeaderWritesTheBodyAndListsAttachments()
        {
            List(Inbox, 2);
            Select(0);

            // Waits for the one attachment before reading the labels the same selection fills.
            MainWindow.WaitFor(() => Get<ListView>("fileListView").Items.Count == 1);
            Assert.Equal("Alice Sender (alice@example.com)", Get<Label>("labelFrom").Text);
            Assert.Equal("Quarterly report & plan", Get<Label>("labelSubject").Text);
            Assert.Equal("Bob Receiver (bob@example.com)", Get<Label>("labelTo").Text);
            Assert.Equal("report.txt", window.OnUi(() => MainWindow.Get<ListView>(window.Form, "fileListView").Items[0].Text));
            // The body is written as message.html in the window's tempPath.
            string body = Path.Combine(Get<string>("tempPath"), "message.html");
            Assert.Contains("The report is attached.", File.ReadAllText(body));
        }

        [Fact]
        public void SelectingAMail_WritesItsHtmlBodyWithoutScripts()
        {
            clsMessageHeader mail = List(Inbox, 2)[0];
            // the item as the reader keeps it in the working folder, its body now with a script
            string item = Path.Combine(Get<string>("tempPath"), "TEMP_MESSAGES", mail.entry.FileName.Replace('\\', '_'));
            string xml;
            // The original XML comes from test.olm through a separate extractor; the script is
            // inserted in HTML-escaped form, as the body is stored.
            using (SevenZip.SevenZipExtractor zip = new SevenZip.SevenZipExtractor(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "test.olm")))
            using (MemoryStream content = new MemoryStream())
            {
                zip.ExtractFile(mail.entry.FileName, content);
                xml = System.Text.Encoding.UTF8.GetString(content.ToArray());
            }
            // Overwrites the reader's working copy, whose name is the entry path with backslashes
            // turned into underscores, so Select reads the altered body.
            File.WriteAllText(item, xml.Replace("&lt;p&gt;The", "&lt;script&gt;var seen = 1;&lt;/script&gt;&lt;p&gt;The"));
            string body = Path.Combine(Get<string>("tempPath"), "message.html");
            // Deleting the old body lets the wait pass only on the file this selection writes.
            File.Delete(body);
            try
            {
                Select(0);
                MainWindow.WaitFor(() => File.Exists(body) && File.ReadAllText(body).Contains("The report is attached."));
                Assert.DoesNotContain("script", File.ReadAllText(body));
            }
            finally
            {
                // Removed even on failure, so later selections of this mail read the original
                // item.
                File.Delete(item);
            }
        }

        /// <summary>
        /// Each folder's single item writes its own kind of preview file, given relative to
        /// tempPath.
        /// </summary>
        [Theory]
        [InlineData(@"Local\Contacts", "stats.xml", "erin@example.com")]
        [InlineData(@"Local\Calendar", @"TempAppointment\myemail.txt", "Room 4")]
        [InlineData(@"Local\Tasks", "note.html", "Send the invoice")]
        [InlineData(@"Local\Notes", "note.html", "Milk, bread, eggs")]
        public void SelectingAnItem_WritesItsPreviewFile(string folder, string file, string text)
        {
            string path = Path.Combine(Get<string>("tempPath"), file.Replace('\\', Path.DirectorySeparatorChar));
            // Deleted first so the wait cannot pass on a file left by an earlier test.
            File.Delete(path);
            List(folder, 1);
            Select(0);

            MainWindow.WaitFor(() => File.Exists(path) && new FileInfo(path).Length > 0);
            Assert.Contains(text, File.ReadAllText(path));
        }

        // Selects the only item of the folder after changing its loaded fields; returns the preview file the selection writes.
        private string Preview(string folder, string file, Action<clsMessageHeader> change)
        {
            string path = Path.Combine(Get<string>("tempPath"), file);
            File.Delete(path);
            // change edits the row's loaded object before selection, so the preview shows the
            // changed field, not the archive's value.
            change(List(folder, 1)[0]);
            Select(0);
            MainWindow.WaitFor(() => File.Exists(path) && new FileInfo(path).Length > 0);
            return File.ReadAllText(path);
        }

        [Fact]
        public void Previews_ShowTheItemsTextAsTextAndTheContactAsOneXmlDocument()
        {
            // Markup in the note's text comes out HTML-escaped, with <BR> after the line.
            Assert.Contains("Milk &lt;b&gt;and&lt;/b&gt; eggs<BR>", Preview(@"Local\Notes", "note.html", h => h.noteInfoData.OPFNoteCopyText = "Milk <b>and</b> eggs"));
            Assert.Contains("Pay &lt;b&gt;now&lt;/b&gt;<BR>", Preview(@"Local\Tasks", "note.html", h => h.taskInfoData.OPFTaskCopyNote = "Pay <b>now</b>"));

            System.Xml.XmlDocument contact = new System.Xml.XmlDocument();
            // The contact preview must parse as a single XML document holding both the changed and
            // the loaded fields.
            contact.LoadXml(Preview(@"Local\Contacts", "stats.xml", h => h.contactInfoData.OPFContactCopyOtherStreetAddress = "1 Side Street"));
            Assert.Equal("1 Side Street", contact.DocumentElement["OPFContactCopyOtherStreetAddress"].InnerText);
            Assert.Equal("Erin", contact.DocumentElement["OPFContactCopyFirstName"].InnerText);
        }

        [Fact]
        public void ListingNotes_SetsTheProgressLabelOnTheFormsThread()
        {
            List(@"Local\Tasks", 1); // the label then shows another subject than the note's
            // Turned on so that setting a control from another thread throws
            // InvalidOperationException; the old value is restored in finally.
            bool check = Control.CheckForIllegalCrossThreadCalls;
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                // Listing Local\Tasks first leaves another subject on the label, so the note's
                // listing has to set it anew.
                Assert.Equal("Shopping list", List(@"Local\Notes", 1)[0].szFrom);
            }
            finally
            {
                Control.CheckForIllegalCrossThreadCalls = check;
            }
        }

        [Fact]
        public void OutlookBarButtons_ShowTheFoldersOfTheirCategory()
        {
            // null for Journal: that button shows no folder.
            string[] expected = { "Local\\Contacts", Inbox, "Local\\Calendar", "Local\\Notes", null, "Local\\Tasks" };
            string[] captions = { "Contacts", "Mail", "Calendar", "Notes", "Journal", "Task" };
            for (int i = 0; i < 6; i++)
            {
                window.OnUi(() =>
                {
                    OutlookBar bar = MainWindow.Get<OutlookBar>(window.Form, "outlookBar1");
                    // The private click handler is invoked on the UI thread with the bar and its
                    // button i.
                    return MainWindow.Call(window.Form, "OutlookBar1_ButtonClick", bar, new OutlookBar.ButtonClickEventArgs(bar.Buttons[i]));
                });

                Assert.Equal(captions[i], Get<Label>("labelCategory").Text);
                List<string> tree = window.Tree();
                // The tree ends with the category's folder marked " [ ]" and has one line per path
                // part: two for Local\Contacts, four for the Inbox path, none for Journal.
                Assert.Equal(expected[i] == null ? "" : expected[i] + " [ ]", tree.LastOrDefault() ?? "");
                Assert.Equal(expected[i] == null ? 0 : expected[i].Split('\\').Length, tree.Count);
            }
        }
    }
}
