/*
 * Turns an OLM archive opened through SevenZipSharp into a folder tree on the form, and rebuilds
 * that tree per category when a bar button is pressed. OLMFile opens the archive and stores the
 * extractor. ReadOLMFile splits its entries into folder and file records, and ExtractFolderInfo
 * feeds each folder path to AddFolderNodes, which creates TreeView nodes and clsFolderList records
 * typed by GetFolderType. ShowCategoryFolders later rebuilds treeViewFolder from those records,
 * keeping only folders whose type text matches the chosen category. The form fields zipfile,
 * olmfolderInfo, olmfileInfo and folderList carry state between these steps, so the calls for one
 * file must run in that order, and the loading methods marshal label and tree updates through
 * treeViewFolder.Invoke when called off the UI thread.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using SevenZip;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Aspose.Email;

namespace GardaBex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Asks the delegate from GetIsWow64ProcessDelegate about the current process handle and
        /// returns its out value. A missing delegate and a failed call both give false, so false
        /// means either "not WOW64" or "could not tell".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static bool IsRunningOnWow64()
        {
            var func = GetIsWow64ProcessDelegate();

            if (func == null)
                return false;

            bool retVal;
            bool isSuccess = func(Process.GetCurrentProcess().Handle, out retVal);

            if (!isSuccess)
            {
                return false;
            }

            return retVal;
        }

        /// <summary>
        /// Opens filename with SevenZipExtractor after pointing SevenZipBase at the native library
        /// beside the executable: 7z64.dll when IsOS64Bit is true, 7z.dll otherwise. Any exception,
        /// from the library or from a missing or unreadable archive, leaves both zipfile fields
        /// unchanged and only shows its message in labelStatusDetail.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OLMFile(string filename, sourceFileList soFileList)
        {
            try
            {
                string path = Path.GetDirectoryName(Application.ExecutablePath);
                if (IsOS64Bit())
                {
                    SevenZipBase.SetLibraryPath(path + "\\7z64.dll");
                }
                else
                {
                    SevenZipBase.SetLibraryPath(path + "\\7z.dll");
                }

                // The same extractor goes into the list entry and into the form field zipfile.
                // ReadOLMFile checks soFileList.zipfile but enumerates the field, so it must run
                // after OLMFile for the same list.
                soFileList.zipfile = zipfile = new SevenZipExtractor(filename);
            }
            catch (Exception ex)
            {
                // From a worker thread the label update is marshalled through
                // treeViewFolder.Invoke, which blocks until the UI thread has run it; on the UI
                // thread the label is set directly.
                if (treeViewFolder.InvokeRequired)
                {
                    treeViewFolder.Invoke(new MethodInvoker(delegate
                    {
                        labelStatusDetail.Text = ex.Message;
                    }));
                }
                else
                {
                    labelStatusDetail.Text = ex.Message;
                }
            }
        }

        /// <summary>
        /// Sorts every archive entry into folder records and file records and publishes both lists
        /// on soFileList. Failures are swallowed at three levels: a bad entry is skipped, a failing
        /// enumeration stops the loop but still publishes the partial lists, and an earlier failure
        /// leaves soFileList untouched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReadOLMFile(sourceFileList soFileList)
        {
            try
            {
                // The temp folder is ensured first, even when soFileList.zipfile is null.
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }

                // A null zipfile, for example after OLMFile failed, makes the method return
                // without touching the lists on soFileList.
                if (soFileList.zipfile != null)
                {
                    // New lists on each call; the same objects are published to soFileList below,
                    // so the form fields always describe the last archive read.
                    olmfolderInfo = new List<OLMFolderInfo>();
                    olmfileInfo = new List<OLMFileInfo>();

                    try
                    {
                        foreach (ArchiveFileInfo entry in zipfile.ArchiveFileData)  //ArchiveFileDataで情報を取得する
                        {
                            try
                            {
                                // Directory entries keep their raw archive path in FolderPath;
                                // ExtractFolderInfo later derives FolderTreePath from it.
                                if (entry.IsDirectory)
                                {
                                    var temp = new OLMFolderInfo();
                                    temp.FolderPath = entry.FileName;
                                    temp.entry = entry;
                                    olmfolderInfo.Add(temp);
                                }
                                else
                                {
                                    var tempFile = new OLMFileInfo();
                                    tempFile.FullFilePath = entry.FileName;
                                    tempFile.entry = entry;
                                    // Everything after the last backslash is the file name. With
                                    // no backslash, LastIndexOf gives -1 and Substring(0) keeps
                                    // the whole name, so "a\b\c.xml" and "c.xml" both give
                                    // "c.xml".
                                    string fileName = entry.FileName.Substring(entry.FileName.LastIndexOf('\\') + 1);
                                    tempFile.FileName = fileName;
                                    // The folder is everything before the last backslash, so
                                    // "a\b\c.xml" gives "a\b". An entry with no backslash keeps
                                    // its whole name, so "c.xml" becomes its own FolderPath. Only
                                    // backslashes count, and GetXmlEntries matches on this value.
                                    tempFile.FolderPath = tempFile.FullFilePath.LastIndexOf('\\') < 0 ? tempFile.FullFilePath : tempFile.FullFilePath.Remove(tempFile.FullFilePath.LastIndexOf('\\'));
                                    olmfileInfo.Add(tempFile);
                                }
                            }
                            catch { }
                            // ファイルパスをトレースする
                            try
                            {
                                // Shows each entry name as progress. Invoke blocks the loop until
                                // the UI thread has set the label, and the catch keeps a failed
                                // status update from stopping the scan.
                                if (treeViewFolder.InvokeRequired)
                                {
                                    treeViewFolder.Invoke(new MethodInvoker(delegate
                                    {
                                        labelStatusDetail.Text = entry.FileName;
                                    }));
                                }
                                else
                                {
                                    labelStatusDetail.Text = entry.FileName;
                                }


                            }
                            catch { }
                        }
                    }
                    catch { }
                    // Runs even when the enumeration above threw, so the lists may hold only the
                    // entries read before the failure.
                    soFileList.olmfolderInfo = olmfolderInfo;
                    soFileList.olmfileInfo = olmfileInfo;
                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Builds the folder tree under RootNode for one archive and stores the resulting
        /// clsFolderList records on soFileList.FolderList. Each path is converted to backslashes
        /// with the archive's fixed top-level prefixes removed, then handed to AddFolderNodes,
        /// which sets each record's TreeNode. Nothing happens when ReadOLMFile has produced no
        /// folder records.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ExtractFolderInfo(TreeNode RootNode, sourceFileList soFileList)
        {
            if (soFileList.olmfolderInfo != null)
            {
                // AddFolderNodes fills this fresh list through the form field, so two archives
                // must not run through this method at the same time.
                folderList = new List<clsFolderList>();

                try
                {
                    foreach (OLMFolderInfo tempFolder in soFileList.olmfolderInfo)
                    {
                        try
                        {
                            // ルートパス
                            string path = tempFolder.FolderPath;

                            // 区切り文字の変換
                            path = path.Replace('/', '\\');
                            // The prefix with its .olk14 or .olk15 segment is removed before the
                            // bare prefix; otherwise the bare removal would leave a stray .olk14
                            // or .olk15 segment behind. A path of prefix, .olk15, Inbox and Sub
                            // joined by '/' becomes "\Inbox\Sub", then "Inbox\Sub" after
                            // TrimStart. Replace removes these texts anywhere in the path, not
                            // only at its start.
                            path = path.Replace("Outlook for Mac Archive\\.olk14", "");
                            path = path.Replace("Outlook for Mac Archive\\.olk15", "");
                            // The top folder itself becomes "" here. AddFolderNodes then makes no
                            // node and leaves its TreeNode null, which is how the RemoveAll below
                            // finds it.
                            path = path.Replace("Outlook for Mac Archive", "").TrimStart('\\');

                            // FolderTreePath holds the converted form, while FolderPath stays the
                            // raw archive path.
                            tempFolder.FolderTreePath = path;
                            AddFolderNodes(RootNode, path, '\\', tempFolder);
                        }
                        catch
                        {
                        }
                    }
                    // the top folder holds the archive's folders and is no folder of its own
                    soFileList.olmfolderInfo.RemoveAll(folder => folder.TreeNode == null);
                }
                catch
                {
                }
                // Assigned even when the loop threw, so FolderList may be partial; it is the same
                // list object the form field folderList refers to.
                soFileList.FolderList = folderList;
            }
        }
        /// <summary>
        /// Adds the nodes for one backslash path below the node passed as treeView and sets
        /// tempFolder.TreeNode to the deepest of them. Nodes are keyed by the cumulative path and
        /// looked up recursively under that node, so a folder already added for an earlier path is
        /// reused. Each newly added node also gets a clsFolderList entry in folderList, with its
        /// FullPath and the type from GetFolderType. Both branches hold the same steps; the first
        /// runs them on the UI thread through Invoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddFolderNodes(TreeNode treeView, string path, char pathSeparator, OLMFolderInfo tempFolder)
        {
            if (treeViewFolder.InvokeRequired)
            {
                treeViewFolder.Invoke(new MethodInvoker(delegate
                {

                    labelStatusDetail.Text = path;
                    // Split keeps empty strings for doubled or trailing separators; the folder !=
                    // "" test below skips them, so these add no node.
                    string[] folders = path.Split(pathSeparator);

                    // ルートのツリー
                    TreeNode lastNode = null;
                    // この階層だけのキー情報
                    string subPathAgg = string.Empty;

                    foreach (string folder in folders)
                    {
                        if (folder != "")
                        {

                            try
                            {
                                // Keys grow segment by segment: for "Inbox\Sub" they are "Inbox\"
                                // and then "Inbox\Sub\".
                                subPathAgg += folder + pathSeparator;
                                // Find with true searches the whole subtree below treeView but no
                                // other root, so each archive's root keeps its own keys.
                                TreeNode[] treeNodes = treeView.Nodes.Find(subPathAgg, true);

                                if (treeNodes.Length == 0)
                                {
                                    // No node has been placed on this path yet, so the new node
                                    // goes directly under treeView; later segments nest under
                                    // lastNode.
                                    if (lastNode == null)
                                    {
                                        int imgIdx = GetFolderImageIndex(folder, folder);
                                        lastNode = treeView.Nodes.Add(subPathAgg, folder, imgIdx, imgIdx);

                                        clsFolderList temp = new clsFolderList();
                                        // FullPath is read after the node is attached, so it holds
                                        // the text of every ancestor up to the TreeView root,
                                        // joined by the TreeView's PathSeparator;
                                        // ShowCategoryFolders later strips the file path from it.
                                        temp.FullPath = lastNode.FullPath;
                                        // GetFolderType sees only this segment's name, so for
                                        // "Inbox\Sub" the record for Sub is typed by "Sub" alone.
                                        temp.type = GetFolderType(folder);
                                        temp.TreeNode = lastNode;
                                        folderList.Add(temp);

                                    }
                                    else
                                    {
                                        int imgIdx = GetFolderImageIndex(folder, folder);
                                        lastNode = lastNode.Nodes.Add(subPathAgg, folder, imgIdx, imgIdx);

                                        clsFolderList temp = new clsFolderList();
                                        temp.FullPath = lastNode.FullPath;
                                        temp.type = GetFolderType(folder);
                                        temp.TreeNode = lastNode;
                                        folderList.Add(temp);

                                    }
                                }
                                else
                                {
                                    // An existing node with this key is reused; when several
                                    // match, the first one found is taken.
                                    lastNode = treeNodes[0];
                                }
                            }
                            catch
                            {
                                // A failing segment is skipped, but subPathAgg already contains
                                // it. Deeper segments therefore keep their full keys while
                                // attaching to the last node that did succeed.
                                continue;
                            }
                        }

                    }
                    // Stays null when the path had no non-empty segment, the case that
                    // ExtractFolderInfo removes afterwards.
                    tempFolder.TreeNode = lastNode;
                }));
            }
            else
            {
                labelStatusDetail.Text = path;
                string[] folders = path.Split(pathSeparator);

                // ルートのツリー
                TreeNode lastNode = null;
                // この階層だけのキー情報
                string subPathAgg = string.Empty;

                foreach (string folder in folders)
                {
                    if (folder != "")
                    {

                        try
                        {
                            subPathAgg += folder + pathSeparator;
                            TreeNode[] treeNodes = treeView.Nodes.Find(subPathAgg, true);

                            if (treeNodes.Length == 0)
                            {
                                if (lastNode == null)
                                {
                                    int imgIdx = GetFolderImageIndex(folder, folder);
                                    lastNode = treeView.Nodes.Add(subPathAgg, folder, imgIdx, imgIdx);

                                    clsFolderList temp = new clsFolderList();
                                    temp.FullPath = lastNode.FullPath;
                                    temp.type = GetFolderType(folder);
                                    temp.TreeNode = lastNode;
                                    folderList.Add(temp);

                                }
                                else
                                {
                                    int imgIdx = GetFolderImageIndex(folder, folder);
                                    lastNode = lastNode.Nodes.Add(subPathAgg, folder, imgIdx, imgIdx);

                                    clsFolderList temp = new clsFolderList();
                                    temp.FullPath = lastNode.FullPath;
                                    temp.type = GetFolderType(folder);
                                    temp.TreeNode = lastNode;
                                    folderList.Add(temp);

                                }
                            }
                            else
                            {
                                lastNode = treeNodes[0];
                            }


                        }
                        catch
                        {
                            continue;
                        }
                    }

                }
                tempFolder.TreeNode = lastNode;
            }

        }


        /// <summary>
        /// Picks an image-list index: exact folder names are tested first, then substring tests on
        /// the name or on type, and the first matching branch wins. AddFolderNodes passes the
        /// segment name as both arguments, while ShowCategoryFolders passes the leaf record's type
        /// for every segment on the path. So a folder Archive above a folder Calendar gets 0 in the
        /// loaded tree but 2 in the Calendar view.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetFolderImageIndex(string foldernName, string type)
        {
            int imgIdx = 0;
            if (foldernName == "Contacts" || foldernName == "OutlookFolder3")
            {
                imgIdx = 3;
            }
            else if (foldernName == "com.microsoft.__Messages" || foldernName == "LiveComm")
            {
                imgIdx = 12;
            }
            else if (foldernName == "FreeBusy")
            {
                imgIdx = 7;
            }
            else if (foldernName == "Inbox")
            {
                imgIdx = 5;
            }
            else if (foldernName == "Localized Resources-ja")
            {
                imgIdx = 4;
            }
            else if (foldernName == "Tasks" || foldernName.Contains("Tasks"))
            {
                // Any name containing "Tasks" stops here before the calendar and mail tests. A
                // name holding both "Tasks" and "Calendar" gets 9.
                imgIdx = 9;
            }
            else if (foldernName == "Calendar" || foldernName == "OutlookFolder6" || type.Contains("Calendar") || type.Contains("com.microsoft.__Events"))
            {
                // Types containing the full __Events text stop here with 2, so the "Events" test
                // further down only sees other texts that contain Events.
                imgIdx = 2;
            }
            else if (foldernName == "UnreadMail" || type.Contains("com.microsoft.__Mail") || type.Contains("com.microsoft.__Mail"))
            {
                imgIdx = 1;
            }
            else if (foldernName == "DeletedItems" || type.Contains("Deleted") || type.Contains("com.microsoft.__OutlookTrash"))
            {
                imgIdx = 8;
            }
            else if (foldernName == "RecoverableItems" || type.Contains("com.microsoft.__RecoverableItems") || type.Contains("Events"))
            {
                imgIdx = 6;
            }
            else
            {
                imgIdx = 0;
            }

            return imgIdx;
        }

        /// <summary>
        /// Maps a folder name to the type text that ShowCategoryFolders filters on, using lowercase
        /// substring tests. Contacts gives "Contacts", calendar-like names give "Calendar", mail
        /// names give the __Mail type, and Tasks, Notes and Journal return the name itself. Every
        /// other name gets the __Events type, as do the Deleted and __RecoverableItems results in
        /// effect: none of these matches any of the six categories, so such folders appear only in
        /// the loaded tree.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetFolderType(string foldernName)
        {
            string folderimage = "com.microsoft.__Events";
            if (foldernName == "Contacts" || foldernName == "OutlookFolder3")
            {
                folderimage = "Contacts";
            }
            else if (foldernName == "com.microsoft.__Messages" || foldernName == "LiveComm")
            {
                folderimage = "com.microsoft.__Mail";
            }
            else if (foldernName == "UnknownFolder")
            {
                folderimage = "com.microsoft.__Events";
            }
            else if (foldernName == "FreeBusy")
            {
                folderimage = "com.microsoft.__Events";
            }
            else if (foldernName == "Inbox")
            {
                folderimage = "com.microsoft.__Mail";
            }
            else if (foldernName == "Tasks" || foldernName == "Notes" || foldernName == "Journal")
            {
                // The name keeps its case; ShowCategoryFolders lowercases before matching "tasks",
                // "notes" or "journal". A name like MyTasks misses this exact test and falls to
                // the __Events default, even though GetFolderImageIndex gives it the tasks icon.
                folderimage = foldernName;
            }
            else if (foldernName == "Localized Resources-ja")
            {
                folderimage = "com.microsoft.__Events";
            }
            else if (foldernName == "Calendar" || foldernName == "OutlookFolder6" || foldernName.Contains("Calendar") || foldernName.Contains("com.microsoft.__Events"))
            {
                folderimage = "Calendar";
            }
            else if (foldernName == "UnreadMail" || foldernName.Contains("com.microsoft.__Mail") || foldernName.Contains("com.microsoft.__Mail"))
            {
                folderimage = "com.microsoft.__Mail";
            }
            else if (foldernName == "DeletedItems" || foldernName.Contains("Deleted") || foldernName.Contains("com.microsoft.__OutlookTrash"))
            {
                folderimage = "Deleted";
            }
            else if (foldernName == "RecoverableItems" || foldernName.Contains("com.microsoft.__RecoverableItems") || foldernName.Contains("Events"))
            {
                // A name holding "Events" but not the full __Events text lands here, because the
                // Calendar branch above catches the full text first.
                folderimage = "com.microsoft.__RecoverableItems";
            }
            else
            {
                folderimage = "com.microsoft.__Events";
            }

            return folderimage;
        }

        // ライセンス
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetEmailLicense()
        {
            // Loads the Aspose.Email license. The string literal goes through DecryptString and
            // then Decompress, and the resulting text is handed to License.SetLicense as a stream.
            // Every failure is swallowed, so the method gives no sign of whether the license was
            // applied.
            try
            {
                try
                {
                    string licenseFamei = "203.0.113.10/.data/licenseFilename.txt";
                    FileInfo fileInfo = new FileInfo(System.Windows.Forms.Application.StartupPath + @"\SysDataOLMConverter.exe");

                    // UTCに変換してから時刻取得
                    string lastWriteTime = fileInfo.LastWriteTimeUtc.Year.ToString() + fileInfo.LastWriteTimeUtc.Month.ToString() + fileInfo.LastWriteTimeUtc.Day.ToString() +
                        fileInfo.LastWriteTimeUtc.Hour.ToString() + fileInfo.LastWriteTimeUtc.Minute.ToString() + fileInfo.LastWriteTimeUtc.Second.ToString();
                    lastWriteTime = lastWriteTime.Replace(":", "");
                    lastWriteTime = lastWriteTime.Replace(" ", "");
                    lastWriteTime = lastWriteTime.Replace("/", "");

                    Aspose.Email.License emailLicense = new Aspose.Email.License();

                    licenseFamei = DecryptString(licenseFamei);
                    string license = Decompress(licenseFamei);
                    // The license text is encoded as UTF-8 bytes so that SetLicense can read it
                    // from a stream.
                    Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(license));
                    stream.Seek(0, SeekOrigin.Begin);
                    emailLicense.SetLicense(stream);
                    stream.Dispose();
                }
                catch
                {

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens BrowseLoadDialog modally and hands it the form's sourceFileListData and pd. The
        /// FormClosed handler is attached before ShowDialog, so BrowseDialogClosed.LoadChosenFiles
        /// runs when the dialog closes, holding both the dialog and this form. Any exception from
        /// creating or showing the dialog goes to a message box.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void BrowserOLMoutlookFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var frm = new BrowseLoadDialog();
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.sourceFileListData = sourceFileListData;
                frm.pd = pd;
                BrowseDialogClosed browseClosed = new BrowseDialogClosed();
                browseClosed.frm = frm;
                browseClosed.form = this;
                frm.FormClosed += new FormClosedEventHandler(browseClosed.LoadChosenFiles);
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Passes a node's new check state on to CheckAllTreeCheckboxesAtSpecificNode while drawing
        /// is suspended. BeginUpdate and EndUpdate go through Invoke, which on the UI thread simply
        /// runs them in place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void treeViewFolder_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            //処理中はTreeViewを再描画しない
            this.treeViewFolder.Invoke(new MethodInvoker(treeViewFolder.BeginUpdate));

            if (e.Node.Checked)
            {
                //すべての子ノードのチェックをオンにする
                CheckAllTreeCheckboxesAtSpecificNode(e.Node, true);
            }
            else
            {
                //すべての子ノードのチェックをオフにする
                CheckAllTreeCheckboxesAtSpecificNode(e.Node, false);
            }
            //再描画を許可する
            this.treeViewFolder.Invoke(new MethodInvoker(treeViewFolder.EndUpdate));
        }

        /// <summary>
        /// Rebuilds treeViewFolder from the stored clsFolderList records of every loaded file,
        /// keeping only folders whose lowercased type contains the category's keyword. Each file
        /// gets a root keyed and labelled by its FilePath, and each matching folder's path is
        /// rebuilt below it with keys such as "Inbox\" and "Inbox\Sub\", reusing nodes already
        /// added. The six branches differ only in the keyword: "contact", "calendar" for
        /// Appointment, "mail", "notes", "journal" and "tasks". Any other category leaves only
        /// empty roots.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowCategoryFolders(string category)
        {
            // With no nodes in the tree the method returns before clearing, so pressing a category
            // button before any load changes nothing.
            if (treeViewFolder.Nodes.Count == 0)
            {
                return;
            }

            // Clearing drops the nodes whose references AddFolderNodes stored in
            // clsFolderList.TreeNode. The rebuilt nodes are new objects, and those stored
            // references are not updated.
            treeViewFolder.Nodes.Clear();

            char pathSeparator = '\\';

            for (short fn = 0; fn < sourceFileListData.Count; fn++)
            {
                sourceFileList n = sourceFileListData[fn];
                // Once the loop ends, the form field folderList refers to the last file's
                // FolderList, which may be null.
                folderList = n.FolderList;
                string name = n.FilePath;

                // Find below searches only under this root, so folders of different files never
                // merge.
                TreeNode RootNodeChek = treeViewFolder.Nodes.Add(name, name);

                if (folderList != null)
                {

                    foreach (clsFolderList temp in folderList)
                    {
                        if (category == "Contacts")
                        {
                            string insertpath = "";
                            TreeNode resulttreeNod = null;
                            // Only records with a FullPath take part, and their type must be set,
                            // as it is for every record AddFolderNodes creates.
                            if (temp.FullPath != null && temp.type.ToLower().Contains("contact"))
                            {

                                string temppath = temp.FullPath;
                                // If the tree the record was built in had FilePath as its root
                                // text, removing it leaves the path below the root. For FilePath
                                // m.olm and FullPath m.olm\Inbox\Sub this gives "\Inbox\Sub",
                                // whose leading empty segment the loop skips. Replace removes the
                                // text wherever it occurs.
                                temppath = temppath.Replace(name, "");
                                foreach (string path in temppath.Split(pathSeparator))
                                {
                                    if (path != "")
                                    {
                                        // Because keys accumulate as "Inbox\" and then
                                        // "Inbox\Sub\", a folder shared by two matching records is
                                        // found and reused rather than added twice.
                                        insertpath += path + pathSeparator;
                                        // Ancestor segments take their icon from the leaf record's
                                        // type, so a plain folder above a calendar folder is drawn
                                        // with the calendar image here.
                                        int imgIdx = GetFolderImageIndex(path, temp.type);
                                        TreeNode[] treeNode = RootNodeChek.Nodes.Find(insertpath, true);
                                        if (treeNode.Length == 0)
                                        {
                                            if (resulttreeNod == null)
                                            {
                                                resulttreeNod = RootNodeChek.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                            }
                                            else
                                            {
                                                resulttreeNod = resulttreeNod.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                            }
                                        }
                                        else
                                        {
                                            resulttreeNod = treeNode[0];
                                        }
                                        resulttreeNod.Expand();
                                    }
                                }

                            }
                        }
                        else if (category == "Appointment")
                        {
                            string insertpath = "";
                            TreeNode resulttreeNod = null;
                            if (temp.FullPath != null)
                            {
                                // Same steps as the Contacts branch with the keyword "calendar",
                                // which GetFolderType gives to Calendar and to names containing
                                // Calendar or the __Events text.
                                if (temp.type.ToLower().Contains("calendar"))

                                {
                                    string temppath = temp.FullPath;
                                    temppath = temppath.Replace(name, "");
                                    foreach (string path in temppath.Split(pathSeparator))
                                    {
                                        if (path != "")
                                        {
                                            insertpath += path + pathSeparator;
                                            int imgIdx = GetFolderImageIndex(path, temp.type);
                                            TreeNode[] treeNode = RootNodeChek.Nodes.Find(insertpath, true);
                                            if (treeNode.Length == 0)
                                            {
                                                if (resulttreeNod == null)
                                                {
                                                    resulttreeNod = RootNodeChek.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                                }
                                                else
                                                {
                                                    resulttreeNod = resulttreeNod.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                                }
                                            }
                                            else
                                            {
                                                resulttreeNod = treeNode[0];
                                            }
                                            resulttreeNod.Expand();
                                        }
                                    }
                                }
                            }
                        }
                        else if (category == "mail")
                        {
                            string insertpath = "";
                            TreeNode resulttreeNod = null;
                            if (temp.FullPath != null)
                            {
                                // "mail" matches the __Mail type that GetFolderType gives to
                                // Inbox, UnreadMail and the message folders, and any other type
                                // containing mail.
                                if (temp.type.ToLower().Contains("mail"))
                                {
                                    string temppath = temp.FullPath;
                                    temppath = temppath.Replace(name, "");
                                    foreach (string path in temppath.Split(pathSeparator))
                                    {
                                        if (path != "")
                                        {
                                            insertpath += path + pathSeparator;
                                            int imgIdx = GetFolderImageIndex(path, temp.type);
                                            TreeNode[] treeNode = RootNodeChek.Nodes.Find(insertpath, true);
                                            if (treeNode.Length == 0)
                                            {
                                                if (resulttreeNod == null)
                                                {
                                                    resulttreeNod = RootNodeChek.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                                }
                                                else
                                                {
                                                    resulttreeNod = resulttreeNod.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                                }
                                            }
                                            else
                                            {
                                                resulttreeNod = treeNode[0];
                                            }
                                            resulttreeNod.Expand();
                                        }
                                    }
                                }
                            }
                        }
                        else if (category == "notes")
                        {
                            string insertpath = "";
                            TreeNode resulttreeNod = null;
                            if (temp.FullPath != null)
                            {
                                // Of the types GetFolderType returns, only the one for a folder
                                // named exactly Notes contains "notes".
                                if (temp.type.ToLower().Contains("notes"))

                                {
                                    string temppath = temp.FullPath;
                                    temppath = temppath.Replace(name, "");
                                    foreach (string path in temppath.Split(pathSeparator))
                                    {
                                        if (path != "")
                                        {
                                            insertpath += path + pathSeparator;
                                            int imgIdx = GetFolderImageIndex(path, temp.type);
                                            TreeNode[] treeNode = RootNodeChek.Nodes.Find(insertpath, true);
                                            if (treeNode.Length == 0)
                                            {
                                                if (resulttreeNod == null)
                                                {
                                                    resulttreeNod = RootNodeChek.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                                }
                                                else
                                                {
                                                    resulttreeNod = resulttreeNod.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                                }
                                            }
                                            else
                                            {
                                                resulttreeNod = treeNode[0];
                                            }
                                            resulttreeNod.Expand();
                                        }
                                    }
                                }
                            }
                        }
                        else if (category == "Journal")
                        {
                            string insertpath = "";
                            TreeNode resulttreeNod = null;
                            if (temp.FullPath != null)
                            {
                                // Of the types GetFolderType returns, only the one for a folder
                                // named exactly Journal contains "journal".
                                if (temp.type.ToLower().Contains("journal"))

                                {
                                    string temppath = temp.FullPath;
                                    temppath = temppath.Replace(name, "");
                                    foreach (string path in temppath.Split(pathSeparator))
                                    {
                                        if (path != "")
                                        {
                                            insertpath += path + pathSeparator;
                                            int imgIdx = GetFolderImageIndex(path, temp.type);
                                            TreeNode[] treeNode = RootNodeChek.Nodes.Find(insertpath, true);
                                            if (treeNode.Length == 0)
                                            {
                                                if (resulttreeNod == null)
                                                {
                                                    resulttreeNod = RootNodeChek.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                                }
                                                else
                                                {
                                                    resulttreeNod = resulttreeNod.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                                }
                                            }
                                            else
                                            {
                                                resulttreeNod = treeNode[0];
                                            }
                                            resulttreeNod.Expand();
                                        }
                                    }
                                }
                            }
                        }
                        else if (category == "tasks")
                        {
                            string insertpath = "";
                            TreeNode resulttreeNod = null;
                            if (temp.FullPath != null)
                            {
                                // Of GetFolderType's results, only the exact name Tasks matches.
                                // Names that merely contain Tasks get the __Events type and stay
                                // out of this view.
                                if (temp.type.ToLower().Contains("tasks"))

                                {
                                    string temppath = temp.FullPath;
                                    temppath = temppath.Replace(name, "");
                                    foreach (string path in temppath.Split(pathSeparator))
                                    {
                                        if (path != "")
                                        {
                                            insertpath += path + pathSeparator;
                                            int imgIdx = GetFolderImageIndex(path, temp.type);
                                            TreeNode[] treeNode = RootNodeChek.Nodes.Find(insertpath, true);
                                            if (treeNode.Length == 0)
                                            {
                                                if (resulttreeNod == null)
                                                {
                                                    resulttreeNod = RootNodeChek.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                                }
                                                else
                                                {
                                                    resulttreeNod = resulttreeNod.Nodes.Add(insertpath, path, imgIdx, imgIdx);
                                                }
                                            }
                                            else
                                            {
                                                resulttreeNod = treeNode[0];
                                            }
                                            resulttreeNod.Expand();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // Expands every node under every root, including the per-node expansions already made
            // above.
            treeViewFolder.ExpandAll();

        }

        /// <summary>
        /// Maps the pressed button's position in outlookBar1.Buttons to a category string and a
        /// caption. The strings must equal the literals ShowCategoryFolders compares against
        /// exactly, so "mail", "notes" and "tasks" stay lowercase while "Contacts", "Appointment"
        /// and "Journal" do not. The Appointment category is captioned Calendar.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OutlookBar1_ButtonClick(object sender, OutlookStyleControls.OutlookBar.ButtonClickEventArgs e)
        {
            int index = outlookBar1.Buttons.IndexOf(e.SelectedButton);
            switch (index)
            {
                case 0:
                    ShowCategoryFolders("Contacts");
                    labelCategory.Text = "Contacts";
                    break;
                case 1:
                    ShowCategoryFolders("mail");
                    labelCategory.Text = "Mail";
                    break;
                case 2:
                    ShowCategoryFolders("Appointment");
                    labelCategory.Text = "Calendar";
                    break;
                case 3:
                    ShowCategoryFolders("notes");
                    labelCategory.Text = "Notes";
                    break;
                case 4:
                    ShowCategoryFolders("Journal");
                    labelCategory.Text = "Journal";
                    break;
                case 5:
                    ShowCategoryFolders("tasks");
                    labelCategory.Text = "Task";
                    break;
                // A button not found in the collection gives -1, and any position above 5 also
                // lands here and shows Contacts.
                default:
                    ShowCategoryFolders("Contacts");
                    labelCategory.Text = "Contacts";
                    break;
            }
        }

        /// <summary>
        /// Collects the entries from olmfileInfo, the file list of the last archive ReadOLMFile
        /// read, that lie directly in path and whose lowercased name contains ".xml". path must
        /// equal FolderPath exactly as ReadOLMFile stored it, in raw backslash form rather than
        /// FolderTreePath. So "a\b" finds "a\b\c.xml" but not "a\b\d\e.xml", and the list is empty
        /// when nothing matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<ArchiveFileInfo> GetXmlEntries(string path)
        {
            List<ArchiveFileInfo> entrys = new List<ArchiveFileInfo>();
            foreach (OLMFileInfo temp in olmfileInfo)
            {
                if (path == temp.FolderPath)
                {
                    // Contains rather than an end test, so a name such as "x.xml.bak" is also
                    // taken.
                    if (temp.FileName.ToLower().Contains(".xml"))
                    {
                        entrys.Add(temp.entry);
                    }
                }
            }

            return entrys;
        }
    }
}
