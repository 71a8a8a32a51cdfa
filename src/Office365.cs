/*
 * Uploads the folders of one or more parsed OLM archives into a mailbox reached through Exchange
 * Web Services, using either the fixed Office 365 endpoint or an Exchange server the user names.
 * Load fills a checkable folder tree from sourceFileListData and prepares an OLMItemReader. The
 * login button calls CheckConnection, which keeps the UI responsive while a separate thread builds
 * the static exservices and tests it. On success a BackgroundWorker runs ExportWorker_DoWork,
 * which walks each source's checked folders, resolves or creates the matching mailbox folder
 * through CreateFolderPath, reads each XML entry and routes the converted items to the Upload
 * methods by type. The caller must set sourceFileListData, tempPath, SoftwareAs, pd and the OLM
 * properties before the form loads, because Load and the worker read them without checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;
using OLMParsing;
using System.Linq;
using SevenZip;


namespace GardaBex
{
    /// <summary>
    /// One instance carries the whole run. Fields below pass login input to the connect thread, the
    /// chosen destination folder to the item savers and per-source OLM data to the reader. Login
    /// must therefore succeed before ExportWorker_DoWork starts, and each source must be rebound
    /// before its folders are read.
    /// </summary>
    public class Office365 : Form
    {
        /// <summary>
        /// Destination mailbox folder for the OLM folder being exported. ExportWorker_DoWork
        /// replaces it per folder through GetDestinationFolder. SaveItem and SaveContact upload
        /// nothing while it is null.
        /// </summary>
        private Folder mFolder;
        /// <summary>
        /// Every non-root node that BuildTreeView creates, in creation order. IsNodeChecked
        /// searches this list by FullPath, so root nodes added directly to tvFolders are never
        /// found by it.
        /// </summary>
        private List<TreeNode> checkNode;
        /// <summary>
        /// Either "Office 365" or "Exchange" when set by the UI. Connect picks its branch from this
        /// value, and a failed login clears it to "".
        /// </summary>
        private string accountType = "";
        private string loginServer = "";
        /// <summary>
        /// Empty after a successful CheckConnection. Otherwise it holds the email that failed, and
        /// btnLogin_Click tests it to decide between starting the export and showing the failure
        /// message.
        /// </summary>
        private string failedLogin = "";
        /// <summary>
        /// loginEmail, loginPassword, loginVersion and loginServer hand CheckConnection's arguments
        /// to ConnectThread, because a ThreadStart delegate takes no parameters. Connect reads
        /// loginVersion from here instead of taking it as a parameter.
        /// </summary>
        private string loginEmail = "";
        private string loginPassword = "";
        private string loginVersion = "";
        /// <summary>
        /// Result of the last Connect call. The connect thread writes it, and the UI thread reads
        /// it only after connectFinished turns true.
        /// </summary>
        private bool connected = false;
        /// <summary>
        /// Polled by CheckConnection's wait loop on the UI thread while the connect thread sets it.
        /// volatile makes each poll read the current value, so the loop ends once the thread
        /// finishes.
        /// </summary>
        private volatile bool connectFinished = false;
        private Aspose.Email.Storage.Pst.PersonalStorage storage_file;
        private Folder destinationfolder;
        /// <summary>
        /// Reads and converts entries of the current archive. Load creates it, and
        /// ExportWorker_DoWork repoints its WorkingFolder, Folders, Files and Extractor at each
        /// source before reading that source's folders.
        /// </summary>
        private OLMItemReader itemReader;
        /// <summary>
        /// OLM folder path of the folder being exported. GetFolderFiles matches archive entries
        /// against it exactly.
        /// </summary>
        private string sourceFolderPath;
        /// <summary>
        /// Set only after the worker has walked every source. It decides whether the worker closes
        /// the form or shows the cancelled message.
        /// </summary>
        private bool exportCompleted;
        /// <summary>
        /// Static so the static Upload methods can reach the mailbox without an instance. Connect
        /// replaces it on each login attempt, and each EWS item and folder in this class is bound
        /// to whatever it holds at that moment.
        /// </summary>
        public static ExchangeService exservices = new ExchangeService();

        private IContainer components;
        private GroupBox grpLogin;
        private GroupBox grpFolders;
        private Button btnCancel;
        private Button btnLogin;
        private Label lblPassword;
        private Label lblEmail;
        private TextBox txtPassword;
        private TextBox txtEmail;
        private Label lblStatusCaption;
        private Label lblStatus;
        private RadioButton rbOffice365;
        private RadioButton rbExchange;
        private Label lblServer;
        private TreeView tvFolders;
        private GroupBox grpProgress;
        private Label lblProgress;
        private ProgressBar progressBar;
        private ImageList imageList;
        private Button btnFinish;
        private TextBox txtServer;
        private Label lblVersion;
        private ComboBox cmbVersion;
        private PictureBox picHeader;
        private Panel pnlLoading;
        private MRG.Controls.UI.LoadingCircle loadingCircle;
        private Label lblLoading;

        public TreeView treeView { get; set; }

        /// <summary>
        /// Compared case-insensitively with "destination". Any other value caps each item list the
        /// worker uploads at 30 items. It must not be null when the worker runs, because it is
        /// lower-cased without a check.
        /// </summary>
        public string SoftwareAs { get; set; }

        /// <summary>
        /// The worker sets it to each source's FileName and uses it as the first segment of the
        /// destination folder path, so each archive gets its own top-level folder.
        /// </summary>
        public string DestinationStoreName { get; set; }

        public string SourceOLMPath { get; set; }

        /// <summary>
        /// BuildTreeView and the worker overwrite it with the current source's folder list, so
        /// after either has run it describes the last source processed.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }

        public List<OLMFolderInfo> olmfolderInfo { get; set; }
        /// <summary>
        /// Entry list of the current archive. GetFolderFiles scans all of it for each exported
        /// folder, and the worker replaces it per source.
        /// </summary>
        public List<OLMFileInfo> olmfileInfo { get; set; }

        public SevenZipExtractor zipfile { get; set; }

        /// <summary>
        /// One entry per OLM archive. BuildTreeView adds one root node per entry, and the worker
        /// exports them in list order.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }
        /// <summary>
        /// pd.pd_title is used as the caption of most message boxes, so it must be set before any
        /// validation or failure message can appear.
        /// </summary>
        public Product pd { get; set; }

        public string Plan { get; set; }
        /// <summary>
        /// Folder where UploadMessage writes and deletes its temporary EML files. The worker
        /// replaces it with each source's tempPath.
        /// </summary>
        public string tempPath { get; set; }

        /// <summary>
        /// Resets the login state and the node list before InitializeComponent builds the controls.
        /// No network or archive work happens until Load and the login button run.
        /// </summary>
        public Office365()
        {
            // Must exist before Load, because BuildTreeView appends every folder node it creates
            // to this list.
            checkNode = new List<TreeNode>();
            accountType = "Office 365";
            loginServer = "";
            failedLogin = "";
            loginEmail = "";
            loginPassword = "";
            loginVersion = "";
            sourceFolderPath = "";
            InitializeComponent();
        }

        /// <summary>
        /// Runs once the form is shown and the caller has set the public properties. It builds the
        /// tree, preselects a version and wires the reader to the initial archive data.
        /// </summary>
        private void Office365_Load(object sender, EventArgs e)
        {
            // The "Mail" view adds every folder that has a path regardless of its type, so the
            // tree shows the full hierarchy of each archive.
            BuildTreeView("Mail");
            tvFolders.ExpandAll();
            // FindString returns the first item whose text starts with "2010", ignoring case.
            // Among the items added in InitializeComponent, only "2010" at index 4 does, so that
            // item is preselected, and GetExchangeVersion maps it to Exchange2013.
            int index = cmbVersion.FindString("2010");
            cmbVersion.SelectedIndex = index;
            // These assignments use the properties as they stand at load. ExportWorker_DoWork
            // later overwrites all four per source, so this setup matters only until the export
            // starts.
            itemReader = new OLMItemReader();
            itemReader.WorkingFolder = tempPath;
            itemReader.Files = this.olmfileInfo;
            itemReader.Folders = this.olmfolderInfo;
            itemReader.Extractor = this.zipfile;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Picks an imageList index for a tree node. The numbers match the key order set in
        /// InitializeComponent (0 root.png, 1 drafts.png, 2 contacts.png, 3 calendar.png, 4
        /// tasks.png, 5 inbox.png, 6 sent.png, 7 outbox.png, 8 outgoing.png, 9 folder.png, 10
        /// mail.png). Checks run top to bottom, the first match wins, and names compare exactly
        /// while types use case-sensitive Contains. For example, name "Projects" with type
        /// "IPF.Contact" fails every name test and reaches the contacts test, giving 2. Anything
        /// unmatched gives 10. folderType must be non-null once the name tests before a Contains
        /// call have failed.
        /// </summary>
        private int GetImageIndex(string folderName, string folderType)
        {
            int index = 0;
            // ProductName is the Form's product name taken from the assembly, so a segment that
            // equals it gets the root image.
            if (folderName == ProductName)
            {
                index = 0;
            }
            else if (folderName == "Calendar Folder" || folderName == "Appointment Folder")
            {
                index = 3;
            }
            else if (folderName == "Exchange.jpg" || folderName == "Exchange.jpg")
            {
                index = 10;
            }
            else if (folderName == "OlkFolderLeaf")
            {
                index = 9;
            }
            else if (folderName == "Outbox Folder")
            {
                index = 7;
            }
            else if (folderName == "Inbox Folder")
            {
                index = 5;
            }
            else if (folderName == "Mail Item")
            {
                index = 10;
            }
            else if (folderName == "Task Folder")
            {
                index = 4;
            }
            else if (folderName == "Contacts Folder" || folderType.Contains("IPF.Contact") || folderType.Contains("Contacts_MessageClass"))
            {
                index = 2;
            }
            else if (folderName == "Drafts Folder" || folderType.Contains("Calendar") || folderType.Contains(".draft"))
            {
                index = 1;
            }
            else if (folderName == "Outgoing Folder" || folderType.Contains("IPF.StickyNote") || folderType.Contains("IPF.Journal"))
            {
                index = 8;
            }
            else if (folderName == "Sent Mail Folder" || folderType.Contains("ipm.sentmail") || folderType.Contains(".sent"))
            {
                index = 6;
            }
            else if (folderName == "Mail")
            {
                index = 10;
            }
            else if (folderName == "OlkFolderLeaf" || folderName == "Other Folders" || folderName == "Other Folders" || folderType.Contains("IPF.Task") || folderType.Contains("ipm.contact"))
            {
                index = 9;
            }
            else if (folderName == "Personal Folder")
            {
                index = 10;
            }
            else if (folderName == "Public Folder")
            {
                index = 10;
            }
            else if (folderName == "Finish")
            {
                index = 10;
            }
            else
            {
                index = 10;
            }
            return index;
        }

        /// <summary>
        /// Adds one root node per source archive, keyed and labelled by its FilePath, and under it
        /// one node per path segment of each folder. Each node's key is the accumulated segment
        /// path ending in a backslash, so equal names under different parents stay distinct. For
        /// example, with rootPath "C:\a.olm" and FullPath "C:\a.olm\Inbox\Work", the stripped path
        /// "\Inbox\Work" yields keys "Inbox\" and then "Inbox\Work\". The viewType branches repeat
        /// the same walk and differ only in which folder types they admit.
        /// </summary>
        private void BuildTreeView(string viewType)
        {
            int imageIndex = 10;
            char separator = '\\';
            tvFolders.Nodes.Clear();
            foreach (sourceFileList source in sourceFileListData)
            {
                imageIndex = 10;
                FolderList = source.FolderList;
                string rootPath = source.FilePath;
                TreeNode rootNode = tvFolders.Nodes.Add(rootPath, rootPath, imageIndex, imageIndex);
                if (FolderList != null)
                {
                    foreach (clsFolderList folder in FolderList)
                    {
                        // "Mail" admits every folder. The branches below admit only folders whose
                        // lower-cased type contains their marker, and they require folder.type to
                        // be non-null.
                        if (viewType == "Mail")
                        {
                            string key = "";
                            TreeNode parentNode = null;
                            string folderPath = folder.FullPath;
                            if (folderPath != null)
                            {
                                // Replace removes every occurrence of rootPath, not just a leading
                                // one, leaving a path relative to the archive root.
                                folderPath = folderPath.Replace(rootPath, "");
                                foreach (string part in folderPath.Split(new char[] { separator }))
                                {
                                    // Leading, trailing or doubled separators produce empty parts.
                                    // Skipping them keeps keys such as "Inbox\" free of empty
                                    // segments.
                                    if (part != "")
                                    {
                                        // Key grows by one segment per part, so after "Inbox" and
                                        // "Work" it is "Inbox\Work\", matching the key of the node
                                        // built for that depth.
                                        key = key + part + separator;
                                        imageIndex = GetImageIndex(part, folder.type);
                                        // searchAllChildren is true, so the whole subtree under
                                        // this root is searched. A key match at any depth is
                                        // reused, and because keys hold the full relative path,
                                        // only the node at the same path can match.
                                        TreeNode[] found = rootNode.Nodes.Find(key, true);
                                        if (found.Length == 0)
                                        {
                                            // The first segment not yet present is added directly
                                            // under the root node. Deeper segments go under the
                                            // node from the previous iteration, which is why
                                            // parentNode starts null for each folder.
                                            if (parentNode == null)
                                            {
                                                parentNode = rootNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                // folder.TreeNode ends up pointing at the deepest
                                                // node this folder created. If every segment already
                                                // existed, it keeps whatever value it had before.
                                                folder.TreeNode = parentNode;
                                            }
                                            else
                                            {
                                                parentNode = parentNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
                                            }
                                        }
                                        else
                                        {
                                            // Reusing the existing node lets folders that share a
                                            // prefix, such as "Inbox\A" and "Inbox\B", hang under
                                            // one "Inbox" node.
                                            parentNode = found[0];
                                        }
                                        // Expanding each node on the walk opens the path down to
                                        // the deepest folder. Load also calls ExpandAll
                                        // afterwards.
                                        parentNode.Expand();
                                    }
                                }
                            }
                        }
                        else if (viewType == ".contact")
                        {
                            string key = "";
                            TreeNode parentNode = null;
                            string folderPath = folder.FullPath;
                            // Contacts view: admits only folders whose type, lower-cased, contains
                            // ".contact".
                            if (folderPath != null && folder.type.ToLower().Contains(".contact"))
                            {
                                folderPath = folderPath.Replace(rootPath, "");
                                foreach (string part in folderPath.Split(new char[] { separator }))
                                {
                                    if (part != "")
                                    {
                                        key = key + part + separator;
                                        imageIndex = GetImageIndex(part, folder.type);
                                        TreeNode[] found = rootNode.Nodes.Find(key, true);
                                        if (found.Length == 0)
                                        {
                                            if (parentNode == null)
                                            {
                                                parentNode = rootNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
                                            }
                                            else
                                            {
                                                parentNode = parentNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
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
                        else if (viewType == ".task")
                        {
                            string key = "";
                            TreeNode parentNode = null;
                            string folderPath = folder.FullPath;
                            // Task view: admits folders whose lower-cased type contains
                            // ".activity".
                            if (folderPath != null && folder.type.ToLower().Contains(".activity"))
                            {
                                folderPath = folderPath.Replace(rootPath, "");
                                foreach (string part in folderPath.Split(new char[] { separator }))
                                {
                                    if (part != "")
                                    {
                                        key = key + part + separator;
                                        imageIndex = GetImageIndex(part, folder.type);
                                        TreeNode[] found = rootNode.Nodes.Find(key, true);
                                        if (found.Length == 0)
                                        {
                                            if (parentNode == null)
                                            {
                                                parentNode = rootNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
                                            }
                                            else
                                            {
                                                parentNode = parentNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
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
                        else if (viewType == "Calendar")
                        {
                            string key = "";
                            TreeNode parentNode = null;
                            string folderPath = folder.FullPath;
                            // Calendar view: admits folders whose lower-cased type contains
                            // ".appointment".
                            if (folderPath != null && folder.type.ToLower().Contains(".appointment"))
                            {
                                folderPath = folderPath.Replace(rootPath, "");
                                foreach (string part in folderPath.Split(new char[] { separator }))
                                {
                                    if (part != "")
                                    {
                                        key = key + part + separator;
                                        imageIndex = GetImageIndex(part, folder.type);
                                        TreeNode[] found = rootNode.Nodes.Find(key, true);
                                        if (found.Length == 0)
                                        {
                                            if (parentNode == null)
                                            {
                                                parentNode = rootNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
                                            }
                                            else
                                            {
                                                parentNode = parentNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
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
                        else if (viewType == ".note")
                        {
                            string key = "";
                            TreeNode parentNode = null;
                            string folderPath = folder.FullPath;
                            // Notes view: admits folders whose lower-cased type contains ".note".
                            if (folderPath != null && folder.type.ToLower().Contains(".note"))
                            {
                                folderPath = folderPath.Replace(rootPath, "");
                                foreach (string part in folderPath.Split(new char[] { separator }))
                                {
                                    if (part != "")
                                    {
                                        key = key + part + separator;
                                        imageIndex = GetImageIndex(part, folder.type);
                                        TreeNode[] found = rootNode.Nodes.Find(key, true);
                                        if (found.Length == 0)
                                        {
                                            if (parentNode == null)
                                            {
                                                parentNode = rootNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
                                            }
                                            else
                                            {
                                                parentNode = parentNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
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
                        else if (viewType == "Journal")
                        {
                            string key = "";
                            TreeNode parentNode = null;
                            string folderPath = folder.FullPath;
                            if (folderPath != null && folder.type.ToLower().Contains("Journal"))
                            {
                                folderPath = folderPath.Replace(rootPath, "");
                                foreach (string part in folderPath.Split(new char[] { separator }))
                                {
                                    if (part != "")
                                    {
                                        key = key + part + separator;
                                        imageIndex = GetImageIndex(part, folder.type);
                                        TreeNode[] found = rootNode.Nodes.Find(key, true);
                                        if (found.Length == 0)
                                        {
                                            if (parentNode == null)
                                            {
                                                parentNode = rootNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
                                            }
                                            else
                                            {
                                                parentNode = parentNode.Nodes.Add(key, part, imageIndex, imageIndex);
                                                checkNode.Add(parentNode);
                                                folder.TreeNode = parentNode;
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
                // Setting Checked raises tvFolders_AfterCheck, which checks every descendant
                // through CheckChildNodes. Each archive therefore starts fully selected. This runs
                // after the archive's folders are added, so every node receives the check.
                rootNode.Checked = true;
            }
        }

        /// <summary>
        /// Validates the fields for the selected account type, stopping at the first empty or
        /// invalid field with a message and focus on it. It then connects synchronously through
        /// CheckConnection and, on success, locks the login group and starts the export worker.
        /// Only the Office 365 branch checks the email format; the Exchange branch checks server,
        /// version, email and password for emptiness only.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Reads the radio button rather than accountType, so the branch follows what the user
            // currently sees selected.
            if (rbOffice365.Checked)
            {
                if (string.IsNullOrEmpty(txtEmail.Text))
                {
                    MessageBox.Show("Please enter user Email Id !", pd.pd_title);
                    txtEmail.Focus();
                }
                else if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Please enter user Password!", pd.pd_title);
                    txtPassword.Focus();
                }
                else if (!IsValidEmail(txtEmail.Text))
                {
                    MessageBox.Show("Please enter Valid user Email Id !", pd.pd_title);
                    txtEmail.Focus();
                }
                else
                {
                    Cursor = Cursors.WaitCursor;
                    accountType = "Office 365";
                    lblStatus.Visible = true;
                    lblStatus.Text = "Checking Credential";
                    // The server argument is "" because Connect's Office 365 branch uses a fixed
                    // endpoint. The version text is stored but not read by that branch.
                    CheckConnection(txtEmail.Text, txtPassword.Text, cmbVersion.Text, "");
                    Cursor = Cursors.Default;
                    // CheckConnection leaves failedLogin empty only when Connect reported success,
                    // so this is the only gate between a tested login and the export.
                    if (string.IsNullOrEmpty(failedLogin))
                    {
                        lblStatus.Text = "";
                        grpLogin.Enabled = false;
                        grpProgress.Enabled = true;
                        try
                        {
                            // The worker has only a DoWork handler and no progress or completion
                            // handlers. ExportWorker_DoWork therefore updates the controls itself
                            // through Invoke.
                            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                            worker.DoWork += new DoWorkEventHandler(ExportWorker_DoWork);
                            worker.RunWorkerAsync();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        accountType = "";
                        lblStatus.Text = "Failed";
                        // failedLogin holds the email that failed, so it is inserted directly
                        // after "Connection Failed" with no separator.
                        MessageBox.Show("Connection Failed" + failedLogin + ".Please Check User Credentials", pd.pd_title);
                    }
                }
            }
            else
            {
                // Exchange path: server text and version must be present, because Connect builds
                // the endpoint from the server text and the ExchangeVersion from the version text.
                if (string.IsNullOrEmpty(txtServer.Text))
                {
                    MessageBox.Show(this, "Please enter user name !", "Validation", MessageBoxButtons.OK);
                    txtServer.Focus();
                }
                else if (string.IsNullOrEmpty(cmbVersion.Text))
                {
                    MessageBox.Show("Please Select Version!", pd.pd_title);
                    cmbVersion.Focus();
                }
                else if (string.IsNullOrEmpty(txtEmail.Text))
                {
                    MessageBox.Show("Please enter user Email Id !", pd.pd_title);
                    txtEmail.Focus();
                }
                else if (string.IsNullOrEmpty(txtPassword.Text))
                {
                    MessageBox.Show("Please enter user Password!", pd.pd_title);
                    txtPassword.Focus();
                }
                else
                {
                    Cursor = Cursors.WaitCursor;
                    accountType = "Exchange";
                    lblStatus.Text = "Checking Credential";
                    // The server text becomes the host of the EWS endpoint, so it should be a bare
                    // host name without a scheme or path.
                    CheckConnection(txtEmail.Text, txtPassword.Text, cmbVersion.Text, txtServer.Text);
                    Cursor = Cursors.Default;
                    if (string.IsNullOrEmpty(failedLogin))
                    {
                        lblStatus.Text = "";
                        grpLogin.Enabled = false;
                        grpProgress.Enabled = true;
                        try
                        {
                            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                            worker.DoWork += new DoWorkEventHandler(ExportWorker_DoWork);
                            worker.RunWorkerAsync();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        accountType = "";
                        MessageBox.Show("Connection Failed" + failedLogin + ".Please Check User Credentials", pd.pd_title);
                    }
                }
            }
        }

        /// <summary>
        /// Blocks the caller until the connect thread finishes while still processing window
        /// messages, then turns a false result into failedLogin = email. It resets connected,
        /// connectFinished and failedLogin first, so results from an earlier attempt cannot leak
        /// into this one.
        /// </summary>
        private void CheckConnection(string email, string password, string version, string serverId)
        {
            loginEmail = email;
            loginPassword = password;
            loginVersion = version;
            loginServer = serverId;
            connected = false;
            connectFinished = false;
            failedLogin = "";
            // The test call to the server runs off the UI thread. The loop below keeps the form
            // repainting while it waits.
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(ConnectThread));
            thread.Start();
            // Polls about ten times a second. DoEvents processes queued UI messages between
            // sleeps, so the result is noticed at most about 100 ms after the thread sets
            // connectFinished.
            while (!connectFinished)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            // connected is read only after connectFinished is true, so it holds the connect
            // thread's final result.
            if (!connected)
            {
                failedLogin = email;
            }
        }

        /// <summary>
        /// Thread body for CheckConnection. Any exception leaves connected at the false value
        /// CheckConnection set, and finally always releases the wait loop.
        /// </summary>
        private void ConnectThread()
        {
            try
            {
                // Clearing the static service first means that if Connect throws before assigning
                // a new one, no service from an earlier login remains for the Upload methods.
                exservices = null;
                connected = Connect(loginEmail, loginPassword, loginServer);
            }
            catch
            {
            }
            finally
            {
                // Set in finally so the UI loop ends even when Connect throws. Without it,
                // CheckConnection would spin forever.
                connectFinished = true;
            }
        }

        /// <summary>
        /// Builds exservices for the current accountType and proves the credentials by listing the
        /// folders under the message root. Any exception shows its message and counts as failure.
        /// If accountType is neither value, no branch runs and false is returned.
        /// </summary>
        private bool Connect(string email, string password, string serverId)
        {
            connected = false;
            try
            {
                if (accountType == "Office 365")
                {
                    // The Office 365 branch uses the ExchangeService default constructor, so
                    // loginVersion plays no part here.
                    exservices = new ExchangeService();
                    exservices.Credentials = new WebCredentials(email, password);
                    exservices.Url = new Uri("https://outlook.office365.com/ews/exchange.asmx");
                    Mailbox mailbox = new Mailbox(email);
                    try
                    {
                        // The listing is a probe only: its result is discarded, and only the
                        // absence of an exception marks the login as connected.
                        FolderView view = new FolderView(int.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                        connected = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        connected = false;
                    }
                }
                // A separate if rather than else if, but accountType can match only one of the two
                // strings.
                if (accountType == "Exchange")
                {
                    ExchangeVersion version = GetExchangeVersion(loginVersion);
                    exservices = new ExchangeService(version);
                    exservices.UseDefaultCredentials = false;
                    exservices.Credentials = new WebCredentials(email, password);
                    // serverId becomes the host of an https address ending in the EWS path.
                    // Whatever text the user entered is inserted without validation.
                    exservices.Url = new Uri("https://" + serverId + "/ews/exchange.asmx");
                    Mailbox mailbox = new Mailbox(email);
                    try
                    {
                        FolderView view = new FolderView(int.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                        connected = true;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        connected = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                connected = false;
            }
            return connected;
        }

        /// <summary>
        /// Maps the version combo text to an ExchangeVersion by exact, case-sensitive comparison.
        /// Unknown text, including an empty string, falls to Exchange2010_SP1, so the
        /// Exchange2007_SP1 initial value is always overwritten by one of the branches.
        /// </summary>
        private static ExchangeVersion GetExchangeVersion(string versionName)
        {
            ExchangeVersion version = ExchangeVersion.Exchange2007_SP1;
            if (versionName == "Exchange 2007 - SP1")
            {
                version = ExchangeVersion.Exchange2007_SP1;
            }
            else if (versionName == "Exchange 2010")
            {
                version = ExchangeVersion.Exchange2010;
            }
            else if (versionName == "Exchange 2010 - SP1")
            {
                version = ExchangeVersion.Exchange2010_SP1;
            }
            else if (versionName == "Exchange 2010 - SP2")
            {
                version = ExchangeVersion.Exchange2010_SP2;
            }
            else if (versionName == "2010")
            {
                // The plain "2010" item, which Load preselects, maps to Exchange2013 rather than
                // to one of the 2010 values above.
                version = ExchangeVersion.Exchange2013;
            }
            else if (versionName == "Exchange 2013 - SP1")
            {
                version = ExchangeVersion.Exchange2013_SP1;
            }
            else
            {
                version = ExchangeVersion.Exchange2010_SP1;
            }
            return version;
        }

        /// <summary>
        /// Office 365 needs no server or version, so those inputs are disabled. Either way,
        /// accountType follows the choice, although btnLogin_Click sets it again before connecting.
        /// </summary>
        private void rbOffice365_CheckedChanged(object sender, EventArgs e)
        {
            if (rbOffice365.Checked)
            {
                lblServer.Enabled = false;
                txtServer.Enabled = false;
                lblVersion.Enabled = false;
                cmbVersion.Enabled = false;
                accountType = "Office 365";
            }
            else
            {
                lblServer.Enabled = true;
                txtServer.Enabled = true;
                lblVersion.Enabled = true;
                cmbVersion.Enabled = true;
                accountType = "Exchange";
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Linear search of checkNode. The first node with an equal FullPath decides the result,
        /// and a path with no match returns false. FullPath joins node texts with the tree's
        /// separator, for example "C:\a.olm" and "Inbox" give "C:\a.olm\Inbox". Matching is by
        /// text, so two nodes with the same path resolve to the first one added.
        /// </summary>
        private bool IsNodeChecked(string fullPath)
        {
            bool isChecked = false;
            foreach (TreeNode node in checkNode)
            {
                // Both branches break, so only the first node with an equal path is ever
                // consulted.
                if (node.FullPath == fullPath)
                {
                    if (node.Checked)
                    {
                        isChecked = true;
                        break;
                    }
                    else
                    {
                        isChecked = false;
                        break;
                    }
                }
            }
            return isChecked;
        }

        /// <summary>
        /// Sets every descendant of node to isChecked, depth first. Each assignment also raises
        /// tvFolders_AfterCheck for that child, which walks the child's own subtree again.
        /// </summary>
        private bool CheckChildNodes(TreeNode node, bool isChecked)
        {
            if (node.Nodes.Count == 0) return false;
            foreach (TreeNode child in node.Nodes)
            {
                // Assigning Checked raises AfterCheck for the child. The cascade therefore also
                // runs through the event handler, not only through this recursion.
                child.Checked = isChecked;
                if (CheckChildNodes(child, isChecked))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uploads a message as raw MIME. The MapiMessage is saved as a temporary EML file, its
        /// bytes are read back into MimeContent, two extended properties are set, and the item is
        /// saved into folderId. The temp file is deleted whether or not the save succeeds. Any
        /// failure shows its message, and the item is skipped.
        /// </summary>
        private void UploadMessage(FolderId folderId, MapiMessage message)
        {
            try
            {
                // A fresh hex name per call from GetFormNumber keeps successive uploads from
                // overwriting each other's temp file in tempPath.
                string emlPath = tempPath + "\\" + GetFormNumber() + ".eml";
                message.Save(emlPath, Aspose.Email.SaveOptions.DefaultEml);
                EmailMessage email = new EmailMessage(exservices);
                using (FileStream stream = new FileStream(emlPath, FileMode.Open, FileAccess.Read))
                {
                    // Stream.Read may return fewer bytes than asked, so the loop keeps reading
                    // until the buffer is full. It stops early if Read returns 0, which prevents
                    // an endless loop on a file shorter than its reported length.
                    byte[] content = new byte[stream.Length];
                    int remaining = (int)stream.Length;
                    int offset = 0;
                    while (remaining > 0)
                    {
                        int read = stream.Read(content, offset, remaining);
                        if (read == 0)
                        {
                            break;
                        }
                        offset += read;
                        remaining -= read;
                    }
                    // The bytes are handed over exactly as read, and "UTF-8" is given as the
                    // character set of the MIME content.
                    email.MimeContent = new MimeContent("UTF-8", content);
                    stream.Close();
                }
                ExtendedPropertyDefinition flagsProperty = new ExtendedPropertyDefinition(0xe07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer);
                // Extended property 0xe06 is typed SystemTime and gets the source's DeliveryTime,
                // so the uploaded item keeps its original delivery time. Property 0xe07 is an
                // integer set to 1.
                email.SetExtendedProperty(new ExtendedPropertyDefinition(0xe06, Microsoft.Exchange.WebServices.Data.MapiPropertyType.SystemTime), message.DeliveryTime);
                email.SetExtendedProperty(flagsProperty, 1);
                try
                {
                    // Save creates the item in the folder. The finally below removes the temp file
                    // even when Save throws, and the outer catch then reports the error.
                    email.Save(folderId);
                }
                finally
                {
                    System.IO.File.Delete(emlPath);
                }
                email = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Produces a short random hex token from a new GUID. The four 32-bit words at offsets 0,
        /// 4, 8 and 12 are XORed into one uint and formatted as lowercase hex with at least six
        /// digits.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] bytes = Guid.NewGuid().ToByteArray();
            uint number = BitConverter.ToUInt32(bytes, 0) ^ BitConverter.ToUInt32(bytes, 4) ^ BitConverter.ToUInt32(bytes, 8) ^ BitConverter.ToUInt32(bytes, 12);
            // "x6" pads to six digits but never truncates. For example, 255 becomes "0000ff",
            // while a value above 0xFFFFFF gives seven or eight digits.
            return number.ToString("x6");
        }

        /// <summary>
        /// Routes a converted message to an upload method by its class string, using exact,
        /// case-sensitive comparison. Nothing happens while mFolder is null, and any exception,
        /// including from the casts, is swallowed, so the item is skipped without a message.
        /// </summary>
        private void SaveItem(string messageClass, MapiMessage message)
        {
            try
            {
                if (mFolder != null)
                {
                    try
                    {
                        // "Mail" and "IPF.Note" go to the MIME upload. A class such as "IPM.Note"
                        // matches none of the tests and reaches the final else, which does the
                        // same.
                        if (messageClass == "Mail" || messageClass == "IPF.Note")
                        {
                            UploadMessage(mFolder.Id, message);
                        }
                        else if (messageClass == "Calendar" || messageClass == ".draft")
                        {
                            // The casts assume ToMapiMessageItem returns the matching item type.
                            // If it does not, the InvalidCastException lands in the empty catch
                            // and the item is dropped.
                            UploadAppointment(mFolder.Id, (MapiCalendar)message.ToMapiMessageItem());
                        }
                        else if (messageClass == "IPF.Task" || messageClass == "ipm.contact")
                        {
                            UploadTask(mFolder.Id, (MapiTask)message.ToMapiMessageItem());
                        }
                        else if (messageClass == "IPF.StickyNote" || messageClass == "IPF.Journal")
                        {
                            UploadNote(mFolder.Id, (MapiNote)message.ToMapiMessageItem());
                        }
                        else
                        {
                            // Fallback for every unmatched class: the message is uploaded as MIME.
                            UploadMessage(mFolder.Id, message);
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
        /// Builds an EWS Contact field by field from a MapiContact and saves it into folderId. Each
        /// group of fields sits in its own try, so a failing group, for example one whose
        /// sub-object is null, loses only that group and the contact is still saved with the rest.
        /// Only non-empty strings are copied.
        /// </summary>
        private static void UploadContact(FolderId folderId, MapiContact mapiContact)
        {
            try
            {
                Contact contact = new Contact(exservices);
                PhysicalAddressEntry businessAddress = new PhysicalAddressEntry();
                PhysicalAddressEntry homeAddress = new PhysicalAddressEntry();
                PhysicalAddressEntry otherAddress = new PhysicalAddressEntry();
                EmailAddress email1 = new EmailAddress();
                EmailAddress email2 = new EmailAddress();
                EmailAddress email3 = new EmailAddress();
                // Reading NameInfo here is outside any inner try. If it throws, the outer catch
                // shows the message and the contact is not saved.
                string displayName = mapiContact.NameInfo.DisplayName;
                if (!string.IsNullOrEmpty(displayName))
                {
                    try
                    {
                        contact.DisplayName = displayName;
                    }
                    catch
                    {
                    }
                }
                // FileAsMapping asks the server to build the "file as" text from surname and given
                // name, so it depends on the names set just above.
                try
                {
                    contact.GivenName = mapiContact.NameInfo.GivenName;
                    contact.MiddleName = mapiContact.NameInfo.MiddleName;
                    contact.Surname = mapiContact.NameInfo.Surname;
                    contact.FileAsMapping = FileAsMapping.SurnameCommaGivenName;
                }
                catch
                {
                }
                try
                {
                    string companyName = mapiContact.ProfessionalInfo.CompanyName;
                    if (!string.IsNullOrEmpty(companyName))
                    {
                        contact.CompanyName = companyName;
                    }
                    string department = mapiContact.ProfessionalInfo.DepartmentName;
                    if (!string.IsNullOrEmpty(department))
                    {
                        contact.Department = department;
                    }
                    string manager = mapiContact.ProfessionalInfo.ManagerName;
                    if (!string.IsNullOrEmpty(manager))
                    {
                        contact.Manager = manager;
                    }
                    string officeLocation = mapiContact.ProfessionalInfo.OfficeLocation;
                    if (!string.IsNullOrEmpty(officeLocation))
                    {
                        contact.OfficeLocation = officeLocation;
                    }
                    string profession = mapiContact.ProfessionalInfo.Profession;
                    if (!string.IsNullOrEmpty(profession))
                    {
                        contact.Profession = profession;
                    }
                    string title = mapiContact.ProfessionalInfo.Title;
                    if (!string.IsNullOrEmpty(title))
                    {
                        contact.JobTitle = title;
                    }
                    string assistant = mapiContact.ProfessionalInfo.Assistant;
                    if (!string.IsNullOrEmpty(assistant))
                    {
                        contact.AssistantName = assistant;
                    }
                    string businessHomePage = mapiContact.PersonalInfo.BusinessHomePage;
                    if (!string.IsNullOrEmpty(businessHomePage))
                    {
                        contact.BusinessHomePage = businessHomePage;
                    }
                    string spouseName = mapiContact.PersonalInfo.SpouseName;
                    if (!string.IsNullOrEmpty(spouseName))
                    {
                        contact.SpouseName = spouseName;
                    }
                    // Address and Street both write homeAddress.Street. When Street is non-empty
                    // it is applied later and wins, for example Address "1 Main St, Town" with
                    // Street "1 Main St" leaves "1 Main St". The work and other addresses follow
                    // the same order.
                    string homeAddressText = mapiContact.PhysicalAddresses.HomeAddress.Address;
                    if (!string.IsNullOrEmpty(homeAddressText))
                    {
                        homeAddress.Street = homeAddressText;
                    }
                    string homeCity = mapiContact.PhysicalAddresses.HomeAddress.City;
                    if (!string.IsNullOrEmpty(homeCity))
                    {
                        homeAddress.City = homeCity;
                    }
                    string homeCountry = mapiContact.PhysicalAddresses.HomeAddress.Country;
                    if (!string.IsNullOrEmpty(homeCountry))
                    {
                        homeAddress.CountryOrRegion = homeCountry;
                    }
                    string homeCountryCode = mapiContact.PhysicalAddresses.HomeAddress.CountryCode;
                    if (!string.IsNullOrEmpty(homeCountryCode))
                    {
                        homeAddress.CountryOrRegion += homeCountryCode;
                    }
                    string homePostalCode = mapiContact.PhysicalAddresses.HomeAddress.PostalCode;
                    if (!string.IsNullOrEmpty(homePostalCode))
                    {
                        homeAddress.PostalCode = homePostalCode;
                    }
                    string homeState = mapiContact.PhysicalAddresses.HomeAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(homeState))
                    {
                        homeAddress.State = homeState;
                    }
                    string homeStreet = mapiContact.PhysicalAddresses.HomeAddress.Street;
                    if (!string.IsNullOrEmpty(homeStreet))
                    {
                        homeAddress.Street = homeStreet;
                    }
                    string workAddressText = mapiContact.PhysicalAddresses.WorkAddress.Address;
                    if (!string.IsNullOrEmpty(workAddressText))
                    {
                        businessAddress.Street = workAddressText;
                    }
                    string workCity = mapiContact.PhysicalAddresses.WorkAddress.City;
                    if (!string.IsNullOrEmpty(workCity))
                    {
                        businessAddress.City = workCity;
                    }
                    string workCountry = mapiContact.PhysicalAddresses.WorkAddress.Country;
                    if (!string.IsNullOrEmpty(workCountry))
                    {
                        businessAddress.CountryOrRegion = workCountry;
                    }
                    string workPostalCode = mapiContact.PhysicalAddresses.WorkAddress.PostalCode;
                    if (!string.IsNullOrEmpty(workPostalCode))
                    {
                        businessAddress.PostalCode = workPostalCode;
                    }
                    string workState = mapiContact.PhysicalAddresses.WorkAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(workState))
                    {
                        businessAddress.State = workState;
                    }
                    string workStreet = mapiContact.PhysicalAddresses.WorkAddress.Street;
                    if (!string.IsNullOrEmpty(workStreet))
                    {
                        businessAddress.Street = workStreet;
                    }
                    string otherAddressText = mapiContact.PhysicalAddresses.OtherAddress.Address;
                    if (!string.IsNullOrEmpty(otherAddressText))
                    {
                        otherAddress.Street = otherAddressText;
                    }
                    string otherCity = mapiContact.PhysicalAddresses.OtherAddress.City;
                    if (!string.IsNullOrEmpty(otherCity))
                    {
                        otherAddress.City = otherCity;
                    }
                    string otherCountry = mapiContact.PhysicalAddresses.OtherAddress.Country;
                    if (!string.IsNullOrEmpty(otherCountry))
                    {
                        otherAddress.CountryOrRegion = otherCountry;
                    }
                    string otherPostalCode = mapiContact.PhysicalAddresses.OtherAddress.PostalCode;
                    if (!string.IsNullOrEmpty(otherPostalCode))
                    {
                        otherAddress.PostalCode = otherPostalCode;
                    }
                    string otherState = mapiContact.PhysicalAddresses.OtherAddress.StateOrProvince;
                    if (!string.IsNullOrEmpty(otherState))
                    {
                        otherAddress.State = otherState;
                    }
                    string otherStreet = mapiContact.PhysicalAddresses.OtherAddress.Street;
                    if (!string.IsNullOrEmpty(otherStreet))
                    {
                        otherAddress.Street = otherStreet;
                    }
                    // All three address entries are assigned even when nothing was copied into
                    // them. These assignments only happen if every read above succeeded, since one
                    // exception skips to the catch.
                    contact.PhysicalAddresses[PhysicalAddressKey.Home] = homeAddress;
                    contact.PhysicalAddresses[PhysicalAddressKey.Business] = businessAddress;
                    contact.PhysicalAddresses[PhysicalAddressKey.Other] = otherAddress;
                }
                catch
                {
                }
                try
                {
                    // An email slot is filled only if its display name or address is non-empty. A
                    // contact with only Email2 therefore gets only EmailAddress2.
                    bool hasEmail1 = false;
                    string email1Name = mapiContact.ElectronicAddresses.Email1.DisplayName;
                    if (!string.IsNullOrEmpty(email1Name))
                    {
                        email1.Name = email1Name;
                        hasEmail1 = true;
                    }
                    string email1Address = mapiContact.ElectronicAddresses.Email1.EmailAddress;
                    if (!string.IsNullOrEmpty(email1Address))
                    {
                        email1.Address = email1Address;
                        hasEmail1 = true;
                    }
                    bool hasEmail2 = false;
                    string email2Name = mapiContact.ElectronicAddresses.Email2.DisplayName;
                    if (!string.IsNullOrEmpty(email2Name))
                    {
                        email2.Name = email2Name;
                        hasEmail2 = true;
                    }
                    string email2Address = mapiContact.ElectronicAddresses.Email2.EmailAddress;
                    if (!string.IsNullOrEmpty(email2Address))
                    {
                        email2.Address = email2Address;
                        hasEmail2 = true;
                    }
                    bool hasEmail3 = false;
                    string email3Name = mapiContact.ElectronicAddresses.Email3.DisplayName;
                    if (!string.IsNullOrEmpty(email3Name))
                    {
                        email3.Name = email3Name;
                        hasEmail3 = true;
                    }
                    string email3Address = mapiContact.ElectronicAddresses.Email3.EmailAddress;
                    if (!string.IsNullOrEmpty(email3Address))
                    {
                        email3.Address = email3Address;
                        hasEmail3 = true;
                    }
                    if (hasEmail1)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress1] = email1;
                    }
                    if (hasEmail2)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress2] = email2;
                    }
                    if (hasEmail3)
                    {
                        contact.EmailAddresses[EmailAddressKey.EmailAddress3] = email3;
                    }
                }
                catch
                {
                }
                try
                {
                    string assistantPhone = mapiContact.Telephones.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(assistantPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = assistantPhone;
                    }
                    string businessPhone2 = mapiContact.Telephones.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(businessPhone2))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = businessPhone2;
                    }
                    string businessPhone = mapiContact.Telephones.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(businessPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = businessPhone;
                    }
                    string callbackPhone = mapiContact.Telephones.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(callbackPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Callback] = callbackPhone;
                    }
                    // Fax numbers come from ElectronicAddresses rather than Telephones, but EWS
                    // stores them in the same PhoneNumbers dictionary under the fax keys.
                    string homeFax = mapiContact.ElectronicAddresses.HomeFax.FaxNumber;
                    if (!string.IsNullOrEmpty(homeFax))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomeFax] = homeFax;
                    }
                    string businessFax = mapiContact.ElectronicAddresses.BusinessFax.FaxNumber;
                    if (!string.IsNullOrEmpty(businessFax))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.BusinessFax] = businessFax;
                    }
                    string carPhone = mapiContact.Telephones.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(carPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CarPhone] = carPhone;
                    }
                    string companyMainPhone = mapiContact.Telephones.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(companyMainPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = companyMainPhone;
                    }
                    string homePhone2 = mapiContact.Telephones.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(homePhone2))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone2] = homePhone2;
                    }
                    string homePhone = mapiContact.Telephones.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(homePhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.HomePhone] = homePhone;
                    }
                    string isdn = mapiContact.Telephones.IsdnNumber;
                    if (!string.IsNullOrEmpty(isdn))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Isdn] = isdn;
                    }
                    string mobilePhone = mapiContact.Telephones.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(mobilePhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.MobilePhone] = mobilePhone;
                    }
                    string otherPhone = mapiContact.Telephones.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(otherPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = otherPhone;
                    }
                    string pager = mapiContact.Telephones.PagerTelephoneNumber;
                    if (!string.IsNullOrEmpty(pager))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Pager] = pager;
                    }
                    string primaryPhone = mapiContact.Telephones.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(primaryPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = primaryPhone;
                    }
                    string radioPhone = mapiContact.Telephones.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(radioPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.RadioPhone] = radioPhone;
                    }
                    string telex = mapiContact.Telephones.TelexNumber;
                    if (!string.IsNullOrEmpty(telex))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.Telex] = telex;
                    }
                    string ttyTddPhone = mapiContact.Telephones.TtyTddPhoneNumber;
                    if (!string.IsNullOrEmpty(ttyTddPhone))
                    {
                        contact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = ttyTddPhone;
                    }
                    // Initials, nickname and body share this try with the phone numbers, so an
                    // exception in any phone read also skips them.
                    string initials = mapiContact.NameInfo.Initials;
                    if (!string.IsNullOrEmpty(initials))
                    {
                        contact.Initials = initials;
                    }
                    string nickname = mapiContact.NameInfo.Nickname;
                    if (!string.IsNullOrEmpty(nickname))
                    {
                        contact.NickName = nickname;
                    }
                    string body = mapiContact.Body;
                    if (!string.IsNullOrEmpty(body))
                    {
                        contact.Body = body;
                    }
                }
                catch
                {
                }
                // The save has its own try, so a server rejection shows its message here rather
                // than in the outer catch.
                try
                {
                    contact.Save(folderId);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Copies body, attachments, start, subject, location and end from a MapiCalendar into an
        /// EWS Appointment and saves it into folderId. An exception anywhere in the property block
        /// skips the assignments after it, but the appointment is still saved with whatever was
        /// set. A save failure shows its message; other outer failures are swallowed.
        /// </summary>
        private static void UploadAppointment(FolderId folderId, MapiCalendar calendar)
        {
            try
            {
                Appointment appointment = new Appointment(exservices);
                try
                {
                    appointment.Body = calendar.Body;
                    // Each attachment has its own try, so one unreadable attachment is skipped and
                    // the rest are still added.
                    if (calendar.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attachment in calendar.Attachments)
                        {
                            try
                            {
                                appointment.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Times are assigned after the attachments. If reading calendar.Attachments
                    // throws, start, subject, location and end stay unset on the saved
                    // appointment.
                    appointment.Start = calendar.StartDate;
                    appointment.Subject = calendar.Subject;
                    appointment.Location = calendar.Location;
                    appointment.End = calendar.EndDate;
                }
                catch
                {
                }
                try
                {
                    appointment.Save(folderId);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves a note as an EmailMessage whose ItemClass is "IPM.StickyNote", carrying the
        /// plain-text body and subject. The item class is what marks it as a note in the
        /// destination folder.
        /// </summary>
        private static void UploadNote(FolderId folderId, MapiNote message)
        {
            try
            {
                EmailMessage note = new EmailMessage(exservices);
                try
                {
                    // BodyType.Text stores the body as plain text, so no HTML conversion takes
                    // place.
                    note.Body = new MessageBody(BodyType.Text, message.Body);
                    note.ItemClass = "IPM.StickyNote";
                    note.Subject = message.Subject;
                }
                catch
                {
                }
                try
                {
                    note.Save(folderId);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same task upload as UploadTask, except that the caller supplies the service and a
        /// MapiMessage, and the conversion to MapiTask happens here.
        /// </summary>
        private static void SaveTask(ExchangeService service, FolderId folderId, MapiMessage message)
        {
            try
            {
                Task task = new Task(service);
                // The cast assumes the message converts to a task. Otherwise the outer catch
                // swallows the error and nothing is saved.
                MapiTask mapiTask = (MapiTask)message.ToMapiMessageItem();
                try
                {
                    task.Body = mapiTask.Body;
                    if (mapiTask.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attachment in mapiTask.Attachments)
                        {
                            try
                            {
                                task.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    task.StartDate = mapiTask.StartDate;
                    task.Subject = mapiTask.Subject;
                    task.DueDate = mapiTask.DueDate;
                }
                catch
                {
                }
                try
                {
                    task.Save(folderId);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies body, attachments, start date, subject and due date from a MapiTask into an EWS
        /// Task and saves it into folderId. A failure in the property block leaves later fields
        /// unset, but the task is still saved. Only save failures are reported.
        /// </summary>
        private static void UploadTask(FolderId folderId, MapiTask mapiTask)
        {
            try
            {
                Task task = new Task(exservices);
                try
                {
                    task.Body = mapiTask.Body;
                    if (mapiTask.Attachments.Count > 0)
                    {
                        foreach (MapiAttachment attachment in mapiTask.Attachments)
                        {
                            try
                            {
                                task.Attachments.AddFileAttachment(attachment.FileName, attachment.BinaryData);
                            }
                            catch
                            {
                            }
                        }
                    }
                    task.StartDate = mapiTask.StartDate;
                    task.Subject = mapiTask.Subject;
                    task.DueDate = mapiTask.DueDate;
                }
                catch
                {
                }
                try
                {
                    task.Save(folderId);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Walks a backslash-separated path from the mailbox's message root and returns the deepest
        /// folder. Each segment is looked up among the current folder's children by exact
        /// DisplayName and created when missing, so repeated calls reuse folders made earlier. A
        /// non-empty folderClass is normalised first and applied to every created segment. An empty
        /// one leaves each segment to pick its class from its own name. Any failure outside the
        /// per-segment try shows a message and returns null.
        /// </summary>
        private Folder CreateFolderPath(string path, string folderClass)
        {
            Folder result;
            try
            {
                // Splitting on backslash yields empty parts for leading or doubled separators; the
                // loop below skips those.
                string[] parts = path.Split('\\');
                // Normalises a non-empty class hint to an IPF folder class, for example ".contact"
                // to "IPF.Contact". An empty hint, which is what the worker passes, stays empty.
                if (folderClass == ".appointment" || folderClass == ".task")
                {
                    folderClass = "IPF.Appointment";
                }
                else if (folderClass == ".note" || folderClass == "Journal")
                {
                    folderClass = "IPF.StickyNote";
                }
                else if (folderClass == "Other Folders" || folderClass == ".note")
                {
                    folderClass = "IPF.Task";
                }
                else if (folderClass == "Outgoing Folder" || folderClass == "IPF.Note")
                {
                    folderClass = "IPF.StickyNote";
                }
                else if (folderClass == "Contacts" || folderClass == ".contact")
                {
                    folderClass = "IPF.Contact";
                }
                else if (folderClass != "")
                {
                    folderClass = "IPF.Note";
                }
                // Every call starts again from the message root, so each segment costs one
                // FindFolders request plus one save when the folder has to be created.
                Folder current = Folder.Bind(exservices, WellKnownFolderName.MsgFolderRoot);
                foreach (string part in parts)
                {
                    if (!string.IsNullOrEmpty(part) && exservices != null)
                    {
                        try
                        {
                            // FolderView(int.MaxValue) asks for all children in a single page, so
                            // an existing folder is not missed because of paging.
                            FindFoldersResults children = exservices.FindFolders(current.Id, new FolderView(int.MaxValue));
                            bool found = false;
                            foreach (Folder child in children)
                            {
                                // The loop does not stop at the first match. If two children share
                                // the name, the last one listed becomes current.
                                if (child.DisplayName == part)
                                {
                                    found = true;
                                    current = child;
                                }
                            }
                            if (!found)
                            {
                                string partClass = folderClass;
                                // With no class hint, the class comes from the segment's exact
                                // name: for example "Calendar" gives "IPF.Appointment", "Contacts"
                                // gives "IPF.Contact", and an ordinary name such as "Work" gives
                                // "IPF.Note".
                                if (partClass == "")
                                {
                                    if (part == "Inbox Folder")
                                    {
                                        partClass = "IPF.Note";
                                    }
                                    else if (part == "Contacts")
                                    {
                                        partClass = "IPF.Contact";
                                    }
                                    else if (part == "Calendar")
                                    {
                                        partClass = "IPF.Appointment";
                                    }
                                    else if (part == "Notes")
                                    {
                                        partClass = "IPF.StickyNote";
                                    }
                                    else if (part == "Outgoing Folder")
                                    {
                                        partClass = "IPF.StickyNote";
                                    }
                                    else if (part == "Tasks")
                                    {
                                        partClass = "IPF.Task";
                                    }
                                    else
                                    {
                                        partClass = "IPF.Note";
                                    }
                                }
                                Folder newFolder = new Folder(exservices);
                                newFolder.DisplayName = part;
                                newFolder.FolderClass = partClass;
                                // Save creates the folder under current and assigns its Id. Moving
                                // current to it makes the next segment nest inside the new folder.
                                newFolder.Save(current.Id);
                                current = newFolder;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed segment leaves current at its parent, so the segments after
                            // it are looked up and created one level higher than the path says.
                            MessageBox.Show(ex.Message);
                        }
                    }
                }
                // For a path with no non-empty segments this is the message root itself.
                result = current;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // A null result flows back through GetDestinationFolder into mFolder.
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Thin wrapper around CreateFolderPath. CreateFolderPath catches its own errors and
        /// returns null, so a null result passes straight through to the caller rather than
        /// triggering the Inbox fallback below.
        /// </summary>
        private Folder GetDestinationFolder(string path, string folderClass)
        {
            Folder folder = null;
            try
            {
                folder = CreateFolderPath(path, folderClass);
                return folder;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // Fallback when something escapes CreateFolderPath: the mailbox Inbox becomes the
                // destination.
                folder = Folder.Bind(exservices, WellKnownFolderName.Inbox);
                return folder;
            }
        }

        /// <summary>
        /// Accepts input only if System.Net.Mail.MailAddress parses it and its Address equals the
        /// input exactly. Text with a display-name part parses, but yields a bare Address that
        /// differs from the input, so it is rejected. Any parse exception returns false.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            try
            {
                var address = new System.Net.Mail.MailAddress(email);
                // The equality test rejects input that parses but is not a bare address.
                return address.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Both ends are exclusive, so a value equal to start or to end returns false.
        /// </summary>
        private bool IsInRange(DateTime value, DateTime start, DateTime end)
        {
            return start < value && value < end;
        }

        /// <summary>
        /// Uploads a converted contact into mFolder only when its class is exactly "IPM.Contact" or
        /// "Contacts_MessageClass". Any other class, or a null mFolder, drops it silently, and
        /// upload exceptions that escape are swallowed.
        /// </summary>
        private void SaveContact(string messageClass, MapiContact contact)
        {
            try
            {
                if (mFolder != null)
                {
                    try
                    {
                        // Case-sensitive comparison: "IPM.CONTACT" would not match and the contact
                        // would be skipped.
                        if (messageClass == "IPM.Contact" || messageClass == "Contacts_MessageClass")
                        {
                            UploadContact(mFolder.Id, contact);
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
        /// Collects the archive entries that belong to one OLM folder and hold XML item data. The
        /// folder path must match exactly, while the ".xml" test ignores case, so "Message_1.XML"
        /// qualifies. Order follows olmfileInfo, and an empty list means the folder is exported
        /// with no items.
        /// </summary>
        private List<ArchiveFileInfo> GetFolderFiles(string folderPath)
        {
            List<ArchiveFileInfo> files = new List<ArchiveFileInfo>();
            foreach (OLMFileInfo fileInfo in olmfileInfo)
            {
                // Contains rather than EndsWith, so ".xml" anywhere in the name qualifies.
                if (folderPath == fileInfo.FolderPath && fileInfo.FileName.ToLower().Contains(".xml"))
                {
                    files.Add(fileInfo.entry);
                }
            }
            return files;
        }

        /// <summary>
        /// Runs on the BackgroundWorker thread and exports every source in order. Each source's
        /// data is bound to the fields and the reader; checked, non-empty folders get a destination
        /// folder; their XML entries are loaded, converted and uploaded by item type. Progress and
        /// label updates go through Invoke when called off the UI thread. After all sources are
        /// done the form closes itself, so the user sees the completion text only briefly.
        /// </summary>
        private void ExportWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.sourceFileListData != null)
            {
                // Cancel is disabled for the whole run, because closing the form does not stop
                // this worker.
                if (btnCancel.InvokeRequired)
                {
                    btnCancel.Invoke(new MethodInvoker(delegate
                    {
                        btnCancel.Enabled = false;
                    }));
                }
                else
                {
                    btnCancel.Enabled = false;
                }
                // Each source is rebound before its folders are read, so GetFolderFiles, the
                // reader and the path prefix all refer to the same archive.
                foreach (sourceFileList source in this.sourceFileListData)
                {
                    this.FolderList = source.FolderList;
                    // Chained assignments update the form field and the reader together, so both
                    // see the same archive data.
                    itemReader.WorkingFolder = tempPath = source.tempPath;
                    itemReader.Folders = olmfolderInfo = source.olmfolderInfo;
                    itemReader.Files = olmfileInfo = source.olmfileInfo;
                    itemReader.Extractor = zipfile = source.zipfile;
                    // The archive's file name becomes the top-level destination folder under the
                    // mailbox's message root.
                    this.DestinationStoreName = source.FileName;
                    foreach (OLMFolderInfo folderInfo in this.olmfolderInfo)
                    {
                        // Only folders whose tree node is checked are exported.
                        // folderInfo.TreeNode must be set, because its FullPath is read here
                        // outside the try below.
                        if (IsNodeChecked(folderInfo.TreeNode.FullPath))
                        {
                            try
                            {
                                // Builds the destination path as store name plus the folder's tree
                                // path, then strips Inbox markers and "&gt;" entities. For
                                // example, "a.olm" with "Inbox\Work" becomes "a.olm\Inbox\Work"
                                // and then "a.olm\Work". The plain "Inbox" replacement removes
                                // that text wherever it appears in the path.
                                string path = this.DestinationStoreName + "\\" + folderInfo.FolderTreePath;
                                path = path.Replace("%2FInbox", "");
                                path = path.Replace("Inbox\\", "");
                                path = path.Replace("Inbox", "");
                                path = path.Replace("&gt;", "");
                                path = path.Replace("&gt;", "");
                                path = path.Replace("&gt;", "");
                                path = path.Replace("&gt;", "");
                                // The single & evaluates both sides. Folders whose OLM path
                                // contains "%2FPanels" are skipped.
                                if (!folderInfo.FolderPath.Contains("%2FPanels") & !string.IsNullOrEmpty(path))
                                {
                                    // An empty class hint lets CreateFolderPath choose each new
                                    // folder's class from its own name.
                                    mFolder = GetDestinationFolder(path, "");
                                    sourceFolderPath = folderInfo.FolderPath;
                                    // sourceFolderPath is set before GetFolderFiles, which matches
                                    // entries against it.
                                    List<ArchiveFileInfo> fileList = GetFolderFiles(sourceFolderPath);
                                    try
                                    {
                                        // count is per destination folder. It feeds the progress
                                        // bar and the 30-item cap below, and a contact list resets
                                        // it.
                                        int count = 0;
                                        // Any control on the form reports the same thread, so
                                        // testing one control decides for every update in the
                                        // block.
                                        if (progressBar.InvokeRequired)
                                        {
                                            progressBar.Invoke(new MethodInvoker(delegate
                                            {
                                                lblProgress.Text = "Processing Folder: ";
                                                lblProgress.Text = "Processing Folder " + path;
                                                lblProgress.Refresh();
                                                // The bar's range is the number of XML entries in
                                                // the folder. Entries holding lists of contacts,
                                                // appointments, tasks or notes count differently, so
                                                // their updates can exceed it and are caught below.
                                                progressBar.Maximum = fileList.Count();
                                            }));
                                        }
                                        else
                                        {
                                            lblProgress.Text = "Processing Folder: ";
                                            lblProgress.Text = "Processing Folder " + path;
                                            lblProgress.Refresh();
                                            progressBar.Maximum = fileList.Count();
                                        }
                                        count = 0;
                                        // One iteration per XML entry. Exceptions from loading or
                                        // converting an entry are caught per entry, so the next
                                        // entry still runs.
                                        foreach (ArchiveFileInfo entry in fileList)
                                        {
                                            try
                                            {
                                                // The loaded entry's messagetype picks the branch:
                                                // "email", "contact", "appointment", "task" or
                                                // "note". Any other type is read and skipped.
                                                OLMMessageInfo tempMessage = itemReader.LoadMessage(entry, entry.FileName);
                                                if (tempMessage.messagetype == "email")
                                                {
                                                    // The cap is checked before each upload. Starting
                                                    // from 0, thirty emails go through (count 0 to 29),
                                                    // then count 30 triggers the break. This break
                                                    // leaves the entry loop, so the rest of the folder
                                                    // is skipped. A SoftwareAs of "Destination" in any
                                                    // case lifts the cap.
                                                    if (SoftwareAs.ToLower() != "destination" && count > 29)
                                                    {
                                                        break;
                                                    }
                                                    // Conversion to a MapiMessage happens only after the
                                                    // cap check, so skipped items are never converted.
                                                    MapiMessage message = itemReader.ConvertMessage(tempMessage);

                                                    // The converted message's own class decides the
                                                    // route in SaveItem, not the OLM entry type.
                                                    SaveItem(message.MessageClass, message);
                                                    count++;
                                                    // Invoke runs the delegate synchronously on the UI
                                                    // thread, so the captured count still holds the
                                                    // value just incremented.
                                                    if (lblEmail.InvokeRequired)
                                                    {
                                                        lblEmail.Invoke(new MethodInvoker(delegate
                                                        {
                                                            try
                                                            {
                                                                // Value may not exceed Maximum. For emails count
                                                                // stays within the entry count, and any range error
                                                                // is swallowed by the catch.
                                                                progressBar.Value = count;
                                                                if (message.Subject != null)
                                                                {
                                                                    lblProgress.Text = "\r\nProcessing Item No: " + count + " with Subject: " + message.Subject;
                                                                    lblProgress.Refresh();
                                                                }
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            if (message.Subject != null)
                                                            {
                                                                lblProgress.Text = "\r\nProcessing Item No: " + count + " with Subject: " + message.Subject;
                                                                lblProgress.Refresh();
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                                else if (tempMessage.messagetype == "contact")
                                                {
                                                    if (lblEmail.InvokeRequired)
                                                    {
                                                        lblEmail.Invoke(new MethodInvoker(delegate
                                                        {
                                                            progressBar.Maximum = tempMessage.ContactInfo.Count;
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        progressBar.Maximum = tempMessage.ContactInfo.Count;
                                                    }
                                                    // A null ContactInfo skips the uploads, but Maximum
                                                    // has already been read from it just above.
                                                    if (tempMessage.ContactInfo != null)
                                                    {
                                                        // count restarts for each contact list, so the
                                                        // 30-item cap and the bar apply per list. Later
                                                        // entries in the same folder continue counting from
                                                        // the list's final value.
                                                        count = 0;
                                                        foreach (ContactInfoData contactInfo in tempMessage.ContactInfo)
                                                        {
                                                            if (SoftwareAs.ToLower() != "destination" && count > 29)
                                                            {
                                                                break;
                                                            }
                                                            // SaveContact uploads only the contact classes it
                                                            // accepts, so contacts with other classes are
                                                            // counted here but not saved.
                                                            MapiContact contact = itemReader.ConvertContact(contactInfo);
                                                            SaveContact(contact.MessageClass, contact);
                                                            count++;
                                                            if (lblEmail.InvokeRequired)
                                                            {
                                                                lblEmail.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    try
                                                                    {
                                                                        progressBar.Value = count;
                                                                        lblProgress.Text = "Processing Item No " + count.ToString();
                                                                        lblProgress.Refresh();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                try
                                                                {
                                                                    progressBar.Value = count;
                                                                    lblProgress.Text = "Processing Item No " + count.ToString();
                                                                    lblProgress.Refresh();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (tempMessage.messagetype == "appointment")
                                                {
                                                    // count is not reset for appointments, so they share
                                                    // the folder's running total and cap with the emails
                                                    // before them.
                                                    if (tempMessage.appointmentList != null)
                                                    {
                                                        foreach (AppointmentInfoData appointmentInfo in tempMessage.appointmentList)
                                                        {
                                                            if (SoftwareAs.ToLower() != "destination" && count > 29)
                                                            {
                                                                break;
                                                            }
                                                            // This goes straight to UploadAppointment rather
                                                            // than through SaveItem, so mFolder must be non-null
                                                            // here. Otherwise the exception lands in the
                                                            // per-entry catch.
                                                            UploadAppointment(mFolder.Id, itemReader.ConvertAppointment(appointmentInfo));
                                                            count++;
                                                            if (lblEmail.InvokeRequired)
                                                            {
                                                                lblEmail.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    try
                                                                    {
                                                                        progressBar.Value = count;
                                                                        lblProgress.Text = "Processing Item No " + count.ToString();
                                                                        lblProgress.Refresh();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                try
                                                                {
                                                                    progressBar.Value = count;
                                                                    lblProgress.Text = "Processing Item No " + count.ToString();
                                                                    lblProgress.Refresh();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (tempMessage.messagetype == "task")
                                                {
                                                    // Tasks, like appointments, continue the folder's
                                                    // running count without a reset.
                                                    if (tempMessage.taskList != null)
                                                    {
                                                        foreach (TaskInfoData taskInfo in tempMessage.taskList)
                                                        {
                                                            if (SoftwareAs.ToLower() != "destination" && count > 29)
                                                            {
                                                                break;
                                                            }
                                                            // The task is uploaded directly with mFolder.Id, so
                                                            // the same non-null requirement on mFolder applies.
                                                            UploadTask(mFolder.Id, itemReader.ConvertTask(taskInfo));
                                                            count++;
                                                            if (lblEmail.InvokeRequired)
                                                            {
                                                                lblEmail.Invoke(new MethodInvoker(delegate
                                                                {
                                                                    try
                                                                    {
                                                                        progressBar.Value = count;
                                                                        lblProgress.Text = "Processing Item No " + count.ToString();
                                                                        lblProgress.Refresh();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                try
                                                                {
                                                                    progressBar.Value = count;
                                                                    lblProgress.Text = "Processing Item No " + count.ToString();
                                                                    lblProgress.Refresh();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (tempMessage.messagetype == "note" && tempMessage.noteList != null)
                                                {
                                                    // The note branch checks both the type and a
                                                    // non-null noteList in its condition. A note entry
                                                    // with no list falls through and is skipped.
                                                    foreach (NoteInfoData noteInfo in tempMessage.noteList)
                                                    {
                                                        if (SoftwareAs.ToLower() != "destination" && count > 29)
                                                        {
                                                            break;
                                                        }
                                                        // Notes are saved as "IPM.StickyNote" items by
                                                        // UploadNote, whatever the destination folder's
                                                        // class.
                                                        UploadNote(mFolder.Id, itemReader.ConvertNote(noteInfo));
                                                        count++;
                                                        if (lblEmail.InvokeRequired)
                                                        {
                                                            lblEmail.Invoke(new MethodInvoker(delegate
                                                            {
                                                                try
                                                                {
                                                                    progressBar.Value = count;
                                                                    lblProgress.Text = "Processing Item No " + count.ToString();
                                                                    lblProgress.Refresh();
                                                                }
                                                                catch
                                                                {
                                                                }
                                                            }));
                                                        }
                                                        else
                                                        {
                                                            try
                                                            {
                                                                progressBar.Value = count;
                                                                lblProgress.Text = "Processing Item No " + count.ToString();
                                                                lblProgress.Refresh();
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                    }
                                                }
                                                tempMessage = null;
                                            }
                                            catch (Exception ex)
                                            {
                                                // Reports the failure of this entry only. The loop
                                                // continues with the next entry of the same folder.
                                                MessageBox.Show(ex.Message);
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
                // Runs after every source has been walked. It restores the Cancel button, clears
                // the bar and renames btnFinish so that closing now reads as finishing.
                if (btnCancel.InvokeRequired)
                {
                    btnCancel.Invoke(new MethodInvoker(delegate
                    {
                        btnCancel.Enabled = true;
                        progressBar.Value = 0;
                        btnFinish.Text = "Finish";
                        // The completion text is shown whether or not individual items failed,
                        // since per-item failures are only reported through message boxes.
                        lblProgress.Text = "Process Completed Successfully ";
                    }));
                }
                else
                {
                    btnCancel.Enabled = true;
                    progressBar.Value = 0;
                    btnFinish.Text = "Finish";
                    lblProgress.Text = "Process Completed Successfully ";
                }
                // Set only inside the non-null branch, so a null source list ends in the cancelled
                // message instead of closing the form.
                exportCompleted = true;
            }
            // The form closes itself on success. Close must run on the UI thread, hence the
            // Invoke.
            if (exportCompleted)
            {
                if (progressBar.InvokeRequired)
                {
                    // The method group Close is wrapped as a MethodInvoker so the progress bar's
                    // owning thread performs the close.
                    progressBar.Invoke(new MethodInvoker(Close));
                }
                else
                {
                    Close();
                }
            }
            else
            {
                MessageBox.Show("Operation cancelled!", pd.pd_title);
            }
        }

        /// <summary>
        /// Cascades a check-state change from any node to its whole subtree. Programmatic changes
        /// also raise this event, so the root check in BuildTreeView and each child assignment in
        /// CheckChildNodes pass through here.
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

        /// <summary>
        /// btnFinish reads "Cancel" until the worker renames it. Either way it only closes the
        /// form, without touching the worker.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Controls only which inputs are enabled. accountType is left to the Office 365 handler
        /// and to btnLogin_Click.
        /// </summary>
        private void rbExchange_CheckedChanged(object sender, EventArgs e)
        {
            if (rbExchange.Checked)
            {
                lblServer.Enabled = true;
                txtServer.Enabled = true;
                lblVersion.Enabled = true;
                cmbVersion.Enabled = true;
            }
            else
            {
                lblServer.Enabled = true;
                txtServer.Enabled = true;
                lblVersion.Enabled = false;
                cmbVersion.Enabled = false;
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns imageList, before the base form releases its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires every event handler. The cmbVersion item
        /// order matters: Load preselects by the "2010" prefix, and GetExchangeVersion matches
        /// these exact texts. The imageList key order fixes the indexes GetImageIndex returns.
        /// rbOffice365 is checked before its handler is attached, so no CheckedChanged fires here,
        /// and the server and version inputs start disabled to match. tvFolders has CheckBoxes on,
        /// which the AfterCheck cascade and IsNodeChecked depend on.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Office365));
            grpLogin = new GroupBox();
            lblVersion = new Label();
            cmbVersion = new ComboBox();
            txtServer = new TextBox();
            lblServer = new Label();
            rbExchange = new RadioButton();
            rbOffice365 = new RadioButton();
            txtPassword = new TextBox();
            txtEmail = new TextBox();
            lblPassword = new Label();
            lblEmail = new Label();
            btnCancel = new Button();
            btnLogin = new Button();
            grpFolders = new GroupBox();
            tvFolders = new TreeView();
            imageList = new ImageList(components);
            lblStatusCaption = new Label();
            lblStatus = new Label();
            grpProgress = new GroupBox();
            pnlLoading = new Panel();
            loadingCircle = new MRG.Controls.UI.LoadingCircle();
            lblLoading = new Label();
            btnFinish = new Button();
            lblProgress = new Label();
            progressBar = new ProgressBar();
            picHeader = new PictureBox();
            grpLogin.SuspendLayout();
            grpFolders.SuspendLayout();
            grpProgress.SuspendLayout();
            pnlLoading.SuspendLayout();
            ((ISupportInitialize)picHeader).BeginInit();
            SuspendLayout();

            grpLogin.Controls.Add(lblVersion);
            grpLogin.Controls.Add(cmbVersion);
            grpLogin.Controls.Add(txtServer);
            grpLogin.Controls.Add(lblServer);
            grpLogin.Controls.Add(rbExchange);
            grpLogin.Controls.Add(rbOffice365);
            grpLogin.Controls.Add(txtPassword);
            grpLogin.Controls.Add(txtEmail);
            grpLogin.Controls.Add(lblPassword);
            grpLogin.Controls.Add(lblEmail);
            grpLogin.Controls.Add(btnCancel);
            grpLogin.Controls.Add(btnLogin);
            grpLogin.Location = new Point(235, 86);
            grpLogin.Name = "grpLogin";
            grpLogin.Size = new Size(487, 246);
            grpLogin.TabIndex = 0;
            grpLogin.TabStop = false;
            grpLogin.Text = "Login Details";

            lblVersion.AutoSize = true;
            lblVersion.Enabled = false;
            lblVersion.Location = new Point(20, 98);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(93, 13);
            lblVersion.TabIndex = 12;
            lblVersion.Text = "Exchange Version";

            cmbVersion.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbVersion.Enabled = false;
            cmbVersion.FormattingEnabled = true;
            cmbVersion.Items.AddRange(new object[]
            {
                "Exchange 2007 - SP1",
                "Exchange 2010",
                "Exchange 2010 - SP1",
                "Exchange 2010 - SP2",
                "2010",
                "Exchange 2013 - SP1"
            });
            cmbVersion.Location = new Point(151, 95);
            cmbVersion.Name = "cmbVersion";
            cmbVersion.Size = new Size(314, 21);
            cmbVersion.TabIndex = 11;

            txtServer.Enabled = false;
            txtServer.Location = new Point(151, 62);
            txtServer.Name = "txtServer";
            txtServer.Size = new Size(314, 20);
            txtServer.TabIndex = 10;

            lblServer.AutoSize = true;
            lblServer.Enabled = false;
            lblServer.Location = new Point(20, 65);
            lblServer.Name = "lblServer";
            lblServer.Size = new Size(98, 13);
            lblServer.TabIndex = 9;
            lblServer.Text = "Exchange Server";

            rbExchange.AutoSize = true;
            rbExchange.Location = new Point(285, 29);
            rbExchange.Name = "rbExchange";
            rbExchange.Size = new Size(107, 17);
            rbExchange.TabIndex = 7;
            rbExchange.Text = "Exchange Server";
            rbExchange.UseVisualStyleBackColor = true;
            rbExchange.CheckedChanged += new EventHandler(rbExchange_CheckedChanged);

            rbOffice365.AutoSize = true;
            rbOffice365.Checked = true;
            rbOffice365.Location = new Point(34, 29);
            rbOffice365.Name = "rbOffice365";
            rbOffice365.Size = new Size(117, 17);
            rbOffice365.TabIndex = 6;
            rbOffice365.TabStop = true;
            rbOffice365.Text = "Office 365 Account";
            rbOffice365.UseVisualStyleBackColor = true;
            rbOffice365.CheckedChanged += new EventHandler(rbOffice365_CheckedChanged);

            txtPassword.Location = new Point(151, 158);
            txtPassword.Name = "txtPassword";
            txtPassword.Size = new Size(314, 20);
            txtPassword.TabIndex = 5;
            txtPassword.UseSystemPasswordChar = true;

            txtEmail.Location = new Point(151, 128);
            txtEmail.Name = "txtEmail";
            txtEmail.Size = new Size(314, 20);
            txtEmail.TabIndex = 4;

            lblPassword.AutoSize = true;
            lblPassword.Location = new Point(20, 161);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(62, 13);
            lblPassword.TabIndex = 3;
            lblPassword.Text = "Password";

            lblEmail.AutoSize = true;
            lblEmail.Location = new Point(20, 131);
            lblEmail.Name = "lblEmail";
            lblEmail.Size = new Size(116, 13);
            lblEmail.TabIndex = 2;
            lblEmail.Text = "Email Id";

            btnCancel.Location = new Point(312, 198);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(84, 32);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            btnLogin.Location = new Point(151, 198);
            btnLogin.Name = "btnLogin";
            btnLogin.Size = new Size(155, 32);
            btnLogin.TabIndex = 0;
            btnLogin.Text = "Login";
            btnLogin.UseVisualStyleBackColor = true;
            btnLogin.Click += new EventHandler(btnLogin_Click);

            grpFolders.Controls.Add(tvFolders);
            grpFolders.Location = new Point(2, 45);
            grpFolders.Name = "grpFolders";
            grpFolders.Size = new Size(227, 466);
            grpFolders.TabIndex = 2;
            grpFolders.TabStop = false;
            grpFolders.Text = "Folders";

            tvFolders.CheckBoxes = true;
            tvFolders.Dock = DockStyle.Fill;
            tvFolders.FullRowSelect = true;
            tvFolders.HideSelection = false;
            tvFolders.ImageIndex = 0;
            tvFolders.ImageList = imageList;
            tvFolders.Location = new Point(3, 16);
            tvFolders.Name = "tvFolders";
            tvFolders.SelectedImageIndex = 0;
            tvFolders.Size = new Size(221, 447);
            tvFolders.TabIndex = 21;
            tvFolders.AfterCheck += new TreeViewEventHandler(tvFolders_AfterCheck);

            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "root.png");
            imageList.Images.SetKeyName(1, "drafts.png");
            imageList.Images.SetKeyName(2, "contacts.png");
            imageList.Images.SetKeyName(3, "calendar.png");
            imageList.Images.SetKeyName(4, "tasks.png");
            imageList.Images.SetKeyName(5, "inbox.png");
            imageList.Images.SetKeyName(6, "sent.png");
            imageList.Images.SetKeyName(7, "outbox.png");
            imageList.Images.SetKeyName(8, "outgoing.png");
            imageList.Images.SetKeyName(9, "folder.png");
            imageList.Images.SetKeyName(10, "mail.png");

            lblStatusCaption.AutoSize = true;
            lblStatusCaption.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            lblStatusCaption.ForeColor = SystemColors.ActiveCaptionText;
            lblStatusCaption.Location = new Point(540, 61);
            lblStatusCaption.Name = "lblStatusCaption";
            lblStatusCaption.Size = new Size(90, 13);
            lblStatusCaption.TabIndex = 3;
            lblStatusCaption.Text = "Login Status :";

            lblStatus.AutoSize = true;
            lblStatus.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Bold, GraphicsUnit.Pixel, 0);
            lblStatus.ForeColor = Color.Green;
            lblStatus.Location = new Point(626, 61);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(92, 13);
            lblStatus.TabIndex = 4;
            lblStatus.Text = "Failed";

            grpProgress.Controls.Add(pnlLoading);
            grpProgress.Controls.Add(btnFinish);
            grpProgress.Controls.Add(lblProgress);
            grpProgress.Controls.Add(progressBar);
            grpProgress.Location = new Point(235, 350);
            grpProgress.Name = "grpProgress";
            grpProgress.Size = new Size(486, 132);
            grpProgress.TabIndex = 5;
            grpProgress.TabStop = false;
            grpProgress.Text = "Progress";

            pnlLoading.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pnlLoading.BorderStyle = BorderStyle.FixedSingle;
            pnlLoading.Controls.Add(loadingCircle);
            pnlLoading.Controls.Add(lblLoading);
            pnlLoading.Location = new Point(233, 78);
            pnlLoading.Name = "pnlLoading";
            pnlLoading.Size = new Size(214, 31);
            pnlLoading.TabIndex = 23;
            pnlLoading.Visible = false;

            loadingCircle.Active = false;
            loadingCircle.BackColor = Color.Transparent;
            loadingCircle.Color = Color.DarkGray;
            loadingCircle.ForeColor = SystemColors.HotTrack;
            loadingCircle.InnerCircleRadius = 5;
            loadingCircle.Location = new Point(0, 3);
            loadingCircle.Name = "loadingCircle";
            loadingCircle.NumberSpoke = 12;
            loadingCircle.OuterCircleRadius = 11;
            loadingCircle.RotationSpeed = 80;
            loadingCircle.Size = new Size(37, 24);
            loadingCircle.SpokeThickness = 2;
            loadingCircle.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            loadingCircle.TabIndex = 15;
            loadingCircle.Text = "loadingCircle";

            lblLoading.AutoSize = true;
            lblLoading.Location = new Point(38, 7);
            lblLoading.Name = "lblLoading";
            lblLoading.Size = new Size(157, 13);
            lblLoading.TabIndex = 0;
            lblLoading.Text = "Please wait...";

            btnFinish.Location = new Point(122, 78);
            btnFinish.Name = "btnFinish";
            btnFinish.Size = new Size(101, 29);
            btnFinish.TabIndex = 2;
            btnFinish.Text = "Cancel";
            btnFinish.UseVisualStyleBackColor = true;
            btnFinish.Click += new EventHandler(btnFinish_Click);

            lblProgress.AutoSize = true;
            lblProgress.Location = new Point(6, 33);
            lblProgress.Name = "lblProgress";
            lblProgress.Size = new Size(52, 13);
            lblProgress.TabIndex = 1;
            lblProgress.Text = "Status";

            progressBar.Location = new Point(6, 49);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(472, 23);
            progressBar.TabIndex = 0;

            picHeader.Image = (Image)resources.GetObject("picHeader.Image");
            picHeader.Location = new Point(2, 0);
            picHeader.Name = "picHeader";
            picHeader.Size = new Size(723, 43);
            picHeader.TabIndex = 6;
            picHeader.TabStop = false;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(725, 518);
            Controls.Add(picHeader);
            Controls.Add(grpProgress);
            Controls.Add(lblStatus);
            Controls.Add(lblStatusCaption);
            Controls.Add(grpFolders);
            Controls.Add(grpLogin);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Office 365";
            Text = "Export to Office 365";
            Load += new EventHandler(Office365_Load);
            grpLogin.ResumeLayout(false);
            grpLogin.PerformLayout();
            grpFolders.ResumeLayout(false);
            grpProgress.ResumeLayout(false);
            grpProgress.PerformLayout();
            pnlLoading.ResumeLayout(false);
            pnlLoading.PerformLayout();
            ((ISupportInitialize)picHeader).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
