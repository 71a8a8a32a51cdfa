/*
 * Runs the Office 365 export end to end and checks the files it writes into a mailbox folder on
 * disk. Each test gets a fresh temp folder and points OLMCONVERTER_EWS_ROOT at its Exchange
 * subfolder; Dispose clears both. Export builds a Form1 on the test thread, loads the archive by
 * calling the load worker directly, then runs the target command. A second thread plays the user:
 * it waits for the dialog, runs the test's steps, logs in and waits for the dialog to close,
 * closing message boxes and recording their text while it polls. A failure on that thread is kept
 * and asserted after Join.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GardaBex;
using Xunit;

namespace OLMConverter.Tests
{
    // The main window's Office 365 command on Data/test.olm, into the EWS stand-in's mailbox (OLMCONVERTER_EWS_ROOT).
    public class Office365Tests : IDisposable
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// xUnit makes a new instance for each test, so every test writes under its own folder.
        /// </summary>
        private readonly string work = Path.Combine(Path.GetTempPath(), "Office365Tests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled on the user thread and read from others, so every access locks it.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// HashSet.Add returns false for a box already seen, so each box is recorded and closed
        /// once.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public Office365Tests()
        {
            Directory.CreateDirectory(work);
            // The variable is process-wide; it is set before Export so the mailbox lands inside
            // this test's folder.
            Environment.SetEnvironmentVariable("OLMCONVERTER_EWS_ROOT", Path.Combine(work, "Exchange"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("OLMCONVERTER_EWS_ROOT", null);
            // Deletion errors are swallowed so cleanup cannot fail a test.
            try { Directory.Delete(work, true); } catch { }
        }

        private static T Field<T>(object owner, string name)
        {
            // A wrong name makes GetField return null and this line throw.
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        private static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, Members).Invoke(owner, args);
        }

        // Closes each message box that is open (OK), noting its text.
        private void AnswerMessageBoxes()
        {
            foreach (Form box in new ArrayList(Application.OpenForms))
            {
                // Matched by type name, since the message box type is not referenced here; closing
                // is posted to the box's own thread.
                if (box.GetType().Name == "MessageBoxForm" && answered.Add(box))
                {
                    lock (messages) messages.Add(Field<string>(box, "msgbox_text"));
                    box.BeginInvoke(new MethodInvoker(box.Close));
                }
            }
        }

        private T WaitFor<T>(Func<T> probe) where T : class
        {
            // Up to 600 rounds of 100 ms, about a minute, answering message boxes each round so an
            // open box cannot stall the probe.
            for (int i = 0; i < 600; i++)
            {
                AnswerMessageBoxes();
                T found = probe();
                // Any non-null value counts as found; callers return "" or null to turn a
                // yes-or-no check into this form.
                if (found != null) return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException();
        }

        private bool Shown(string text)
        {
            lock (messages) return messages.Contains(text);
        }

        // Opens the Office 365 dialog on the archive, lets steps act on it, logs in as bob@example.com and waits until the
        // dialog closes itself at the end of the export; returns the store's folder in the mailbox.
        private string Export(string archive, Action<Office365, Action<string, string, string>> steps)
        {
            Exception failure = null;
            // The user script runs on its own thread because the test thread is busy running the
            // form code and cannot answer the dialog itself.
            Thread user = new Thread(() =>
            {
                try
                {
                    Office365 dialog = WaitFor(() => Application.OpenForms.OfType<Office365>().FirstOrDefault());
                    Action<string, string, string> login = (email, password, message) =>
                    {
                        // Posted to the dialog's thread because its controls belong to it, so the
                        // login runs later on that thread.
                        dialog.BeginInvoke(new MethodInvoker(() =>
                        {
                            Field<TextBox>(dialog, "txtEmail").Text = email;
                            Field<TextBox>(dialog, "txtPassword").Text = password;
                            Call(dialog, "btnLogin_Click", null, EventArgs.Empty);
                        }));
                        // With a message, waits until a box with that text has appeared, keeping
                        // the validation steps in order; with null it returns at once.
                        if (message != null) WaitFor(() => Shown(message) ? "" : null);
                    };
                    steps(dialog, login);
                    // The final valid login starts the export.
                    login("bob@example.com", "secret", null);
                    // Done once no Office365 form is open, which the export causes by closing the
                    // dialog.
                    WaitFor(() => Application.OpenForms.OfType<Office365>().Any() ? null : "");
                }
                catch (Exception ex)
                {
                    failure = ex;
                    // Closes every open form so the thread running them is released and Join
                    // returns rather than hanging.
                    foreach (Form form in new ArrayList(Application.OpenForms)) form.BeginInvoke(new MethodInvoker(form.Close));
                }
            });
            user.IsBackground = true;
            user.Start();

            Form1 main = new Form1();
            // Moves the working folder into the test folder, away from the shared temp path.
            main.GetType().GetField("tempPath", Members).SetValue(main, Path.Combine(work, "AutoLoad"));
            Field<List<sourceFileList>>(main, "sourceFileListData").Add(new sourceFileList { FilePath = archive, FileName = "test" });
            // Called directly on this thread rather than through a background worker, so the
            // archive is loaded before the target command runs.
            Call(main, "LoadWorker_DoWork", null, null);
            // Opens the Office 365 dialog the user thread waits for; Join then waits for that
            // thread's whole script.
            Call(main, "btnTarget_Click", null, EventArgs.Empty);
            user.Join();
            Assert.Null(failure);
            // The mailbox path is built from the login address and the FileName "test" given
            // above.
            return Path.Combine(work, "Exchange", "bob@example.com", "test");
        }

        private static readonly string TestOlm = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "test.olm");

        // The same folders and items from the archive under an "Outlook for Mac Archive" top folder.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MigratesTheCheckedFoldersIntoTheMailbox(bool underTopFolder)
        {
            string mailbox = Path.Combine(work, "Exchange", "bob@example.com");
            // The top-folder case uses an archive built by ConvertTests.TopFolderArchive in the
            // test folder.
            string store = Export(underTopFolder ? ConvertTests.TopFolderArchive(work) : TestOlm, (dialog, login) =>
            {
                // Three invalid logins, each waiting for its validation message; the mailbox
                // folder must still be missing afterwards, so none of them started an export.
                login("", "secret", "Please enter user Email Id !");
                login("bob@example.com", "", "Please enter user Password!");
                login("bob at example.com", "secret", "Please enter Valid user Email Id !");
                Assert.False(Directory.Exists(mailbox));
                // Unchecks the attachments folder under Inbox on the dialog's thread, so its
                // absence can be asserted later.
                dialog.Invoke(new MethodInvoker(() => Field<TreeView>(dialog, "tvFolders").Nodes
                    .Find("Accounts\\bob@example.com\\com.microsoft.__Messages\\Inbox\\com.microsoft.__Attachments\\", true)[0].Checked = false));
            });

            Assert.False(Shown("Operation cancelled!"));
            string mails = Path.Combine(store, "Accounts", "bob@example.com", "com.microsoft.__Messages");
            // Sorted because GetFiles returns no fixed order.
            Assert.Equal(new[] { "Lunch on Friday?.eml", "Quarterly report & plan.eml" }, Directory.GetFiles(mails, "*.eml").Select(Path.GetFileName).OrderBy(n => n));
            string report = File.ReadAllText(Path.Combine(mails, "Quarterly report & plan.eml"));
            Assert.Contains("alice@example.com", report);
            Assert.Contains("report.txt", report);
            // The unchecked folder is not created in the mailbox.
            Assert.False(Directory.Exists(Path.Combine(mails, "com.microsoft.__Attachments")));
            Assert.Contains("EmailAddresses[EmailAddress1]: Erin Example <erin@example.com>", File.ReadAllLines(Path.Combine(store, "Local", "Contacts", "Erin Example.contact.txt")));
            Assert.Contains("Location: Room 4", File.ReadAllLines(Path.Combine(store, "Local", "Calendar", "Project review.appointment.txt")));
            Assert.Contains("DueDate: 2024-03-08 17:00:00", File.ReadAllLines(Path.Combine(store, "Local", "Tasks", "Send the invoice.task.txt")));
            Assert.Contains("Body: Milk, bread, eggs", File.ReadAllLines(Path.Combine(store, "Local", "Notes", "Shopping list.stickynote.txt")));
        }

        // Each folder is created with the Exchange class of what it holds; a note is saved as a sticky note.
        [Fact]
        public void FoldersAndNotesGetTheirExchangeClasses()
        {
            string store = Export(TestOlm, (dialog, login) => { });

            // Reads the .folderclass file written into each exported folder.
            Func<string, string> folderClass = folder => File.ReadAllText(Path.Combine(store, folder, ".folderclass"));
            Assert.Equal("IPF.Note", folderClass(Path.Combine("Accounts", "bob@example.com", "com.microsoft.__Messages")));
            Assert.Equal("IPF.Note", folderClass("Local"));
            Assert.Equal("IPF.Contact", folderClass(Path.Combine("Local", "Contacts")));
            Assert.Equal("IPF.Appointment", folderClass(Path.Combine("Local", "Calendar")));
            Assert.Equal("IPF.Task", folderClass(Path.Combine("Local", "Tasks")));
            Assert.Equal("IPF.StickyNote", folderClass(Path.Combine("Local", "Notes")));
            Assert.Contains("ItemClass: IPM.StickyNote", File.ReadAllLines(Path.Combine(store, "Local", "Notes", "Shopping list.stickynote.txt")));
        }

        // An Inbox item that cannot be converted (an empty mail) comes first: it is reported and the folder's other mails still go.
        [Fact]
        public void AFailingItemIsReportedAndTheRestOfItsFolderStillGoes()
        {
            // Copies the sample archive entry by entry, adding beside the first Inbox message an
            // entry whose email element is empty.
            string archive = Path.Combine(work, "test.olm");
            using (ZipArchive source = ZipFile.OpenRead(TestOlm))
            using (ZipArchive copy = ZipFile.Open(archive, ZipArchiveMode.Create))
            {
                foreach (ZipArchiveEntry entry in source.Entries)
                {
                    // The empty entry is created before the original, so it comes first in the
                    // copy's entry order.
                    if (entry.FullName.EndsWith("Inbox/message_00000.xml"))
                        using (StreamWriter empty = new StreamWriter(copy.CreateEntry(entry.FullName.Replace("00000", "empty")).Open()))
                            empty.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<emails><email/></emails>\n");
                    // Every original entry, the first Inbox message included, is copied unchanged.
                    using (Stream from = entry.Open(), to = copy.CreateEntry(entry.FullName).Open()) from.CopyTo(to);
                }
            }
            string store = Export(archive, (dialog, login) => { });

            // The failing item led to at least one message box.
            Assert.NotEmpty(messages);
            // Both original mails still arrive despite the failure before them.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(store, "Accounts", "bob@example.com", "com.microsoft.__Messages"), "*.eml").Length);
        }
    }
}
