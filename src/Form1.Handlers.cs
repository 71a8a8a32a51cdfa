/*
 * Shows one archived message in the preview area and opens the export, save and migration dialogs,
 * passing each the archive state the form already holds. It also toggles the progress and button
 * states and sets the list's column captions for each item kind. ShowMail loads an entry through
 * itemReader and clears the attachment list and temp subfolder. It then fills the header labels,
 * copies each attachment under tempPath and writes the body to a temp file that webBrowser2 opens.
 * Each nested sealed class pairs a form reference with the values one UI action needs, so a
 * parameterless method can go to Invoke or serve as an event handler.
 */
using SevenZip;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace GardaBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Renders the message at header.entry. The attachment list and temp subfolder are emptied
        /// for every header, but labels, attachments and body are filled only for the one message
        /// type tested below; other types leave the previous labels and browser page in place.
        /// </summary>
        void ShowMail(clsMessageHeader header)
        {
            ArchiveFileInfo entry = header.entry;
            // Assigned on every call and ahead of LoadMessage, so the reader holds whatever
            // olmfileInfo the form has at that moment.
            itemReader.Files = olmfileInfo;
            OLMMessageInfo message = itemReader.LoadMessage(entry, entry.FileName);
            // Clearing the rows and erasing the folder first keeps the previous message's
            // attachments from mixing with the ones copied below.
            fileListView.Items.Clear();
            string folderPath = tempPath + StringTable.Get(30);
            EraseDirectory(folderPath, true);
            if (message.messagetype == StringTable.Get(9650))
            {
                labelFrom.Text = itemReader.FormatAddresses(message.MessageInfo.FromEmailAddress);
                labelSubject.Text = itemReader.UnescapeText(message.MessageInfo.Subject);
                labelTo.Text = itemReader.FormatAddresses(message.MessageInfo.ToEmailAddress);
                labelCc.Text = itemReader.FormatAddresses(message.MessageInfo.CcEmailAddress);
                labelDate.Text = itemReader.ParseDate(message.MessageInfo.ReceivedTime).ToString();
                // header.Att gates the whole attachment pass; when it is false nothing is copied
                // even if the message carries attachments.
                if (header.Att)
                {
                    // Any exception while copying ends the attachment pass early, but body
                    // rendering below still runs.
                    try
                    {
                        if (message.MessageInfo.EmailAttachments.Count > 0)
                        {
                            foreach (Attachments attach in message.MessageInfo.EmailAttachments)
                            {
                                AttachmentItem item = new AttachmentItem();
                                item.form = this;
                                // Starts empty, so an attachment with no matching attribute gets
                                // an empty name and its destination becomes the bare temp
                                // subfolder path.
                                item.attachmentName = "";
                                foreach (NodeAttibute attribute in attach.Attachment)
                                {
                                    // Only the attribute name is lowercased, so the table string
                                    // must itself be lowercase to ever match.
                                    if (attribute.Name.ToLower() == StringTable.Get(70))
                                    {
                                        item.attachmentName = attribute.Value;
                                    }
                                    else if (attribute.Name.ToLower() == StringTable.Get(108))
                                    {
                                        itemReader.UnescapeText(attribute.Value);
                                    }
                                }
                                // Path.GetFileName drops any directory part of the stored name,
                                // e.g. "docs\report.pdf" is copied as "report.pdf" directly under
                                // the temp subfolder.
                                item.destinationPath = tempPath + StringTable.Get(12) + Path.GetFileName(item.attachmentName);
                                // The path CopyFile returns replaces the planned one, and that
                                // returned path is what the icon lookup uses.
                                item.destinationPath = itemReader.CopyFile(attach.FullPath, item.destinationPath);
                                // Both branches add the same row. Off the UI thread the work is
                                // marshalled through AttachmentItem.AddToList, since the captured
                                // name and path cannot be passed to MethodInvoker directly.
                                if (treeViewFolder.InvokeRequired)
                                {
                                    treeViewFolder.Invoke(new MethodInvoker(item.AddToList));
                                }
                                else
                                {
                                    fileListView.Items.Add(item.attachmentName, iconListManager.AddFileIcon(item.destinationPath));
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Body choice runs in order: HTML first, then rich text, then plain text, each
                // flag compared against the same table string.
                if (message.MessageInfo.HasHTML == StringTable.Get(0))
                {
                    string path = tempPath + StringTable.Get(33028);
                    // The HTML is unescaped, then passed through Ganss.Xss
                    // HtmlSanitizer.SanitizeDocument before anything reaches the browser, and
                    // written as UTF-8, overwriting any earlier file.
                    StreamWriter bodyWriter = new StreamWriter(path, false, Encoding.UTF8);
                    bodyWriter.Write(new Ganss.Xss.HtmlSanitizer().SanitizeDocument(itemReader.UnescapeText(message.MessageInfo.HTMLBody)));
                    bodyWriter.Close();
                    // Navigation happens only if the file exists. new Uri(path) needs an absolute
                    // path, so tempPath must be rooted or the constructor throws.
                    if (File.Exists(path))
                    {
                        webBrowser2.Url = new Uri(path);
                    }
                }
                else if (message.MessageInfo.HasRichText == StringTable.Get(0))
                {
                    string path = tempPath + StringTable.Get(36760);
                    // The single-argument StreamWriter overwrites the file and writes UTF-8.
                    StreamWriter bodyWriter = new StreamWriter(path);
                    bodyWriter.Write(itemReader.UnescapeText(message.MessageInfo.TextBody));
                    bodyWriter.Close();
                    if (File.Exists(path))
                    {
                        webBrowser2.Url = new Uri(path);
                    }
                }
                else
                {
                    string path = tempPath + StringTable.Get(36760);
                    StreamWriter bodyWriter = new StreamWriter(path);
                    bodyWriter.Write(itemReader.UnescapeText(message.MessageInfo.TextBody));
                    bodyWriter.Close();
                    if (File.Exists(path))
                    {
                        webBrowser2.Url = new Uri(path);
                    }
                }
            }
        }

        void btnAbout_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_about_url);
        }

        /// <summary>
        /// Copies the form's loaded state onto a SaveData dialog and shows it modally, so this
        /// handler returns only after the dialog closes. Unlike the migration buttons, it has no
        /// empty-tree guard and passes no Plan.
        /// </summary>
        void btnConvert_Click(object sender, EventArgs e)
        {
            SaveData dialog = new SaveData();
            dialog.Owner = this;
            dialog.tempPath = tempPath;
            dialog.treeView = treeViewFolder;
            dialog.SoftwareAs = licenseType;
            dialog.SourceOLMPath = sourceFilePath;
            dialog.FolderList = folderList;
            dialog.pd = pd;
            dialog.olmfolderInfo = olmfolderInfo;
            dialog.olmfileInfo = olmfileInfo;
            dialog.zipfile = zipfile;
            dialog.sourceFileListData = sourceFileListData;
            dialog.DestinationStoreName = destinationStoreName;
            dialog.FormClosed += new FormClosedEventHandler(SaveData_FormClosed);
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.ShowDialog();
        }

        void btnBuy_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_buyurl);
        }

        void btnSupport_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_support_url);
        }

        /// <summary>
        /// Reuses the browse menu handler with null sender and arguments.
        /// </summary>
        void btnSource_Click(object sender, EventArgs e)
        {
            BrowserOLMoutlookFormToolStripMenuItem_Click(null, null);
        }

        void convertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // btnConvert_Click reads neither argument, so passing nulls is enough.
            btnConvert_Click(null, null);
        }

        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_about_url);
        }

        void buyNowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_buyurl);
        }

        void helpContentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(pd.pd_helpurl);
        }

        /// <summary>
        /// An empty tree means no source is loaded, and the dialog is not opened.
        /// </summary>
        void btnTarget_Click(object sender, EventArgs e)
        {
            if (treeViewFolder.Nodes.Count == 0)
            {
                return;
            }
            Office365 dialog = new Office365();
            dialog.Owner = this;
            dialog.tempPath = tempPath;
            dialog.treeView = treeViewFolder;
            dialog.SoftwareAs = licenseType;
            dialog.SourceOLMPath = sourceFilePath;
            dialog.FolderList = folderList;
            dialog.pd = pd;
            // The license plan goes to the migration dialogs (here and in btnGmail_Click), but not
            // to SaveData.
            dialog.Plan = lc.Plan;
            dialog.olmfolderInfo = olmfolderInfo;
            dialog.olmfileInfo = olmfileInfo;
            dialog.zipfile = zipfile;
            dialog.sourceFileListData = sourceFileListData;
            dialog.DestinationStoreName = destinationStoreName;
            dialog.FormClosed += new FormClosedEventHandler(Office365_FormClosed);
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.ShowDialog();
        }

        void btnStop_Click(object sender, EventArgs e)
        {
            // Only raises the flag; nothing here halts work, so it takes effect only where
            // stopListing is read.
            stopListing = true;
        }

        void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a No answer cancels the close; a Yes answer lets the form close.
            if (MessageBox.Show(StringTable.Get(36788), pd.pd_title, MessageBoxButtons.YesNo) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        void IgnoreEvent(object sender, EventArgs e)
        {
        }

        void exportItemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no listed items there is nothing to export, and the dialog is not shown.
            if (this.messageListView.Items.Count == 0)
            {
                return;
            }
            RightExportItems dialog = new RightExportItems();
            dialog.Owner = this;
            dialog.tempPath = tempPath;
            dialog.folderClass = folderClass;
            dialog.SoftwareAs = licenseType;
            dialog.OLMFilePath = sourceFilePath;
            // The dialog gets the live list control rather than a copy of its items, so it sees
            // the current rows and selection.
            dialog.objectListView1 = this.messageListView;
            dialog.FileList = fileList;
            dialog.pd = pd;
            dialog.SelectedFolder = listedFolderPath;
            dialog.olmfolderInfo = olmfolderInfo;
            dialog.olmfileInfo = olmfileInfo;
            dialog.zipfile = zipfile;
            dialog.DestinationStoreName = destinationStoreName;
            dialog.FormClosed += new FormClosedEventHandler(RightExportItems_FormClosed);
            dialog.StartPosition = FormStartPosition.CenterScreen;
            dialog.ShowDialog();
        }

        void btnGmail_Click(object sender, EventArgs e)
        {
            if (treeViewFolder.Nodes.Count == 0)
            {
                return;
            }
            GMailMigration dialog = new GMailMigration();
            dialog.Owner = this;
            dialog.tempPath = tempPath;
            dialog.treeView = treeViewFolder;
            dialog.SoftwareAs = licenseType;
            dialog.SourceOLMPath = sourceFilePath;
            dialog.FolderList = folderList;
            dialog.pd = pd;
            dialog.Plan = lc.Plan;
            dialog.olmfolderInfo = olmfolderInfo;
            dialog.olmfileInfo = olmfileInfo;
            dialog.zipfile = zipfile;
            dialog.sourceFileListData = sourceFileListData;
            dialog.DestinationStoreName = destinationStoreName;
            dialog.FormClosed += new FormClosedEventHandler(GMailMigration_FormClosed);
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.ShowDialog();
        }

        /// <summary>
        /// Chooses between two license strings from the activation result and builds the window
        /// title as product title, a separator string and the version. Each branch catches its own
        /// exception and reports it in a message box instead of letting it propagate.
        /// </summary>
        void CheckLicenseOnUiThread()
        {
            if (software_activation())
            {
                try
                {
                    PdName = pd.pd_title;
                    this.licenseType = StringTable.Get(14600);
                    this.Text = PdName + StringTable.Get(24490) + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
                return;
            }
            try
            {
                this.licenseType = StringTable.Get(14160);
                PdName = pd.pd_title;
                this.Text = PdName + StringTable.Get(36868) + pd.pd_version;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, pd.pd_title);
            }
        }

        void InitTreeView()
        {
            treeViewFolder.ImageList = imageListFolders;
        }

        static void EvaluationsDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Disables the same three buttons that EnableButtons turns back on.
        /// </summary>
        void DisableButtons()
        {
            this.btnSource.Enabled = false;
            this.btnTarget.Enabled = false;
            this.btnConvert.Enabled = false;
        }

        /// <summary>
        /// Besides hiding the progress panel, this resets the bar to 0 and expands every tree node
        /// so the loaded folders are visible.
        /// </summary>
        void HideProgress()
        {
            this.progressBar.Value = 0;
            treeViewFolder.ExpandAll();
            this.labelStatusDetail.Visible = false;
            panelProgress.Visible = false;
            loadingCircle.Active = false;
            labelStatus.Text = StringTable.Get(22774);
        }

        void EnableButtons()
        {
            this.btnSource.Enabled = true;
            this.btnTarget.Enabled = true;
            this.btnConvert.Enabled = true;
        }

        /// <summary>
        /// Must be paired with EndTreeUpdate; the tree stops redrawing between the two calls.
        /// </summary>
        void BeginTreeUpdate()
        {
            treeViewFolder.BeginUpdate();
        }

        void EndTreeUpdate()
        {
            treeViewFolder.EndUpdate();
        }

        /// <summary>
        /// Disabling the tree blocks another folder selection while a listing runs, and the message
        /// list is emptied before new rows arrive.
        /// </summary>
        void ShowListingProgress()
        {
            treeViewFolder.Enabled = false;
            this.messageListView.ClearObjects();
            panelProgress.Visible = true;
            loadingCircle.Active = true;
            btnStop.Visible = true;
        }

        /// <summary>
        /// All five caption sets relabel the same three columns. Mail, appointment, task and note
        /// share one date caption; contacts use their own.
        /// </summary>
        void SetMailColumnCaptions()
        {
            this.olvColumnSubject.Text = StringTable.Get(32744);
            this.olvColumnFrom.Text = StringTable.Get(22494);
            this.olvColumnDate.Text = StringTable.Get(22528);
        }

        void SetContactColumnCaptions()
        {
            this.olvColumnSubject.Text = StringTable.Get(32772);
            this.olvColumnFrom.Text = StringTable.Get(32802);
            this.olvColumnDate.Text = StringTable.Get(32826);
        }

        void SetAppointmentColumnCaptions()
        {
            this.olvColumnSubject.Text = StringTable.Get(32848);
            this.olvColumnFrom.Text = StringTable.Get(32870);
            this.olvColumnDate.Text = StringTable.Get(22528);
        }

        void SetTaskColumnCaptions()
        {
            this.olvColumnSubject.Text = StringTable.Get(32890);
            this.olvColumnFrom.Text = StringTable.Get(12524);
            this.olvColumnDate.Text = StringTable.Get(22528);
        }

        void SetNoteColumnCaptions()
        {
            this.olvColumnSubject.Text = StringTable.Get(32902);
            this.olvColumnFrom.Text = StringTable.Get(32930);
            this.olvColumnDate.Text = StringTable.Get(22528);
        }

        /// <summary>
        /// Reverses ShowListingProgress, except that the message list is left as filled.
        /// </summary>
        void HideListingProgress()
        {
            treeViewFolder.Enabled = true;
            panelProgress.Visible = false;
            loadingCircle.Active = false;
            btnStop.Visible = false;
        }

        static void SaveData_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        static void Office365_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        static void RightExportItems_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        static void GMailMigration_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Sets PdName before any instance exists; CheckLicenseOnUiThread later replaces it with
        /// pd.pd_title.
        /// </summary>
        static Form1()
        {
            PdName = StringTable.Get(36904);
        }

        /// <summary>
        /// Holds the source root node so it can be checked from a delegate. Node is null until
        /// RootNodeWithImage.AddToTree assigns it, so Check must run after that. Setting Checked
        /// raises the tree's check events.
        /// </summary>
        private sealed class SourceRootNode
        {
            public TreeNode Node;
            public Form1 form;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Check()
            {
                Node.Checked = true;
            }
        }

        /// <summary>
        /// Shows the progress panel and adds the root node, using sourceFilePath as both key and
        /// text. It stores the node on the shared SourceRootNode for later use.
        /// </summary>
        private sealed class RootNodeWithImage
        {
            public SourceRootNode root;
            public int imageIndex;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void AddToTree()
            {
                root.form.panelProgress.Visible = true;
                root.form.loadingCircle.Active = true;
                root.form.labelStatus.Text = StringTable.Get(26772);
                root.Node = root.form.treeViewFolder.Nodes.Add(root.form.sourceFilePath, root.form.sourceFilePath, imageIndex, imageIndex);
            }
        }

        /// <summary>
        /// Copies the captured exception's message into the status detail label, so it can run
        /// through Invoke.
        /// </summary>
        private sealed class OpenError
        {
            public Exception ex;
            public Form1 form;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ShowMessage()
            {
                form.labelStatusDetail.Text = ex.Message;
            }
        }

        /// <summary>
        /// Puts the captured entry's file name in the status detail label.
        /// </summary>
        private sealed class ReadEntry
        {
            public ArchiveFileInfo entry;
            public Form1 form;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ShowEntryName()
            {
                form.labelStatusDetail.Text = entry.FileName;
            }
        }

        /// <summary>
        /// Creates the tree nodes for each segment of path, reusing those that already exist. Keys
        /// grow by segment plus separator: with separator '/', "Inbox/Sub" looks up "Inbox/" and
        /// then "Inbox/Sub/". Each new node is recorded in folderList with its full path and type.
        /// tempFolder ends up pointing at the deepest node.
        /// </summary>
        private sealed class FolderNodePath
        {
            public TreeNode lastNode;
            public string subPathAgg;
            public Form1 form;
            public TreeNode treeView;
            public string path;
            public char pathSeparator;
            public OLMFolderInfo tempFolder;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void AddNodes()
            {
                form.labelStatusDetail.Text = path;
                foreach (string item in path.Split(new char[] { pathSeparator }))
                {
                    // Empty segments, from a leading, trailing or doubled separator, are skipped,
                    // so they add no node and no key part.
                    if (item != "")
                    {
                        try
                        {
                            subPathAgg = subPathAgg + item + pathSeparator;
                            // Searches every descendant of the treeView node by key, not just its
                            // direct children.
                            TreeNode[] nodes = treeView.Nodes.Find(subPathAgg, true);
                            if (nodes.Length == 0)
                            {
                                clsFolderList folder = null;
                                // With no previous segment the node is added under the treeView
                                // node; after that, each segment nests under the one before it.
                                if (lastNode == null)
                                {
                                    int imageIndex = form.GetFolderImageIndex(item, item);
                                    lastNode = treeView.Nodes.Add(subPathAgg, item, imageIndex, imageIndex);
                                    folder = new clsFolderList();
                                    folder.FullPath = lastNode.FullPath;
                                    folder.type = form.GetFolderType(item);
                                    folder.TreeNode = lastNode;
                                    form.folderList.Add(folder);
                                }
                                else
                                {
                                    int imageIndex = form.GetFolderImageIndex(item, item);
                                    lastNode = lastNode.Nodes.Add(subPathAgg, item, imageIndex, imageIndex);
                                    folder = new clsFolderList();
                                    folder.FullPath = lastNode.FullPath;
                                    folder.type = form.GetFolderType(item);
                                    folder.TreeNode = lastNode;
                                    form.folderList.Add(folder);
                                }
                            }
                            else
                            {
                                // An existing node is taken as the parent for the next segment, so
                                // repeated paths add no duplicates.
                                lastNode = nodes[0];
                            }
                        }
                        catch { }
                    }
                }
                // If path had no non-empty segment, this assigns lastNode's starting value
                // unchanged.
                tempFolder.TreeNode = lastNode;
            }
        }

        /// <summary>
        /// Close handler for BrowseLoadDialog. Unless the dialog was cancelled, it copies the
        /// chosen temp path and source list onto the form, resets the load flags and clears the
        /// tree. It then starts LoadWorker_DoWork on a BackgroundWorker, whose DoWork runs off the
        /// UI thread, so UI changes made there have to go through Invoke.
        /// </summary>
        private sealed class BrowseDialogClosed
        {
            public BrowseLoadDialog frm;
            public Form1 form;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void LoadChosenFiles(object sender, FormClosedEventArgs e)
            {
                if ((this.frm != null) && !this.frm.CancelProcess)
                {
                    this.form.tempPath = this.frm.tempPath;
                    // Both load flags are cleared before the worker starts, so they read as not
                    // loaded during the reload.
                    this.form.foldersLoaded = false;
                    this.form.sourceFileListData = this.frm.sourceFileListData;
                    this.form.treeViewFolder.Nodes.Clear();
                    try
                    {
                        this.form.isLoaded = false;
                        try
                        {
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.DoWork += new DoWorkEventHandler(this.form.LoadWorker_DoWork);
                            worker.RunWorkerAsync();
                        }
                        catch
                        {
                        }
                        this.form.labelStatusDetail.Text = StringTable.Get(22220);
                        this.form.labelStatusDetail.Visible = true;
                        // Clearing frm makes the null check above skip any repeated call.
                        this.frm = null;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Carries one attachment's name and copied path so ShowMail can add its row through
        /// Invoke.
        /// </summary>
        private sealed class AttachmentItem
        {
            public Form1 form;
            public string attachmentName;
            public string destinationPath;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void AddToList()
            {
                form.fileListView.Items.Add(attachmentName, form.iconListManager.AddFileIcon(destinationPath));
            }
        }

        /// <summary>
        /// Puts the captured message's subject in the status detail label.
        /// </summary>
        private sealed class ListedItem
        {
            public clsMessageHeader msg;
            public Form1 form;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ShowSubject()
            {
                form.labelStatusDetail.Text = msg.szSubject;
            }
        }
    }
}
