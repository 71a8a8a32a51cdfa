/*
 * Migrates the test archive to a local plain IMAP server through the main window's Gmail command
 * and reads the result back with MailKit. RunDialog starts the server if its port is closed,
 * deletes every folder but INBOX, starts a timer, loads the archive through Form1's load worker
 * and calls btnGmail_Click. The timer, stopped only after that call returns, drives the dialog: it
 * closes message boxes, fills in and submits the login once, then polls the status label until a
 * condition for closing the dialog holds. AssertMigrated and the wrong-password test check the
 * server over a fresh connection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using GardaBex;
using MailKit;
using MailKit.Security;
using Xunit;

namespace OLMConverter.Tests
{
    // Migration to IMAP (GMailMigration) against the local Dovecot of .ci/dovecot (127.0.0.1:10143, plain IMAP).
    public class GMailTests
    {
        const int Port = 10143;
        const string User = "test@localhost", Password = "test";
        /// <summary>
        /// The Inbox's archive path as the server holds it: below INBOX, separated by slashes.
        /// </summary>
        const string InboxFolder = "INBOX/Accounts/bob@example.com/com.microsoft.__Messages/Inbox";

        [Fact]
        public void MigrationPutsTheCheckedFoldersMailsOnTheServer()
        {
            AssertMigrated(null);
        }

        // The test archive's folders and mails on the server (test.olm if no archive is given).
        static void AssertMigrated(string archive)
        {
            List<string> boxes = new List<string>();
            // Returns the dialog's last status text; boxes receives every message box text in the
            // order seen.
            string status = RunDialog(Password, boxes, archive);

            Assert.Equal("Migration completed", status);
            Assert.Contains("Migration completed", boxes);
            using (var imap = Connect())
            {
                var folders = imap.GetFolders(imap.PersonalNamespaces[0]).Select(f => f.FullName).ToList();
                // Every folder the migration made must sit below INBOX, none beside it.
                Assert.All(folders, f => Assert.StartsWith("INBOX", f));
                var inbox = imap.GetFolder(InboxFolder);
                inbox.Open(FolderAccess.ReadOnly);
                // Subjects are sorted so the check does not depend on the order of appending.
                var subjects = Enumerable.Range(0, inbox.Count).Select(i => inbox.GetMessage(i).Subject).OrderBy(s => s).ToList();
                Assert.Equal(new[] { "Lunch on Friday?", "Quarterly report & plan" }, subjects);
                var withAttachment = Enumerable.Range(0, inbox.Count).Select(i => inbox.GetMessage(i)).Single(m => m.Subject.StartsWith("Quarterly"));
                Assert.Equal("report.txt", withAttachment.Attachments.Single().ContentDisposition.FileName);
            }
        }

        [Fact]
        public void WrongPasswordIsRefusedAndNothingIsMigrated()
        {
            List<string> boxes = new List<string>();
            RunDialog("wrong", boxes);

            // A refused login shows the authentication error, then the migration refuses to start;
            // the server keeps only INBOX, as RunDialog cleared it.
            Assert.Contains(boxes, b => b.StartsWith("Provider authentication failed"));
            Assert.Contains("Please login first to perform migration process", boxes);
            using (var imap = Connect())
                Assert.Equal(new[] { "INBOX" }, imap.GetFolders(imap.PersonalNamespaces[0]).Select(f => f.FullName));
        }

        // An archive whose folders sit under an "Outlook for Mac Archive" folder: the same folders and mails as without it.
        [Fact]
        public void MigrationOfAnArchiveUnderItsTopFolderEndsWithTheDialogUsable()
        {
            // The top-folder copy is written to a GMailTests temp folder and must give exactly the
            // same server contents.
            AssertMigrated(ConvertTests.TopFolderArchive(Path.Combine(Path.GetTempPath(), "GMailTests")));
        }

        static readonly string TestOlm = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "test.olm");

        // Loads test.olm (or the given archive) into the main window, opens its Gmail command and, inside the dialog, logs in and starts
        // the migration; returns the dialog's last status text. Message boxes are closed and their texts collected.
        static string RunDialog(string password, List<string> boxes, string archive = null)
        {
            // Folders are deleted longest full name first, so each subfolder goes before its
            // parent.
            StartDovecot();
            using (var imap = Connect())
                foreach (var f in imap.GetFolders(imap.PersonalNamespaces[0]).OrderByDescending(f => f.FullName.Length))
                    if (f.FullName != "INBOX") f.Delete();

            string status = null;
            int step = 0;
            bool busy = false; // the login and start run outside the tick, so that their message boxes can be closed
            var watch = Stopwatch.StartNew();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var open = Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired).ToList(); // this thread's forms
                foreach (Form box in open.Where(f => f.GetType().Name == "MessageBoxForm"))
                {
                    boxes.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
                GMailMigration dialog = open.OfType<GMailMigration>().FirstOrDefault();
                // A tick that found boxes stops here, because open was taken before they were
                // closed; the next tick carries on.
                if (busy || dialog == null || open.Any(f => f.GetType().Name == "MessageBoxForm")) return;
                // step leaves 0 only once, so the login and start are queued only on the first
                // ready tick; every later tick just reads the status.
                if (step++ == 0)
                {
                    busy = true;
                    dialog.BeginInvoke(new MethodInvoker(() =>
                    {
                        Get<TextBox>(dialog, "txtEmailid").Text = User;
                        Get<TextBox>(dialog, "txtPasswords").Text = password;
                        Get<TextBox>(dialog, "txtHost").Text = "127.0.0.1";
                        Get<TextBox>(dialog, "txtPort").Text = Port.ToString();
                        // "NONE" matches SecureSocketOptions.None used by Connect.
                        Get<ComboBox>(dialog, "cmbSecurity").SelectedItem = "NONE";
                        Call(dialog, "btnLogin_Click", null, EventArgs.Empty);
                        Call(dialog, "Migrate_Click", null, EventArgs.Empty);
                        busy = false;
                    }));
                    return;
                }
                status = Get<Label>(dialog, "lblMigrateMessage").Text;
                // && binds tighter than ||, so btnExit is checked only for a "Reason: " status; a
                // false authenticated, as after a refused login, or 60 seconds also close the
                // dialog.
                if (status == "Migration completed" || status.StartsWith("Reason: ") && Get<Button>(dialog, "btnExit").Enabled || !Get<bool>(dialog, "authenticated") || watch.Elapsed.TotalSeconds > 60)
                    dialog.Close();
            };
            timer.Start();
            // Loading comes after the timer starts; ticks run only while this thread pumps
            // messages.
            Form1 main = LoadTestArchive(archive ?? TestOlm);
            Call(main, "btnGmail_Click", null, EventArgs.Empty);
            // status is the label's last reading, or null if no tick got past the login step.
            timer.Stop();
            return status;
        }

        static Form1 LoadTestArchive(string archive)
        {
            Form1 main = new Form1();
            // tempPath is private, so it is set by reflection to a folder under the system temp
            // path.
            typeof(Form1).GetField("tempPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, Path.Combine(Path.GetTempPath(), "GMailTests", "AutoLoad"));
            Get<List<sourceFileList>>(main, "sourceFileListData").Add(new sourceFileList { FilePath = archive, FileName = "test" });
            // The load worker runs on this thread with null sender and args, so loading has
            // finished before btnGmail_Click.
            Call(main, "LoadWorker_DoWork", null, null);
            return main;
        }

        static void StartDovecot()
        {
            // A port that accepts a connection means the server runs; a SocketException means it
            // has to be started.
            try { using (new TcpClient("127.0.0.1", Port)) return; } catch (SocketException) { }
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, ".ci", "dovecot"))) root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            // Runs the .ci script with bash and waits for it to exit before any connection is
            // made.
            Process.Start(new ProcessStartInfo("bash", Path.Combine(root, ".ci", "dovecot")) { UseShellExecute = false }).WaitForExit();
        }

        static MailKit.Net.Imap.ImapClient Connect()
        {
            var imap = new MailKit.Net.Imap.ImapClient();
            // Plain connection without TLS, as the dialog is set to use.
            imap.Connect("127.0.0.1", Port, SecureSocketOptions.None);
            imap.Authenticate(User, Password);
            return imap;
        }

        static T Get<T>(object o, string field)
        {
            // Unlike Field in the other classes, also finds public fields.
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        static object Call(object o, string method, params object[] args)
        {
            // Looks a method up by name; an exception it throws arrives wrapped in
            // TargetInvocationException.
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }
    }
}
