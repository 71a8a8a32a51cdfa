/*
 * Lets the user pick folders from one or more already-parsed mail archive sources, sign in to an
 * IMAP mailbox through Aspose.Email, and upload the chosen folders' email items into matching
 * mailbox folders. On load, LoadFolderTree turns each source's folder paths into a checkable tree
 * and links each folder record to its node. The login button runs Authentication on a separate
 * thread while CheckConnection pumps UI messages and polls the shared authenticated and
 * migrateStatusError fields. The migrate button then starts a BackgroundWorker: for each checked
 * folder it creates or finds a destination folder, selects it on the shared ImapClient, and
 * uploads each message as a temporary .eml file. Migration depends on a successful login first,
 * since it reuses the connected client and its folder list.
 */
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Microsoft.Exchange.WebServices.Data;
using OLMParsing;
using SevenZip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;

namespace GardaBex
{
    public partial class GMailMigration : Form
    {
        /// <summary>
        /// Replaced by a new client on every login attempt; the worker and upload helpers all use
        /// whichever instance the last Authentication call left here.
        /// </summary>
        ImapClient clientGMail = new ImapClient();
        /// <summary>
        /// Gets one entry for each folder node created by LoadFolderTree; IsNodeChecked searches it
        /// by full tree path. Root (source path) nodes are never added.
        /// </summary>
        List<TreeNode> checkNode = new List<TreeNode>();
        string folderCurrenrName = "";
        /// <summary>
        /// Empty means no error yet; Authentication writes an exception message here, and
        /// CheckConnection stops waiting as soon as it becomes non-empty.
        /// </summary>
        string migrateStatusError = "";
        string GmailEmailAddress = "";
        string GmailPassword = "";
        string host = "imap.gmail.com";
        string security = "SSL";
        /// <summary>
        /// Shared between the connect thread, which sets it, and the UI thread, which polls it in
        /// CheckConnection and checks it in Migrate_Click.
        /// </summary>
        bool authenticated = false;
        PersonalStorage pst = null;
        /// <summary>
        /// Built once on load, then repointed in MigrationWorker_DoWork at each source's working
        /// folder, folder list, file list and extractor before that source is read.
        /// </summary>
        OLMItemReader itemReader;
        string port = "993";
        /// <summary>
        /// The mailbox folder list from the last successful ListFolders call; GetDestinationFolder
        /// falls back to an entry from it.
        /// </summary>
        ImapFolderInfoCollection foldersList;
        /// <summary>
        /// For hosts other than the two special-cased ones, overwritten with the server's own
        /// spelling of the inbox, and then used by CreateFolder as the parent of every new folder.
        /// </summary>
        string inboxName = "Inbox";
        /// <summary>
        /// The destination folder chosen for the folder being migrated; SaveItem uploads nothing
        /// while this is null.
        /// </summary>
        ImapFolderInfo folderInfo;
        /// <summary>
        /// Compared with "FreeTrial" and, in lower case, with "licensed" to decide whether each
        /// folder is capped at 30 email items during migration.
        /// </summary>
        public string SoftwareAs { get; set; }
        public string DestinationStoreName { get; set; }
        public string SourceOLMPath { get; set; }
        /// <summary>
        /// Reassigned from each source entry in turn by LoadFolderTree and MigrationWorker_DoWork,
        /// so after either runs it holds the last source's list.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        public List<OLMFolderInfo> olmfolderInfo { get; set; }
        public List<OLMFileInfo> olmfileInfo { get; set; }
        public SevenZipExtractor zipfile { get; set; }
        /// <summary>
        /// Must be set before the form loads, because LoadFolderTree enumerates it on load; each
        /// entry supplies a file path, folder list, temp path, OLM folder and file lists, and an
        /// extractor.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }
        public Product pd { get; set; }
        /// <summary>
        /// A value of "Demo" caps migration at 30 email items per folder, the same as a free trial.
        /// </summary>
        public string Plan { get; set; }
        /// <summary>
        /// Used as the place where each message is written as an .eml file before it is appended;
        /// MigrationWorker_DoWork sets it to the current source's temp path.
        /// </summary>
        public string tempPath { get; set; }

        public GMailMigration()
        {
            InitializeComponent();
        }

