using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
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
        private readonly string work = Path.Combine(Path.GetTempPath(), "Office365Tests_" + Guid.NewGuid().ToString("N"));
        private readonly List<string> messages = new List<string>();
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public Office365Tests()
        {
            Directory.CreateDirectory(work);
            Environment.SetEnvironmentVariable("OLMCONVERTER_EWS_ROOT", Path.Combine(work, "Exchange"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("OLMCONVERTER_EWS_ROOT", null);
            try { Directory.Delete(work, true); } catch { }
        }

        private static T Field<T>(object owner, string name)
        {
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
                if (box.GetType().Name == "MessageBoxForm" && answered.Add(box))
                {
                    lock (messages) messages.Add(Field<string>(box, "msgbox_text"));
                    box.BeginInvoke(new MethodInvoker(box.Close));
                }
            }
        }

        private T WaitFor<T>(Func<T> probe) where T : class
        {
            for (int i = 0; i < 600; i++)
            {
                AnswerMessageBoxes();
                T found = probe();
                if (found != null) return found;
                Thread.Sleep(100);
            }
            throw new TimeoutException();
        }

        private bool Shown(string text)
        {
            lock (messages) return messages.Contains(text);
        }

        [Fact]
        public void MigratesTheCheckedFoldersIntoTheMailbox()
        {
            string mailbox = Path.Combine(work, "Exchange", "bob@example.com");
            Exception failure = null;
            Thread user = new Thread(() =>
            {
                try
                {
                    Office365 dialog = WaitFor(() => Application.OpenForms.OfType<Office365>().FirstOrDefault());
                    Action<string, string, string> login = (email, password, message) =>
                    {
                        dialog.BeginInvoke(new MethodInvoker(() =>
                        {
                            Field<TextBox>(dialog, "txtEmail").Text = email;
                            Field<TextBox>(dialog, "txtPassword").Text = password;
                            Call(dialog, "btnLogin_Click", null, EventArgs.Empty);
                        }));
                        if (message != null) WaitFor(() => Shown(message) ? "" : null);
                    };
                    login("", "secret", "Please enter user Email Id !");
                    login("bob@example.com", "", "Please enter user Password!");
                    login("bob at example.com", "secret", "Please enter Valid user Email Id !");
                    Assert.False(Directory.Exists(mailbox));

                    dialog.Invoke(new MethodInvoker(() => Field<TreeView>(dialog, "tvFolders").Nodes
                        .Find("Accounts\\bob@example.com\\com.microsoft.__Messages\\Inbox\\com.microsoft.__Attachments\\", true)[0].Checked = false));
                    login("bob@example.com", "secret", null);
                    WaitFor(() => Field<Button>(dialog, "btnFinish").Text == "Finish" ? "" : null);
                    WaitFor(() => Shown("Operation cancelled!") ? "" : null);
                    dialog.Invoke(new MethodInvoker(() => Call(dialog, "btnFinish_Click", null, EventArgs.Empty)));
                }
                catch (Exception ex)
                {
                    failure = ex;
                    foreach (Form form in new ArrayList(Application.OpenForms)) form.BeginInvoke(new MethodInvoker(form.Close));
                }
            });
            user.IsBackground = true;
            user.Start();

            Form1 main = new Form1();
            main.GetType().GetField("tempPath", Members).SetValue(main, Path.Combine(work, "AutoLoad"));
            Field<List<sourceFileList>>(main, "sourceFileListData").Add(new sourceFileList { FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "test.olm"), FileName = "test" });
            Call(main, "LoadWorker_DoWork", null, null);
            Call(main, "qkAYj93qel", null, EventArgs.Empty);
            user.Join();
            Assert.Null(failure);

            string store = Path.Combine(mailbox, "test");
            string mails = Path.Combine(store, "Accounts", "bob@example.com", "com.microsoft.__Messages");
            Assert.Equal(new[] { "Lunch on Friday?.eml", "Quarterly report & plan.eml" }, Directory.GetFiles(mails, "*.eml").Select(Path.GetFileName).OrderBy(n => n));
            string report = File.ReadAllText(Path.Combine(mails, "Quarterly report & plan.eml"));
            Assert.Contains("alice@example.com", report);
            Assert.Contains("report.txt", report);
            Assert.False(Directory.Exists(Path.Combine(mails, "com.microsoft.__Attachments")));
            Assert.Contains("EmailAddresses[EmailAddress1]: Erin Example <erin@example.com>", File.ReadAllLines(Path.Combine(store, "Local", "Contacts", "Erin Example.contact.txt")));
            Assert.Contains("Location: Room 4", File.ReadAllLines(Path.Combine(store, "Local", "Calendar", "Project review.appointment.txt")));
            Assert.Contains("DueDate: 2024-03-08 17:00:00", File.ReadAllLines(Path.Combine(store, "Local", "Tasks", "Send the invoice.task.txt")));
            Assert.Contains("Body: Milk, bread, eggs", File.ReadAllLines(Path.Combine(store, "Local", "Notes", "Shopping list.journal.txt")));
        }
    }
}
