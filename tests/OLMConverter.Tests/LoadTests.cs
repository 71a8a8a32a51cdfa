/*
 * Drives the converter's main window through reflection on a dedicated STA thread and checks what
 * loading the sample archive produces. MainWindow is an xUnit collection fixture, so both
 * LoadTests facts share one window. Its constructor starts the message loop and waits for Shown,
 * while a 100 ms WinForms timer on that thread keeps answering dialogs. Load runs the menu
 * command, then polls until the isLoaded field, a newly counted closing message and Form.Enabled
 * all hold. Tree and Node read the folder tree through OnUi, which marshals onto the UI thread,
 * and Dispose ends that thread's loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GardaBex;
using Xunit;

namespace OLMConverter.Tests
{
    // The main window on its own UI thread; the dialogs it opens are answered as a user would:
    // the evaluation notice is closed, the OLM browser gets Data/test.olm and Start, message boxes get OK.
    public class MainWindow : IDisposable
    {
        /// <summary>
        /// Resolved against the test output folder, so the sample archive must sit beside the test
        /// assembly.
        /// </summary>
        public static readonly string Olm = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "test.olm");
        public Form1 Form;
        /// <summary>
        /// The browse dialog already started; only a different instance is answered, so Start is
        /// clicked once per dialog even though the timer sees it on many ticks.
        /// </summary>
        private BrowseLoadDialog answered;
        /// <summary>
        /// The closing message box already confirmed, so one box seen on several ticks before it
        /// closes is counted once.
        /// </summary>
        private Form loadedMessage;
        /// <summary>
        /// Counts confirmed closing messages; Load compares it with the value taken before the load
        /// began.
        /// </summary>
        private int loadsAnswered;

        public MainWindow()
        {
            // Set by the Shown handler; the constructor blocks on it so Form is assigned and has a
            // handle before any test calls Invoke on it.
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                Form = new Form1();
                // A WinForms timer ticks on the thread running the message loop, so AnswerDialogs
                // runs on the UI thread and keeps ticking while modal dialogs pump their own
                // loops.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += delegate { AnswerDialogs(); };
                timer.Start();
                Form.Shown += delegate { shown.Set(); };
                Application.Run(Form);
            });
            // WinForms needs a single-threaded apartment; the background flag lets the test
            // process exit even if the loop never stops.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            // Fails the fixture if the window is not shown within 60 seconds.
            Assert.True(shown.WaitOne(60000));
        }

        private void AnswerDialogs()
        {
            // Copied first because closing a form during the loop changes OpenForms.
            foreach (Form f in new ArrayList(Application.OpenForms))
            {
                BrowseLoadDialog browse = f as BrowseLoadDialog;
                // Null for every form type without that private field, which sends such forms on
                // to the later branches.
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                // Matched against the load-finished text from the string table, before the
                // InvokeRequired test that would otherwise skip this box.
                if (text != null && (string)text.GetValue(f) == StringTable.Get(26836) && f != loadedMessage)
                {
                    // the load worker's closing message, shown on the worker's thread (Mono's message box keeps its text in msgbox_text)
                    loadedMessage = f;
                    // Posted to the box's own thread, since setting DialogResult from here would
                    // be a cross-thread call; setting it ends the modal box.
                    f.BeginInvoke(new MethodInvoker(() => f.DialogResult = DialogResult.OK));
                    loadsAnswered++;
                }
                else if (f.InvokeRequired)
                {
                    continue; // a window of another test
                }
                else if (f is EvaluationsDlg)
                {
                    // Closing the evaluation notice lets startup continue to the main window.
                    f.Close();
                }
                else if (browse != null && browse != answered && browse.IsHandleCreated)
                {
                    answered = browse;
                    // The archive is added only to an empty list, so a dialog that already lists
                    // files starts with them unchanged.
                    if (browse.sourceFileListData.Count == 0)
                    {
                        browse.sourceFileListData.Add(new sourceFileList { FilePath = Olm, FileName = Path.GetFileName(Olm) });
                    }
                    // Runs the same handler the Start button does, invoked directly by reflection.
                    Call(browse, "btnStart_Click", null, EventArgs.Empty);
                }
            }
        }

        // The add-files command, then Start in the OLM browser; returns once the load worker is done and has said so.
        public void Load()
        {
            // Taken first so only a closing message from this load satisfies the wait, not one
            // left from an earlier test sharing the fixture.
            int before = loadsAnswered;
            // The menu handler opens the browse dialog; the timer then fills it and presses Start.
            OnUi(() => Call(Form, "BrowserOLMoutlookFormToolStripMenuItem_Click", null, EventArgs.Empty));
            // isLoaded is read by reflection from the test thread, Enabled through OnUi; all three
            // must hold together within WaitFor's limit.
            WaitFor(() => Get<bool>(Form, "isLoaded") && loadsAnswered > before && OnUi(() => Form.Enabled));
        }

        public T OnUi<T>(Func<T> f)
        {
            // Control.Invoke runs f on the UI thread and blocks until it returns; the boxed result
            // is cast back to T.
            return (T)Form.Invoke(f);
        }

        public static T Get<T>(object o, string field)
        {
            // Finds public and non-public instance fields; a wrong name makes GetField return null
            // and the call throw.
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static object Call(object o, string method, params object[] args)
        {
            // Only non-public instance methods are found, so a public method name fails here.
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        public static void WaitFor(Func<bool> condition)
        {
            // Polls up to 300 times at 100 ms, about 30 seconds, stopping early once the condition
            // holds.
            for (int i = 0; i < 300 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            // Evaluated once more so a timeout fails the test with the final state.
            Assert.True(condition());
        }

        // Each node below the roots as its path under its root, with its check state.
        public List<string> Tree()
        {
            return OnUi(() =>
            {
                List<string> paths = new List<string>();
                foreach (TreeNode root in Get<TreeView>(Form, "treeViewFolder").Nodes)
                {
                    // Adding one skips the root's path and the separator: for a root whose
                    // FullPath has length 10, each child's path is taken from index 11.
                    Walk(root, root.FullPath.Length + 1, paths);
                }
                return paths;
            });
        }

        private static void Walk(TreeNode node, int rootLength, List<string> paths)
        {
            foreach (TreeNode child in node.Nodes)
            {
                // A checked child "Local\Contacts" gives "Local\Contacts [x]"; the walk is
                // depth-first pre-order, so a parent precedes its children.
                paths.Add(child.FullPath.Substring(rootLength) + (child.Checked ? " [x]" : " [ ]"));
                Walk(child, rootLength, paths);
            }
        }

        public TreeNode Node(string path)
        {
            // Searches below the first root by node key; the trailing backslash must be part of
            // the key, and [0] throws when nothing matches.
            return OnUi(() => Get<TreeView>(Form, "treeViewFolder").Nodes[0].Nodes.Find(path + "\\", true)[0]);
        }

        public void Dispose()
        {
            // Ends the message loop from the UI thread itself, so Application.Run in the
            // constructor's thread returns.
            Form.BeginInvoke(new MethodInvoker(Application.ExitThread));
        }
    }

    /// <summary>
    /// One MainWindow is created for every test class in this collection and disposed after the
    /// last of them.
    /// </summary>
    [CollectionDefinition("MainWindow")]
    public class MainWindowCollection : ICollectionFixture<MainWindow>
    {
    }

    [Collection("MainWindow")]
    public class LoadTests
    {
        private readonly MainWindow window;

        public LoadTests(MainWindow window)
        {
            this.window = window;
        }

        [Fact]
        public void AddFiles_LoadsTheFolderTreeAndErasesOnlyTheWorkingFolder()
        {
            // The working folder the load must empty, plus a file one level up in the system temp
            // folder that must survive.
            string working = Path.Combine(Path.GetTempPath(), "SampleVendor", "AutoLoad");
            string stale = Path.Combine(working, "stale.txt");
            string systemTemp = Path.Combine(Path.GetTempPath(), "LoadTests_keep.txt");
            Directory.CreateDirectory(working);
            File.WriteAllText(stale, "");
            File.WriteAllText(systemTemp, "");

            window.Load();

            Assert.Equal(new[]
            {
                @"Accounts [x]", @"Accounts\bob@example.com [x]", @"Accounts\bob@example.com\com.microsoft.__Messages [x]",
                @"Accounts\bob@example.com\com.microsoft.__Messages\Inbox [x]",
                @"Accounts\bob@example.com\com.microsoft.__Messages\Inbox\com.microsoft.__Attachments [x]",
                @"Local [x]", @"Local\Contacts [x]", @"Local\Calendar [x]", @"Local\Tasks [x]", @"Local\Notes [x]",
            }, window.Tree());
            // The first root's text is the archive's full path.
            Assert.Equal(MainWindow.Olm, window.OnUi(() => MainWindow.Get<TreeView>(window.Form, "treeViewFolder").Nodes[0].Text));
            Assert.True(window.OnUi(() => MainWindow.Get<ToolStripButton>(window.Form, "btnConvert").Enabled));
            // The stale file is gone while the file in the system temp folder remains, so the
            // clearing stops at the working folder.
            Assert.False(File.Exists(stale));
            Assert.True(File.Exists(systemTemp));
            File.Delete(systemTemp);
        }

        [Fact]
        public void CheckingAFolder_ChecksItsSubfolders()
        {
            window.Load();
            // The node is fetched on the UI thread and changed through OnUi, because tree nodes
            // belong to that thread.
            TreeNode accounts = window.Node("Accounts");

            // Set through the property so the form's own check handling runs.
            window.OnUi(() => accounts.Checked = false);

            // In pre-order the first three entries are Accounts and its descendants; Local\Notes
            // stays checked, so the change does not reach siblings.
            Assert.Equal(new[] { "Accounts [ ]", @"Accounts\bob@example.com [ ]", @"Accounts\bob@example.com\com.microsoft.__Messages [ ]" },
                window.Tree().GetRange(0, 3));
            Assert.Contains(@"Local\Notes [x]", window.Tree());
        }
    }
}