        private void GMailMigration_Load(object sender, EventArgs e)
        {
            // The tree is built for the "Email" search type, which is the only branch that keeps
            // every folder whatever its type.
            LoadFolderTree("Email");
            tvFolders.ExpandAll();
            // Selects the "SSL" entry of the security drop-down so a value is always set unless
            // the user changes it.
            int index = cmbSecurity.FindString("SSL");
            cmbSecurity.SelectedIndex = index;

            // Configured from the injected properties here; these values are replaced per source
            // during migration.
            itemReader = new OLMItemReader();
            itemReader.WorkingFolder = tempPath;
            itemReader.Files = olmfileInfo;
            itemReader.Folders = olmfolderInfo;
            itemReader.Extractor = zipfile;

        }
        private void btnExit_click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Chooses an ImageList index for one path segment by testing branches in order and
        /// returning at the first match, so an item name tested early wins over later tests that
        /// name it again. For example "Contacts" gives 3 and "Inbox" gives 5. A segment such as
        /// "Work" with type "Mail" falls through the name tests and gives 1 through the type test,
        /// and anything that matches nothing gives 10.
        /// </summary>
        private int GetImageIndex(string item, string filetype)
        {
            int imageIndex = 0;
            // The product name as a segment gets the first image.
            if (item == this.ProductName)
            {
                imageIndex = 0;
            }
            else if (item == "Contacts" || item == "Contact")
            {
                imageIndex = 3;
            }
            else if (item == "Appointment" || item == "Calendar")
            {
                imageIndex = 10;
            }
            else if (item == "Task")
            {
                imageIndex = 9;
            }
            else if (item == "Outbox")
            {
                imageIndex = 7;
            }
            else if (item == "Inbox")
            {
                imageIndex = 5;
            }
            else if (item == "Joural")
            {
                imageIndex = 10;
            }
            else if (item == "Drafts")
            {
                imageIndex = 4;
            }
            else if (item == "Contact" || filetype.Contains("Contact") || filetype.Contains("Contacts"))
            {
                // Type-based tests start here: they look at the folder's type string, so they can
                // apply to any segment whose name did not match the earlier exact checks.
                imageIndex = 2;
            }
            else if (item == "Email" || filetype.Contains("Email") || filetype.Contains("Mail"))
            {
                imageIndex = 1;
            }
            else if (item == "Calendar" || filetype.Contains("appointment") || filetype.Contains("Calendar"))
            {
                imageIndex = 8;
            }
            else if (item == "Task" || filetype.Contains("Task") || filetype.Contains("Tasks"))
            {
                imageIndex = 6;
            }
            else if (item == "Email")
            {
                imageIndex = 10;
            }
            else if (item == "Journal" || item == "Journals" || item == "Notes" || filetype.Contains("Journal") || filetype.Contains("Notes"))
            {
                imageIndex = 9;
            }
            else if (item == "Demo")
            {
                imageIndex = 10;
            }
            else if (item == "Note")
            {
                imageIndex = 10;
            }
            else if (item == "Cancel")
            {
                imageIndex = 10;
            }
            else
            {
                imageIndex = 10;
            }

            return imageIndex;

        }

        /// <summary>
        /// Rebuilds tvFolders with one root node per source file and, under it, one node per path
        /// segment of each folder, filtered by SearchType. Nodes are keyed by the running segment
        /// path, so folders sharing a prefix reuse the same nodes, and each folder record's
        /// TreeNode is set to the node created for it. The branches differ only in which type word
        /// they require; "Email" keeps all folders.
        /// </summary>
        private void LoadFolderTree(string SearchType)
        {
            int imageIndex = 10;
            char c = '\\';
            // Clearing first means calling this again starts from an empty tree, though checkNode
            // keeps its old entries.
            tvFolders.Nodes.Clear();
            foreach (sourceFileList FileListData in sourceFileListData)
            {
                imageIndex = 10;
                // The shared FolderList field is reassigned to this source's list for the loop
                // below.
                FolderList = FileListData.FolderList;
                string Path = FileListData.FilePath;

                // The root node uses the file path as both key and text, so that prefix can be
                // stripped from folder paths below.
                var rootNode = tvFolders.Nodes.Add(Path, Path, imageIndex, imageIndex);
                {
                    if (FolderList != null)
                    {
                        foreach (var fol in FolderList)
                        {
                            // Each branch below repeats the same path-to-node walk; only the type
                            // test on fol.type differs.
                            if (SearchType == "Email")
                            {
                                string key = "";
                                TreeNode parentNode = null;
                                // Example: with Path "C:\a.olm" and FullPath
                                // "C:\a.olm\Inbox\Work", removing Path leaves "\Inbox\Work", which
                                // splits into "", "Inbox" and "Work". The empty piece is skipped,
                                // and the keys built are "Inbox\" then "Inbox\Work\".
                                string folderName = fol.FullPath;
                                if (folderName != null)
                                {
                                    folderName = folderName.Replace(Path, "");
                                    // Each non-empty segment extends key and descends one level,
                                    // either to an existing node or a new one.
                                    foreach (string st in folderName.Split(c))
                                    {
                                        if (st != "")
                                        {
                                            key = key + st + @"\";
                                            imageIndex = GetImageIndex(st, fol.type);
                                            // Searches the whole subtree of this root by key, so a
                                            // node made for an earlier folder with the same prefix
                                            // is found and reused.
                                            TreeNode[] found = rootNode.Nodes.Find(key, true);

                                            // A new node goes under the root for the first
                                            // segment, otherwise under the node reached so far.
                                            if (found.Length == 0)
                                            {
                                                if (parentNode == null)
                                                {
                                                    parentNode = rootNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    // The folder's TreeNode is updated only when a node
                                                    // is created, so a folder whose whole path already
                                                    // exists keeps whatever TreeNode it had.
                                                    fol.TreeNode = parentNode;
                                                }
                                                else
                                                {
                                                    parentNode = parentNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                            }
                                            else
                                            {
                                                // Reusing the found node keeps a single node per
                                                // distinct path prefix.
                                                parentNode = found[0];
                                            }
                                            parentNode.Expand();
                                        }
                                    }
                                }

                            }
                            else if (SearchType == "calendar")
                            {
                                string key = "";
                                TreeNode parentNode = null;
                                string folderName = fol.FullPath;
                                // Calendar-type folders only; fol.type is compared in lower case.
                                if (folderName != null && fol.type.ToLower().Contains("calendar"))
                                {
                                    folderName = folderName.Replace(Path, "");
                                    foreach (string st in folderName.Split(c))
                                    {
                                        if (st != "")
                                        {
                                            key = key + st + @"\";
                                            imageIndex = GetImageIndex(st, fol.type);
                                            TreeNode[] found = rootNode.Nodes.Find(key, true);

                                            if (found.Length == 0)
                                            {
                                                if (parentNode == null)
                                                {
                                                    parentNode = rootNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                                else
                                                {
                                                    parentNode = parentNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                            }
                                            else
                                            {
                                                parentNode = found[0];
                                            }
                                            parentNode.Expand();
                                        }
                                    }
                                }

                            }
                            else if (SearchType == "Contact")
                            {
                                string key = "";
                                TreeNode parentNode = null;
                                string folderName = fol.FullPath;
                                // Contact-type folders only, matched on the lower-cased type
                                // string.
                                if (folderName != null && fol.type.ToLower().Contains("contact"))
                                {
                                    folderName = folderName.Replace(Path, "");
                                    foreach (string st in folderName.Split(c))
                                    {
                                        if (st != "")
                                        {
                                            key = key + st + @"\";
                                            imageIndex = GetImageIndex(st, fol.type);
                                            TreeNode[] found = rootNode.Nodes.Find(key, true);

                                            if (found.Length == 0)
                                            {
                                                if (parentNode == null)
                                                {
                                                    parentNode = rootNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                                else
                                                {
                                                    parentNode = parentNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                            }
                                            else
                                            {
                                                parentNode = found[0];
                                            }
                                            parentNode.Expand();
                                        }
                                    }
                                }
                            }
                            else if (SearchType == "Task")
                            {
                                string key = "";
                                TreeNode parentNode = null;
                                string folderName = fol.FullPath;
                                // Task-type folders only.
                                if (folderName != null && fol.type.ToLower().Contains("task"))
                                {
                                    folderName = folderName.Replace(Path, "");
                                    foreach (string st in folderName.Split(c))
                                    {
                                        if (st != "")
                                        {
                                            key = key + st + @"\";
                                            imageIndex = GetImageIndex(st, fol.type);
                                            TreeNode[] found = rootNode.Nodes.Find(key, true);

                                            if (found.Length == 0)
                                            {
                                                if (parentNode == null)
                                                {
                                                    parentNode = rootNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                                else
                                                {
                                                    parentNode = parentNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                            }
                                            else
                                            {
                                                parentNode = found[0];
                                            }
                                            parentNode.Expand();
                                        }
                                    }
                                }
                            }
                            else if (SearchType == "note")
                            {
                                string key = "";
                                TreeNode parentNode = null;
                                string folderName = fol.FullPath;
                                // Folders whose type contains "note".
                                if (folderName != null && fol.type.ToLower().Contains("note"))
                                {
                                    folderName = folderName.Replace(Path, "");
                                    foreach (string st in folderName.Split(c))
                                    {
                                        if (st != "")
                                        {
                                            key = key + st + @"\";
                                            imageIndex = GetImageIndex(st, fol.type);
                                            TreeNode[] found = rootNode.Nodes.Find(key, true);

                                            if (found.Length == 0)
                                            {
                                                if (parentNode == null)
                                                {
                                                    parentNode = rootNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                                else
                                                {
                                                    parentNode = parentNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                            }
                                            else
                                            {
                                                parentNode = found[0];
                                            }
                                            parentNode.Expand();
                                        }
                                    }
                                }
                            }
                            else if (SearchType == "journal")
                            {
                                string key = "";
                                TreeNode parentNode = null;
                                string folderName = fol.FullPath;
                                // Folders whose type contains "journal".
                                if (folderName != null && fol.type.ToLower().Contains("journal"))
                                {
                                    folderName = folderName.Replace(Path, "");
                                    foreach (string st in folderName.Split(c))
                                    {
                                        if (st != "")
                                        {
                                            key = key + st + @"\";
                                            imageIndex = GetImageIndex(st, fol.type);
                                            TreeNode[] found = rootNode.Nodes.Find(key, true);

                                            if (found.Length == 0)
                                            {
                                                if (parentNode == null)
                                                {
                                                    parentNode = rootNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                                else
                                                {
                                                    parentNode = parentNode.Nodes.Add(key, st, imageIndex, imageIndex);
                                                    checkNode.Add(parentNode);
                                                    fol.TreeNode = parentNode;
                                                }
                                            }
                                            else
                                            {
                                                parentNode = found[0];
                                            }
                                            parentNode.Expand();
                                        }
                                    }
                                }

                            }
                        }
                    }

                    // Checking the root raises AfterCheck, which cascades the check to every node
                    // under it, so all folders start selected.
                    rootNode.Checked = true;
                }
            }
        }

        /// <summary>
        /// Checks in turn for an address, a password, a well-formed address, a security mode and a
        /// port, stopping at the first missing value with a message and focus. It then blocks in
        /// CheckConnection until the connect thread reports success or an error, and on success
        /// locks the login group so the credentials cannot change.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtEmailid.Text))
            {
                MessageBox.Show("Please enter EmailAddress", pd.pd_title);
                txtEmailid.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtPasswords.Text))
            {
                MessageBox.Show("Please enter Password", pd.pd_title);
                txtPasswords.Focus();
                return;
            }

            if (!IsValidEmail(txtEmailid.Text))
            {
                MessageBox.Show("Please enter valid EmailAddress", pd.pd_title);
                txtEmailid.Focus();
                return;
            }

            if (string.IsNullOrEmpty(cmbSecurity.Text))
            {
                MessageBox.Show("Please Select Security", pd.pd_title);
                cmbSecurity.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txtPort.Text))
            {
                MessageBox.Show("Please Select Security", pd.pd_title);
                cmbSecurity.Focus();
                return;
            }

            Cursor = Cursors.WaitCursor;
            lblMigrateStatus.Visible = true;
            lblMigrateStatus.Text = "Validating user...";
            // Does not return until authenticated is true or migrateStatusError is set, with the
            // wait cursor shown meanwhile.
            CheckConnection(txtEmailid.Text, txtPasswords.Text, cmbSecurity.Text, txtHost.Text, txtPort.Text);
            Cursor = Cursors.Default;
            if (authenticated)
            {
                lblMigrateStatus.Text = "Logged In";
                grpLogin.Enabled = false;
            }
            else
            {
                lblMigrateStatus.Text = "Logged In";
                MessageBox.Show("Provider authentication failed : " + migrateStatusError + ". Please check above provided credentials", pd.pd_title);
            }

        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Stores the inputs in the fields that ConnectThread reads, resets the two result fields,
        /// and starts the connect thread. It then loops, pumping UI messages every 100 ms, until
        /// authenticated turns true or an error message appears. The pump matters because
        /// Authentication updates labels through Invoke, which has to wait for this UI thread to
        /// process messages.
        /// </summary>
        private void CheckConnection(string login, string password, string security, string host, string port)
        {
            GmailEmailAddress = login;
            GmailPassword = password;
            this.security = security;
            this.host = host;
            this.port = port;
            // Both results must be reset before the thread starts, or a value left from an earlier
            // attempt would end the wait at once.
            authenticated = false;
            migrateStatusError = "";
            System.Threading.Thread thread = new System.Threading.Thread(ConnectThread);
            thread.Start();
            while (!authenticated)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                if (!string.IsNullOrEmpty(migrateStatusError))
                    return;
            }
        }

        /// <summary>
        /// Thread entry point; it takes its inputs from fields because Thread's entry point here
        /// takes no arguments.
        /// </summary>
        void ConnectThread()
        {
            try
            {
                // Cleared so no earlier connection is reused; Authentication assigns a new client.
                clientGMail = null;
                authenticated = Authentication(GmailEmailAddress, GmailPassword, host, security, port);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Builds a new ImapClient from the given values and maps the drop-down text to a security
        /// option, with anything unlisted treated as implicit SSL. Listing folders is the actual
        /// sign-in test: if it throws, the message goes to migrateStatusError and the label and
        /// false is returned. A non-numeric port makes int.Parse throw, which the outer catch
        /// reports the same way.
        /// </summary>
        private bool Authentication(string gemailid, string gpassword, string ghost, string security, string port)
        {
            authenticated = false;
            try
            {
                clientGMail = new ImapClient();
                clientGMail.Host = ghost;
                clientGMail.Username = gemailid;
                clientGMail.Password = gpassword;
                // For example "993" gives 993; text such as "abc" throws here and lands in the
                // outer catch.
                clientGMail.Port = (int.Parse(port));
                // Mapping from drop-down text: "STARTTLS" becomes Auto, "STARTTLSIFAVAILABLE"
                // becomes SSLAuto, and so on.
                if (security == "SSL")
                    clientGMail.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLImplicit;
                else if (security == "NONE")
                    clientGMail.SecurityOptions = Aspose.Email.Clients.SecurityOptions.None;
                else if (security == "SSLEXPLICIT")
                    clientGMail.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLExplicit;
                else if (security == "STARTTLS")
                    clientGMail.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;
                else if (security == "STARTTLSIFAVAILABLE")
                    clientGMail.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLAuto;
                else
                    clientGMail.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLImplicit;
                try
                {
                    // This runs on the connect thread, so the label is updated through Invoke
                    // whenever InvokeRequired is true.
                    if (btnLogin.InvokeRequired)
                    {
                        btnLogin.Invoke((MethodInvoker)delegate { lblMigrateMessage.Text = "Validating user.."; });
                    }
                    else
                    {
                        lblMigrateMessage.Text = "Validating user..";
                    }

                    // Folders come back only once the server has accepted the credentials, so
                    // success here is what counts as a successful login.
                    foldersList = clientGMail.ListFolders();
                    // For other hosts, the server's exact inbox name is recorded by comparing
                    // names case-insensitively; if several match, the last one wins.
                    if (ghost != "imap.gmail.com" && ghost != "imap.locaweb.com.br")
                    {
                        if (foldersList.Count > 0)
                        {
                            foreach (ImapFolderInfo item in foldersList)
                            {
                                if (item.Name.ToLower() == "inbox")
                                    inboxName = item.Name;
                            }
                        }
                    }

                    if (btnLogin.InvokeRequired)
                    {
                        btnLogin.Invoke((MethodInvoker)delegate { lblMigrateMessage.Text = "Provider authentication success"; });
                    }
                    else
                    {
                        lblMigrateMessage.Text = "Provider authentication success";
                    }
                    authenticated = true;
                }
                catch (Exception ex)
                {
                    if (btnLogin.InvokeRequired)
                    {
                        // The error is set inside the invoked delegate, so it is visible on the UI
                        // thread as soon as the waiting loop resumes.
                        btnLogin.Invoke((MethodInvoker)delegate { migrateStatusError = ex.Message; lblMigrateMessage.Text = "Reason: " + ex.Message; });
                    }
                    else
                    {
                        migrateStatusError = ex.Message;
                        lblMigrateMessage.Text = "Reason: " + ex.Message;
                    }
                    authenticated = false;
                }
            }
            catch (Exception ex)
            {
                if (btnLogin.InvokeRequired)
                {
                    btnLogin.Invoke((MethodInvoker)delegate { migrateStatusError = ex.Message; lblMigrateMessage.Text = "Reason: " + ex.Message; });
                }
                else
                {
                    migrateStatusError = ex.Message;
                    lblMigrateMessage.Text = "Reason: " + ex.Message;
                }
                authenticated = false;
            }
            return authenticated;
        }

        /// <summary>
        /// Migration only starts after a successful login. The work runs on a BackgroundWorker so
        /// the form stays responsive; the worker has no completion handler, and DoWork restores the
        /// controls itself.
        /// </summary>
        private void Migrate_Click(object sender, EventArgs e)
        {
            if (authenticated)
            {
                try
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += MigrationWorker_DoWork;
                    worker.RunWorkerAsync();
                }
                catch (Exception)
                {
                }
            }
            else
            {
                MessageBox.Show("Please login first to perform migration process", pd.pd_title);
            }
        }

        /// <summary>
        /// Returns the Checked state of the first node in checkNode whose FullPath equals fullPath,
        /// or false when none matches. For example "C:\a.olm\Inbox" matches the "Inbox" node under
        /// that root, while the bare root path matches nothing, since root nodes are not in
        /// checkNode.
        /// </summary>
        private bool IsNodeChecked(string fullPath)
        {
            bool result = false;

            foreach (var item in checkNode)
            {
                if (item.FullPath == fullPath)
                {
                    if (item.Checked)
                    {
                        result = true;
                        break;
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets every descendant to isChecked, depth first. The result is false on every path:
        /// leaves return false, and inner nodes return true only when a child call does. Setting
        /// Checked on a child raises AfterCheck for that child, which calls this method again on
        /// its own subtree.
        /// </summary>
        private bool CheckChildNodes(TreeNode node, bool isChecked)

        {
            if (node.Nodes.Count == 0)
            {
                return false;
            }
            foreach (TreeNode child in node.Nodes)
            {
                child.Checked = isChecked;
                if (CheckChildNodes(child, isChecked)) return true;
            }
            return false;
        }

        /// <summary>
        /// Uploads the message only while a destination folder is set. Both branches call
        /// UploadMessage, so the message class does not change what happens, and any exception is
        /// swallowed so one bad item does not stop the folder.
        /// </summary>
        private void SaveItem(string messageClass, MapiMessage msg)
        {
            try
            {
                if (folderInfo != null)
                {
                    try
                    {
                        if (messageClass == "IPM.Contact" || messageClass == "IPM.Note.Apollo")
                        {
                            UploadMessage(msg);
                        }
                        else
                        {
                            UploadMessage(msg);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the message as an .eml file under tempPath with a random hex name, then appends
        /// it to the client's currently selected folder, which MigrationWorker_DoWork chose just
        /// before. The file is deleted only after a successful append; if the append fails, a
        /// message box is shown and the file stays.
        /// </summary>
        private void UploadMessage(MapiMessage msg)
        {
            try
            {
                string path = tempPath + @"\" + GetFormNumber() + ".eml";
                msg.Save(path, Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlFormat));
                try
                {
                    clientGMail.AppendMessage(clientGMail.CurrentFolder.Name, path);
                    System.IO.File.Delete(path);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Derives a short random name from a new GUID by XOR-ing its four 32-bit words and
        /// formatting the result in hex without leading zeros. For example, words 1, 2, 4 and 8 XOR
        /// to 15, which gives "F". Two GUIDs can give the same value, since 128 bits are folded
        /// into 32.
        /// </summary>
        public string GetFormNumber()
        {
            var guid = Guid.NewGuid();
            var bytes = guid.ToByteArray();
            var i = BitConverter.ToUInt32(bytes, 0);
            var i1 = BitConverter.ToUInt32(bytes, 4);
            var i2 = BitConverter.ToUInt32(bytes, 8);
            var i3 = BitConverter.ToUInt32(bytes, 12);
            var xor = i ^ i1 ^ i2 ^ i3;
            return xor.ToString("X");
        }

        /// <summary>
        /// Creates each level of a backslash-separated path in turn, so parents exist before
        /// children. For example "Work\Projects" checks or creates "Work", then "Work\Projects".
        /// Errors on any level are ignored and the next level is still tried.
        /// </summary>
        private void createFolderRecursively(string path)
        {
            string[] pathParts = path.Split('\\');
            // This local hides the field of the same name, so the field is untouched.
            string folderCurrenrName = "";
            foreach (string item in pathParts)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    folderCurrenrName += item;
                    try
                    {
                        if (!clientGMail.ExistFolder(folderCurrenrName))
                        {
                            clientGMail.CreateFolder(folderCurrenrName);
                        }
                    }
                    catch
                    {
                    }
                    folderCurrenrName += @"\";
                }
            }
        }

        /// <summary>
        /// Normalises a backslash folder path for the destination host and returns that folder's
        /// info, creating the folder when it does not exist. It returns null on any error, which
        /// GetDestinationFolder treats as a cue to fall back to the inbox.
        /// </summary>
        private ImapFolderInfo CreateFolder(string FolderName, string requireName)
        {
            try
            {
                ImapFolderInfo fi = null;
                // Only these two hosts get each parent level created first, using the backslash
                // path before it is rewritten.
                if (host == "imap.gmail.com" || host == "imap.locaweb.com.br") createFolderRecursively(FolderName);
                FolderName = FolderName.Replace(@"\", "/");
                string firstCharacter = "";
                // A leading "/" is removed only when the name is longer than two characters; for
                // example "/Work" becomes "Work", while "/A" is left as it is.
                if (FolderName.Length > 2)
                {
                    firstCharacter = FolderName.Substring(0, 1);
                    if (firstCharacter == "/")
                    {
                        FolderName = FolderName.Substring(1);
                    }

                }

                if (host == "imap.gmail.com")
                {
                    FolderName = FolderName.Replace("/", @"\");
                }
                else if (host == "imap.locaweb.com.br")
                {
                    FolderName = FolderName.Replace("/", @"\");
                }
                else
                {
                    // Other hosts nest everything under the inbox name found at login; for example
                    // "Work/Projects" becomes "INBOX/Work/Projects" if the server named its inbox
                    // "INBOX".
                    FolderName = inboxName + @"/" + FolderName.Replace("/", @"/");
                }

                if (clientGMail.ExistFolder(FolderName))
                {
                    fi = clientGMail.GetFolderInfo(FolderName);
                }
                else
                {
                    clientGMail.CreateFolder(FolderName);
                    fi = clientGMail.GetFolderInfo(FolderName);
                }
                return fi;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Tries CreateFolder. If that yields null or throws, it uses the listed folder named
        /// exactly "Inbox", and returns null if there is none, in which case SaveItem uploads
        /// nothing.
        /// </summary>
        private ImapFolderInfo GetDestinationFolder(string FolderName, string requireName)
        {
            ImapFolderInfo fi = null;
            try
            {
                fi = CreateFolder(FolderName, requireName);

                if ((fi == null) && (foldersList != null))
                {
                    foreach (ImapFolderInfo item in foldersList)
                    {
                        if (item.Name == "Inbox")
                        {
                            fi = item;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (foldersList != null)
                {
                    foreach (ImapFolderInfo item in foldersList)
                    {
                        if (item.Name == "Inbox")
                        {
                            fi = item;
                            break;
                        }
                    }
                }
            }
            return fi;

        }

        private bool IsValidEmail(string email)
        {
            try
            {
                MailAddress m = new MailAddress(email);
                return (m.Address == email);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Both bounds are exclusive: an input equal to date1 or date2 counts as outside the range.
        /// </summary>
        private bool IsBetween(DateTime input, DateTime date1, DateTime date2)
        {
            return (date1 < input && input < date2);
        }

        /// <summary>
        /// Collects the archive entries stored directly in folderPath (an exact string match, so
        /// subfolders are not included) whose file name contains "message" in any letter case.
        /// </summary>
        private List<ArchiveFileInfo> FileListForFolder(string folderPath)
        {
            List<ArchiveFileInfo> FileList = new List<ArchiveFileInfo>();
            foreach (OLMFileInfo item in this.olmfileInfo)
            {
                if (folderPath == item.FolderPath)
                {
                    if (item.FileName.ToLower().Contains("message"))
                        FileList.Add(item.entry);
                }
            }
            return FileList;
        }

        //supporting method
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            //validate the folder path and stop if it doesn't exist
            //otherwise Directory.GetFiles() will throw an exception
            try
            {
                // A missing folder returns false; every later failure is swallowed, and true is
                // returned even when some files or the folder itself could not be deleted.
                if (!System.IO.Directory.Exists(folderPath))
                {
                    return false;
                }

                //this is tracked separately than other exceptions because GetFiles/GetDirectories will throw an exception if you don't have access
                try
                {
                    var files = System.IO.Directory.GetFiles(folderPath);
                    foreach (var file in files)
                    {
                        try
                        {
                            System.IO.File.Delete(file);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }

                if (recursive)
                {
                    try
                    {
                        var folders = System.IO.Directory.GetDirectories(folderPath);
                        foreach (var folder in folders)
                        {
                            try
                            {
                                EraseDirectory(folder, recursive);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }

                }

                //try to delete the folder
                //this always goes after file deletion, that way if recursive is false and there are directories the delete fails
                try
                {
                    System.IO.Directory.Delete(folderPath);
                }
                catch
                {
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread, so every control change goes through Invoke. It
        /// locks the form, empties and recreates the first source's temp folder, then points the
        /// shared reader at each source in turn. For each checked folder that is not a calendar, it
        /// finds the destination, selects it, and uploads its email items, subject to the trial cap
        /// and the date filter. Finally it re-enables the form and reports completion, or on an
        /// unexpected exception re-enables it and shows the error.
        /// </summary>
        public void MigrationWorker_DoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (sourceFileListData != null)
            {
                try
                {
                    if (btnExit.InvokeRequired)
                    {
                        btnExit.Invoke((MethodInvoker)delegate
                        {
                            btnExit.Enabled = false;
                            grpLogin.Enabled = false;
                            grpFilter.Enabled = false;
                            grpFolders.Enabled = false;
                            tvFolders.Enabled = false;
                            pnlLoading.Visible = true;
                            loadingCircle.Active = true;
                        });
                    }
                    else
                    {
                        btnExit.Enabled = false;
                        grpLogin.Enabled = false;
                        grpFilter.Enabled = false;
                        grpFolders.Enabled = false;
                        tvFolders.Enabled = false;
                        pnlLoading.Visible = true;
                        loadingCircle.Active = true;
                    }
                    try
                    {
                        // Only the first source's temp path is emptied and recreated here; the
                        // other sources' paths are used as they are.
                        EraseDirectory(sourceFileListData[0].tempPath, true);
                        System.IO.Directory.CreateDirectory(sourceFileListData[0].tempPath);
                    }
                    catch
                    {

                    }

                    // The reader and the per-source fields must be switched before any of this
                    // source's folders are read, since LoadMessage uses the current extractor,
                    // file list and working folder.
                    foreach (sourceFileList FileListData in sourceFileListData)
                    {
                        FolderList = FileListData.FolderList;
                        tempPath = FileListData.tempPath;
                        itemReader.WorkingFolder = tempPath;
                        olmfolderInfo = FileListData.olmfolderInfo;
                        itemReader.Folders = olmfolderInfo;
                        olmfileInfo = FileListData.olmfileInfo;
                        itemReader.Files = olmfileInfo;
                        zipfile = FileListData.zipfile;
                        itemReader.Extractor = zipfile;

                        foreach (var fol in olmfolderInfo)
                        {
                            if (lblMigrateMessage.InvokeRequired)
                            {
                                lblMigrateMessage.Invoke((MethodInvoker)delegate
                                {
                                    // fol.TreeNode was set by LoadFolderTree; its FullPath
                                    // includes the root source path, which is why IsNodeChecked
                                    // compares full paths.
                                    lblMigrateMessage.Text = "Migrating: " + fol.TreeNode.FullPath;
                                });
                            }
                            else
                            {
                                lblMigrateMessage.Text = "Migrating: " + fol.TreeNode.FullPath;
                            }
                            if (IsNodeChecked(fol.TreeNode.FullPath))
                            {
                                try
                                {
                                    // The cleanup strips the listed system segments and the inbox
                                    // prefix from the folder's tree path. For example
                                    // "IPM_SUBTREE\Inbox\Work" becomes "Work". A path that ends up
                                    // empty is skipped by the test below.
                                    string path = fol.FolderTreePath;
                                    path = path.Replace(@"?\IPM_WASTEBASKET_SEARCH\", "");
                                    path = path.Replace(@"?\IPM_WASTEBASKET_SEARCH", "");
                                    path = path.Replace(@"?\IPM_WASTEBASKET_PERSIST", "");
                                    path = path.Replace(@"IPM_SUBTREE\", "");
                                    path = path.Replace(@"Geleted Items\", "");
                                    path = path.Replace(@"Inbox\", "");
                                    path = path.Replace(@"Deleted Items\", "");
                                    // Calendar folders are skipped, as are folders whose cleaned
                                    // path is empty.
                                    if (!fol.FolderPath.Contains("Calendar") & !string.IsNullOrEmpty(path))
                                    {

                                        folderInfo = GetDestinationFolder(path, "");
                                        try
                                        {
                                            // The client must have this folder selected, because
                                            // UploadMessage appends to CurrentFolder; if the
                                            // select fails, uploads go to whatever folder was
                                            // selected before.
                                            clientGMail.SelectFolder(folderInfo.Name);
                                            clientGMail.SubscribeFolder(clientGMail.CurrentFolder.Name);
                                        }
                                        catch (Exception)
                                        {

                                        }
                                        try
                                        {
                                            if (lblMigrateMessage.InvokeRequired)
                                            {
                                                lblMigrateMessage.Invoke((MethodInvoker)delegate
                                                {
                                                    lblMigrateMessage.Text = "Migrating: ";
                                                });
                                            }
                                            else
                                            {
                                                lblMigrateMessage.Text = "Migrating: ";
                                            }

                                            // The progress maximum is the count of all message
                                            // entries, while the trial cap stops after 30, so a
                                            // capped folder does not fill the bar.
                                            List<ArchiveFileInfo> FileList = FileListForFolder(fol.FolderPath);
                                            if (progressBar1.InvokeRequired)
                                            {
                                                progressBar1.Invoke((MethodInvoker)delegate
                                                {
                                                    lblMigrateMessage.Text = "Processing folder: ";
                                                    lblMigrateMessage.Text = "Processing folder: " + path + @"\...";
                                                    lblMigrateMessage.Refresh();
                                                    progressBar1.Maximum = FileList.Count();
                                                });
                                            }
                                            else
                                            {
                                                lblMigrateMessage.Text = "Processing folder: ";
                                                lblMigrateMessage.Text = "Processing folder: " + path + @"\...";
                                                lblMigrateMessage.Refresh();
                                                progressBar1.Maximum = FileList.Count();
                                            }
                                            if (FileList.Count > 0)
                                            {
                                                int i = 0;
                                                int counter = FileList.Count;
                                                foreach (ArchiveFileInfo entryInfo in FileList)
                                                {
                                                    // With i counting from 0, "i > 29" lets 30 email
                                                    // items through per folder before stopping. The same
                                                    // cap applies again below to every plan not named
                                                    // "licensed".
                                                    if (((SoftwareAs == "FreeTrial") || (Plan == "Demo")) && i > 29)
                                                    {
                                                        break;
                                                    }
                                                    try
                                                    {
                                                        OLMMessageInfo messageItem = itemReader.LoadMessage(entryInfo, entryInfo.FileName);

                                                        // Only items the reader reports as "email" are
                                                        // converted and counted; other item types are loaded
                                                        // and passed over.
                                                        if (messageItem.messagetype == "email")
                                                        {
                                                            if ((SoftwareAs.ToLower() != "licensed") && i > 29)
                                                            {
                                                                break;
                                                            }
                                                            MapiMessage message = itemReader.ConvertMessage(messageItem);

                                                            bool filteredOut = false;
                                                            // With the date filter on, a message is uploaded
                                                            // only when its delivery time falls strictly between
                                                            // the two picker values.
                                                            if (chkdate.Checked)
                                                            {
                                                                if (IsBetween(message.DeliveryTime, startDateTimePicker.Value, endDateTimePicker.Value))
                                                                {
                                                                    filteredOut = false;
                                                                }
                                                                else
                                                                {
                                                                    filteredOut = true;
                                                                }
                                                            }
                                                            if (!filteredOut)
                                                            {
                                                                SaveItem(message.MessageClass, message);
                                                            }
                                                            // i also counts filtered-out messages, so the cap
                                                            // and the progress value include items that were not
                                                            // uploaded.
                                                            i = i + 1;
                                                            if (lblMigrateMessage.InvokeRequired)
                                                            {
                                                                // Invoke waits for the delegate to finish, so it
                                                                // reads the current i before the loop moves on.
                                                                lblMigrateMessage.Invoke((MethodInvoker)delegate
                                                                {
                                                                    progressBar1.Value = i;
                                                                    if (message.Subject != null)
                                                                        lblMigrateMessage.Text = "Migrating  Mail Item " + i + " of " + counter + ": " + message.Subject + "...";
                                                                });
                                                            }
                                                            else
                                                            {
                                                                if (message.Subject != null)
                                                                    lblMigrateMessage.Text = "Migrating  Mail Item " + i + " of " + counter + ": " + message.Subject + "...";
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // An error on one item shows a message box and the
                                                        // loop continues with the next item.
                                                        MessageBox.Show(ex.Message, pd.pd_title);
                                                    }

                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    // Runs after every source has been processed; errors inside folders are
                    // swallowed, so this is reached unless an exception escapes outside them.
                    if (btnExit.InvokeRequired)
                    {
                        btnExit.Invoke((MethodInvoker)delegate
                        {
                            btnExit.Enabled = true;
                            tvFolders.Enabled = true;
                            grpFilter.Enabled = true;
                            grpLogin.Enabled = true;
                            grpFolders.Enabled = true;
                            progressBar1.Value = 0;
                            btnClose.Text = "Cancel";
                            pnlLoading.Visible = false;
                            loadingCircle.Active = false;
                            lblMigrateMessage.Text = "Migration completed";
                            MessageBox.Show("Migration completed", pd.pd_title);
                        });
                    }
                    else
                    {
                        btnExit.Enabled = true;
                        tvFolders.Enabled = true;
                        grpFilter.Enabled = true;
                        grpLogin.Enabled = true;
                        grpFolders.Enabled = true;
                        progressBar1.Value = 0;
                        btnClose.Text = "Cancel";
                        pnlLoading.Visible = false;
                        loadingCircle.Active = false;
                        lblMigrateMessage.Text = "Migration completed";
                        MessageBox.Show("Migration completed", pd.pd_title);
                    }
                }
                catch (Exception ex)
                {
                    // Written once as a delegate so the same restore code runs whether or not the
                    // caller is on the UI thread.
                    MethodInvoker restore = delegate
                    {
                        btnExit.Enabled = true;
                        tvFolders.Enabled = true;
                        grpFilter.Enabled = true;
                        grpLogin.Enabled = true;
                        grpFolders.Enabled = true;
                        progressBar1.Value = 0;
                        pnlLoading.Visible = false;
                        loadingCircle.Active = false;
                        lblMigrateMessage.Text = "Reason: " + ex.Message;
                        MessageBox.Show(ex.Message, pd.pd_title);
                    };
                    if (btnExit.InvokeRequired)
                        btnExit.Invoke(restore);
                    else
                        restore();
                }
            }
        }

        /// <summary>
        /// Passes the node's new state down to all its descendants, so checking or unchecking a
        /// folder selects or clears its whole subtree for migration.
        /// </summary>
        private void tvFolders_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked)
            {
                CheckChildNodes(e.Node, true);
            }
            else
            {
                CheckChildNodes(e.Node, false);
            }
        }
    }
}
