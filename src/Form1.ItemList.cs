/*
 * Fills the message list for the folder picked in the folder tree and shows the details of the
 * item picked in that list. A tree selection runs FindSelectedFolder, which walks
 * sourceFileListData and copies one source file's temp path, folder and file info and extractor
 * into shared form fields and into itemReader. It then matches the node's path against each
 * folder's tree path to set selectedFolderPath. A BackgroundWorker then runs
 * LoadFolderItems_DoWork, which reads each archive entry of that folder through itemReader, builds
 * clsMessageHeader rows and adds them to messageListView and messageHeaderList, with control
 * changes sent to the tree view's thread. Picking a row dispatches on szTYPE to a viewer, and
 * ShowNote and ShowTask write encoded fields into note.html for webBrowser2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SevenZip;
using Aspose.Email.Mapi;
using Microsoft.Win32;    
using System.Diagnostics;
using System.Security.Principal;
using Aspose.Email;
using MRG.Controls.UI;

using Paravit;
using System.Management;
using MarkupConverter;
using Microsoft.Win32.SafeHandles;

namespace GardaBex
{
    public partial class Form1 : Form
    {
        #region load items of the selected folder
        /// <summary>
        /// Runs on the BackgroundWorker started by FolderTree_AfterSelect, so it depends on
        /// FindSelectedFolder having already set selectedFolderPath, tempPath, olmfileInfo and
        /// olmfolderInfo. Nothing is reported back through a completion event: the method restores
        /// the controls itself before it returns.
        /// </summary>
        private void LoadFolderItems_DoWork(object sender, DoWorkEventArgs e)
        {
            // itemReader is shared with the selection handlers, so it is pointed again at the
            // lists of the source file FindSelectedFolder picked last.
            itemReader.Files = olmfileInfo;
            itemReader.Folders = olmfolderInfo;

            #region Invoked
            // On the worker thread InvokeRequired is true and the block runs on the tree's thread.
            // Invoke waits for it to finish, so the list is empty and the tree disabled before any
            // row is added. The else branch covers a direct call from the UI thread.
            if (treeViewFolder.InvokeRequired)
            {
                treeViewFolder.Invoke(new MethodInvoker(delegate
                {
                    // A disabled tree keeps the user from picking another folder, which would
                    // start a second worker over the same shared lists, while this one runs.
                    treeViewFolder.Enabled = false;
                    messageListView.ClearObjects();
                    panelProgress.Visible = true;
                    loadingCircle.Active = true;
                    btnStop.Visible = true;
                }));
            }
            else
            {
                treeViewFolder.Enabled = false;
                messageListView.ClearObjects();
                panelProgress.Visible = true;
                loadingCircle.Active = true;
                btnStop.Visible = true;
            }
            #endregion
            try
            {
                // A fresh list per load, so messageHeaderList only ever holds the rows of the
                // folder now listed.
                this.messageHeaderList = new List<clsMessageHeader>();
            }
            catch (Exception ar)
            {
                Debug.Print(ar.Message);
            }
            this.fileList = new List<SevenZip.ArchiveFileInfo>();

            // GetXmlEntries returns the archive entries under selectedFolderPath. Their order sets
            // both the order of the rows and each row's no value below.
            fileList = GetXmlEntries(selectedFolderPath);

            #region Invoked
            // The captions go back to the email set first. Each non-email entry below overwrites
            // them, so after a mixed folder the captions match the last non-email entry read.
            if (treeViewFolder.InvokeRequired)
            {
                treeViewFolder.Invoke(new MethodInvoker(delegate
                {
                    olvColumnSubject.Text = "Subject";
                    olvColumnFrom.Text = "From";
                    olvColumnDate.Text = "Date";
                }));
            }
            else
            {
                olvColumnSubject.Text = "Subject";
                olvColumnFrom.Text = "From";
                olvColumnDate.Text = "Date";
            }
            #endregion

            // The path is built by string concatenation, so tempPath is expected to have no
            // trailing backslash. EraseDirectory returns false quietly when the folder does not
            // exist.
            string TempOutPath = tempPath + "\\TEMP_001\\";

            EraseDirectory(TempOutPath, true);

            // stopListing is reset before the loop and checked before each entry and before each
            // record inside an entry, so setting it to true ends the listing after the current row
            // while keeping the rows already added.
            stopListing = false;
            foreach (SevenZip.ArchiveFileInfo info in fileList)
            {
                if (stopListing == true)
                {
                    break;
                }
                try
                {
                    // An entry whose messagetype matches none of the five strings below adds no
                    // row and raises no error.
                    OLMMessageInfo oINmessageInfo = itemReader.LoadMessage(info, info.FileName);

                    //for Mail
                    if (oINmessageInfo.messagetype == "email")
                    {
                        #region if E
                        clsMessageHeader obj_Header = new clsMessageHeader();
                        // IndexOf scans fileList from the start for each row, so the cost grows
                        // with the square of the entry count. Every row built from one entry
                        // shares that entry's index.
                        obj_Header.no = fileList.IndexOf(info);
                        obj_Header.cPath = info.FileName;
                        obj_Header.entry = info;
                        obj_Header.Att = false;
                        // Att is true only when the attachment list exists and has at least one
                        // item. A null list and an empty list both leave it false.
                        if (oINmessageInfo.MessageInfo.EmailAttachments != null && oINmessageInfo.MessageInfo.EmailAttachments.Count > 0)
                        {
                            obj_Header.Att = true;
                        }
                        obj_Header.isRead = true;
                        // IsRead is a string: only "0" marks a mail unread, and null or any other
                        // value counts as read.
                        if (oINmessageInfo.MessageInfo.IsRead == "0")
                        {
                            obj_Header.isRead = false;
                        }
                        obj_Header.szTYPE = oINmessageInfo.messagetype;
                        obj_Header.szFrom = itemReader.FormatAddresses(oINmessageInfo.MessageInfo.FromEmailAddress);
                        obj_Header.szSubject = itemReader.UnescapeText(oINmessageInfo.MessageInfo.Subject);
                        obj_Header.szDate = itemReader.ParseDate(oINmessageInfo.MessageInfo.ReceivedTime).ToString();
                        // Each header goes into both the list view and messageHeaderList, so the
                        // two stay in the same order.
                        messageListView.AddObject(obj_Header);
                        messageHeaderList.Add(obj_Header);
                        #region INVOKE
                        if (treeViewFolder.InvokeRequired)
                        {
                            treeViewFolder.Invoke(new MethodInvoker(delegate
                            {
                                // The delegate captures the obj_Header declared in this block, and
                                // Invoke waits for it, so the status line shows each subject in
                                // turn rather than only the last one.
                                labelStatusDetail.Text = obj_Header.szSubject;
                            }));
                        }
                        else
                        {
                            labelStatusDetail.Text = obj_Header.szSubject;
                        }
                        #endregion
                        #endregion
                    }
                    //for Contact
                    else if (oINmessageInfo.messagetype == "contact")
                    {
                        #region if C
                        #region INVOKE
                        if (treeViewFolder.InvokeRequired)
                        {
                            treeViewFolder.Invoke(new MethodInvoker(delegate
                            {
                                // Contact rows reuse the generic header fields: szSubject holds
                                // the first name, szFrom the email address and szDate the last
                                // name, and these captions match that mapping.
                                olvColumnSubject.Text = "Contact First Name";
                                olvColumnFrom.Text = "Contact Email";
                                olvColumnDate.Text = "Contact Last Name";
                            }));
                        }
                        else
                        {
                            olvColumnSubject.Text = "Contact First Name";
                            olvColumnFrom.Text = "Contact Email";
                            olvColumnDate.Text = "Contact Last Name";
                        }
                        #endregion
                        // One contact entry can hold several records, and each becomes its own
                        // row. A null ContactInfo adds no rows.
                        if (oINmessageInfo.ContactInfo != null)
                        {
                            foreach (ContactInfoData contactInfo in oINmessageInfo.ContactInfo)
                            {
                                if (stopListing == true)
                                {
                                    break;
                                }
                                clsMessageHeader obj_Header = new clsMessageHeader();
                                obj_Header.no = fileList.IndexOf(info);
                                obj_Header.Att = false;
                                obj_Header.szTYPE = oINmessageInfo.messagetype;
                                obj_Header.szFrom = itemReader.FormatAddresses(contactInfo.OPFContactCopyDefaultEmailAddress);
                                obj_Header.szSubject = itemReader.UnescapeText(contactInfo.OPFContactCopyFirstName);
                                obj_Header.szDate = itemReader.UnescapeText(contactInfo.OPFContactCopyLastName);
                                // The parsed record is kept on the row, so a later selection can
                                // show it without reading the archive again.
                                obj_Header.contactInfoData = contactInfo;
                                messageListView.AddObject(obj_Header);
                                messageHeaderList.Add(obj_Header);
                                #region INVOKE
                                if (treeViewFolder.InvokeRequired)
                                {
                                    treeViewFolder.Invoke(new MethodInvoker(delegate
                                    {
                                        labelStatusDetail.Text = obj_Header.szSubject;
                                    }));
                                }
                                else
                                {
                                    labelStatusDetail.Text = obj_Header.szSubject;
                                }
                                #endregion
                            }
                        }
                        #endregion
                    }
                    //for Calendar Event
                    else if (oINmessageInfo.messagetype == "appointment")
                    {
                        #region if A
                        #region INVOKE
                        if (treeViewFolder.InvokeRequired)
                        {
                            treeViewFolder.Invoke(new MethodInvoker(delegate
                            {
                                // Appointment rows put the location in szFrom, the summary in
                                // szSubject and the modification date in szDate, as unescaped text
                                // rather than a parsed date.
                                olvColumnSubject.Text = "Calendar Event Subject";
                                olvColumnFrom.Text = "Calendar Event Location";
                                olvColumnDate.Text = "Date";
                            }));
                        }
                        else
                        {
                            olvColumnSubject.Text = "Calendar Event Subject";
                            olvColumnFrom.Text = "Calendar Event Location";
                            olvColumnDate.Text = "Date";
                        }
                        #endregion
                        // As with contacts, a null appointmentList gives no rows and each
                        // appointment record gives one row.
                        if (oINmessageInfo.appointmentList != null)
                        {
                            foreach (AppointmentInfoData appointmentInfo in oINmessageInfo.appointmentList)
                            {
                                if (stopListing == true)
                                {
                                    break;
                                }

                                clsMessageHeader obj_Header = new clsMessageHeader();
                                obj_Header.no = fileList.IndexOf(info);
                                obj_Header.Att = false;
                                obj_Header.szTYPE = oINmessageInfo.messagetype;
                                obj_Header.szFrom = itemReader.UnescapeText(appointmentInfo.OPFCalendarEventCopyLocation);
                                obj_Header.szSubject = itemReader.UnescapeText(appointmentInfo.OPFCalendarEventCopySummary);
                                obj_Header.szDate = itemReader.UnescapeText(appointmentInfo.OPFCalendarEventCopyModDate);
                                obj_Header.appointmentInfoData = appointmentInfo;
                                messageListView.AddObject(obj_Header);
                                messageHeaderList.Add(obj_Header);
                                #region INVOKE
                                if (treeViewFolder.InvokeRequired)
                                {
                                    treeViewFolder.Invoke(new MethodInvoker(delegate
                                    {
                                        labelStatusDetail.Text = obj_Header.szSubject;
                                    }));
                                }
                                else
                                {
                                    labelStatusDetail.Text = obj_Header.szSubject;
                                }
                                #endregion
                            }
                        }
                        #endregion
                    }
                    //for Task
                    else if (oINmessageInfo.messagetype == "task")
                    {
                        #region if T
                        #region INVOKE
                        if (treeViewFolder.InvokeRequired)
                        {
                            treeViewFolder.Invoke(new MethodInvoker(delegate
                            {
                                // Task rows put the note in szFrom, the name in szSubject and the
                                // due date text in szDate.
                                olvColumnSubject.Text = "Task Name";
                                olvColumnFrom.Text = "Task Note";
                                olvColumnDate.Text = "Date";
                            }));
                        }
                        else
                        {
                            olvColumnSubject.Text = "Task Name";
                            olvColumnFrom.Text = "Task Note";
                            olvColumnDate.Text = "Date";
                        }
                        #endregion
                        // A null taskList adds nothing, and each task record becomes one row that
                        // keeps its TaskInfoData for ShowTask.
                        if (oINmessageInfo.taskList != null)
                        {
                            foreach (TaskInfoData taskInfo in oINmessageInfo.taskList)
                            {
                                if (stopListing == true)
                                {
                                    break;
                                }
                                clsMessageHeader obj_Header = new clsMessageHeader();
                                obj_Header.no = fileList.IndexOf(info);
                                obj_Header.Att = false;
                                obj_Header.szTYPE = oINmessageInfo.messagetype;
                                obj_Header.szFrom = itemReader.UnescapeText(taskInfo.OPFTaskCopyNote);
                                obj_Header.szSubject = itemReader.UnescapeText(taskInfo.OPFTaskCopyName);
                                obj_Header.szDate = itemReader.UnescapeText(taskInfo.OPFTaskCopyDueDateTime);
                                obj_Header.taskInfoData = taskInfo;
                                messageListView.AddObject(obj_Header);
                                messageHeaderList.Add(obj_Header);
                                #region INVOKE
                                if (treeViewFolder.InvokeRequired)
                                {
                                    treeViewFolder.Invoke(new MethodInvoker(delegate
                                    {
                                        labelStatusDetail.Text = obj_Header.szSubject;
                                    }));
                                }
                                else
                                {
                                    labelStatusDetail.Text = obj_Header.szSubject;
                                }
                                #endregion
                            }
                        }
                        #endregion
                    }
                    //for Note
                    else if (oINmessageInfo.messagetype == "note")
                    {
                        #region if N
                        #region INVOKE
                        if (treeViewFolder.InvokeRequired)
                        {
                            treeViewFolder.Invoke(new MethodInvoker(delegate
                            {
                                // Note rows put the creation date in szSubject and the title in
                                // szFrom, and the captions match that swap. szDate holds the
                                // modification date under the "Date" caption.
                                olvColumnSubject.Text = "Note Creation Date";
                                olvColumnFrom.Text = "Note Title";
                                olvColumnDate.Text = "Date";
                            }));
                        }
                        else
                        {
                            olvColumnSubject.Text = "Note Creation Date";
                            olvColumnFrom.Text = "Note Title";
                            olvColumnDate.Text = "Date";
                        }
                        #endregion
                        // A null noteList adds nothing, and each note record becomes one row that
                        // keeps its NoteInfoData for ShowNote.
                        if (oINmessageInfo.noteList != null)
                        {
                            foreach (NoteInfoData noteInfo in oINmessageInfo.noteList)
                            {
                                if (stopListing == true)
                                {
                                    break;
                                }
                                clsMessageHeader obj_Header = new clsMessageHeader();
                                obj_Header.no = fileList.IndexOf(info);
                                obj_Header.Att = false;
                                obj_Header.szTYPE = oINmessageInfo.messagetype;
                                obj_Header.szFrom = itemReader.UnescapeText(noteInfo.OPFNoteCopyTitle);
                                obj_Header.szSubject = itemReader.UnescapeText(noteInfo.OPFNoteCopyCreationDate);
                                obj_Header.szDate = itemReader.UnescapeText(noteInfo.OPFNoteCopyModDate);
                                obj_Header.noteInfoData = noteInfo;
                                messageListView.AddObject(obj_Header);
                                messageHeaderList.Add(obj_Header);
                                #region INVOKE
                                if (treeViewFolder.InvokeRequired)
                                {
                                    treeViewFolder.Invoke(new MethodInvoker(delegate
                                    {
                                        labelStatusDetail.Text = obj_Header.szSubject;
                                    }));
                                }
                                else
                                {
                                    labelStatusDetail.Text = obj_Header.szSubject;
                                }
                                #endregion
                            }
                        }
                        #endregion
                    }
                    // Drops the parsed entry before the next one is read, since its records stay
                    // reachable only through the rows built from them.
                    oINmessageInfo = null;
                }
                catch (Exception ex)
                {
                    // A failure on one entry shows its message with the entry's file name appended
                    // directly, with no separator, and the loop goes on with the next entry. The
                    // box is shown from the worker thread and holds the listing until it is
                    // dismissed.
                    MessageBox.Show(ex.Message + info.FileName);
                }
            }
            #region INVOKE
            // The return after Invoke keeps the direct branch below for the case where the method
            // is already on the UI thread, so the controls are never restored twice.
            if (treeViewFolder.InvokeRequired)
            {
                treeViewFolder.Invoke(new MethodInvoker(delegate
                {
                    btnStop.Visible = false;
                    treeViewFolder.Enabled = true;
                    panelProgress.Visible = false;
                    loadingCircle.Active = false;
                }));
                return;
            }
            btnStop.Visible = false;
            treeViewFolder.Enabled = true;
            panelProgress.Visible = false;
            loadingCircle.Active = false;
            #endregion
        }
        #endregion

        /// <summary>
        /// Deletes every file in folderPath, then, when recursive, each subdirectory the same way,
        /// then the folder itself. Each failed step is swallowed and the next step runs. The result
        /// is false only when the folder is missing or an exception escapes the inner handlers.
        /// True does not mean anything was removed. For example, with recursive false and a
        /// subfolder present, the files go but Directory.Delete fails because the folder is not
        /// empty, and the method still returns true.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                {
                    return false;
                }

                try
                {
                    //first delete all files in the folder
                    string[] files = Directory.GetFiles(folderPath);
                    foreach (string f in files)
                    {
                        try
                        {
                            // A locked or read-only file is skipped, and the folder delete at the
                            // end then fails in silence because the folder is not empty.
                            File.Delete(f);
                        }
                        catch { }
                    }
                }
                catch { }//ignore failures

                //then if we're recursive, delete all that in all subdirectories
                if (recursive)
                {
                    try
                    {
                        string[] dirs = Directory.GetDirectories(folderPath);
                        foreach (string d in dirs)
                        {
                            try
                            {
                                // The nested call's return value is ignored, so a subfolder that
                                // could not be removed does not change this call's result.
                                EraseDirectory(d, recursive);
                            }
                            catch { }//ignore failures
                        }
                    }
                    catch { }//ignore failures
                }

                //finally delete the directory and return status
                try
                {
                    // Directory.Delete without the recursive flag removes only an empty folder,
                    // which is why the files and subfolders are deleted first.
                    Directory.Delete(folderPath);
                }
                catch { }//ignore failures
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the shared fields for the selected tree node. For each source file in turn it
        /// copies the file's name, folder list, temp path, path, folder and file info and extractor
        /// into the form and into itemReader. It then looks for a folder whose tree path matches
        /// the node. The loop stops at the first match, so the fields keep that source file's
        /// values. With no match they end with the last source file's values and selectedFolderPath
        /// stays empty.
        /// </summary>
        private void FindSelectedFolder()
        {
            bool flag = false;
            foreach (sourceFileList list in sourceFileListData)
            {
                if (flag == true)
                {
                    break;
                }
                currentSourceFile = list;
                destinationStoreName = list.FileName;
                folderList = list.FolderList;
                // The chained assignment sets itemReader.WorkingFolder and the form's tempPath to
                // the same value, and the next lines chain folder info, file info and extractor
                // the same way.
                itemReader.WorkingFolder = tempPath = currentSourceFile.tempPath;
                sourceFilePath = currentSourceFile.FilePath;
                
                itemReader.Folders = this.olmfolderInfo = currentSourceFile.olmfolderInfo;
                itemReader.Files = this.olmfileInfo = currentSourceFile.olmfileInfo;
                itemReader.Extractor = this.zipfile = currentSourceFile.zipfile;
                // Cleared here, and the only thing the search sets is selectedFolderPath; an empty
                // value after the loop means no load should start.
                itemsLoaded = false;
                TreeNode selectedNode = this.treeViewFolder.SelectedNode;
                string str = "";
                this.selectedFolderPath = "";
                // SelectedNode is read without a null check. Any exception raised in this method
                // reaches the caller's catch in FolderTree_AfterSelect.
                str = selectedNode.FullPath;
                // Removes the source file's path and a backslash from the node path. If the node
                // is the source file's own node, str becomes empty and that source file is
                // skipped.
                str = str.Replace(currentSourceFile.FilePath + @"\", "");
                if (str != "")
                {
                    foreach (OLMFolderInfo info in currentSourceFile.olmfolderInfo)
                    {
                        string str2 = info.FolderTreePath;
                        // The verbatim strings hold two backslashes, so these remove a prefix such
                        // as Mail followed by a doubled separator before all remaining backslashes
                        // go. For example, a tree path A\B becomes AB.
                        str2 = str2.Replace(@"Mail\\", "");
                        str2 = str2.Replace(@"Notes\\", "");
                        str2 = str2.Replace(@"Calendar\\", "");
                        str2 = str2.Replace(@"\", "");
                        // str loses its backslashes here, so the later replacements with doubled
                        // backslashes can no longer match it. A node path A\B becomes AB and
                        // matches the folder above.
                        str = str.Replace(@"\", "");
                        str = str.Replace(@"Mail\\", "");
                        str = str.Replace(@"Notes\\", "");
                        str = str.Replace(@"Calendar\\", "");
                        if (str == str2)
                        {
                            // A match on a folder whose path contains CollCon\Items still ends the
                            // search but leaves selectedFolderPath empty, so no listing starts for
                            // it.
                            if (!info.FolderPath.Contains(@"CollCon\Items"))
                            {
                                this.selectedFolderPath = info.FolderPath;
                            }
                            flag = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a change of tree selection: selections made before isLoaded is true are ignored.
        /// Otherwise the selected folder is resolved and, when a path was found, a new
        /// BackgroundWorker lists it.
        /// </summary>
        private void FolderTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (isLoaded == false)
                {
                    return;
                }
                else
                {
                    try
                    {
                        // Reset before the search so that the flag reads false while the new
                        // folder is being looked up and listed.
                        this.itemsLoaded = false;
                        FindSelectedFolder();
                        if (this.selectedFolderPath != "")
                        {
                            // listedFolderPath records which folder the worker started below was
                            // asked to list.
                            this.listedFolderPath = this.selectedFolderPath;
                            // A new worker is made on each selection and no completion handler is
                            // attached, because LoadFolderItems_DoWork restores the controls
                            // itself.
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.DoWork += new DoWorkEventHandler(LoadFolderItems_DoWork);
                            worker.RunWorkerAsync();
                        }
                    }
                    catch (Exception f)
                    {
                        MessageBox.Show(f.Message);
                    }
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message);
            }
        }

        #region get TempFile
        /// <summary>
        /// FileMode.Create makes the file or truncates an existing one, and the using block closes
        /// it even when Write throws. Any failure, including a null data array, is written to the
        /// console and gives false.
        /// </summary>
        private bool WriteTempFile(string filePath, byte[] data)
        {
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(data, 0, data.Length);
                }
            }
            catch (Exception ae)
            {
                Console.WriteLine("File Create Error {0}", ae.ToString());
                return false;
            }
            return true;

        }
        #endregion

        /// <summary>
        /// A new converter is made on each call, and its result is returned unchanged.
        /// </summary>
        private string ConvertRtfToHtml(string message)
        {
            MarkupConverter.MarkupConverter1 objmarkupConverter = new MarkupConverter.MarkupConverter1();
            return objmarkupConverter.ConvertRtfToHtml(message);
        }
        #region show the selected item
        /// <summary>
        /// Shows the picked row in the viewer that fits its szTYPE. A type outside the five strings
        /// leaves the viewer as it was.
        /// </summary>
        private void ItemList_SelectionChanged(object sender, EventArgs e)
        {
            // FindSelectedFolder may have switched source files since the rows were listed, so
            // itemReader is pointed at the current folder info and extractor before any viewer
            // reads from the archive.
            itemReader.Folders = olmfolderInfo;
            itemReader.Extractor = zipfile;
            object objTmp = messageListView.SelectedObject;
            // With no row picked nothing is shown, and the viewer keeps its last content.
            if (objTmp == null)
            {
                return;
            }
            // A direct cast: the list receives only clsMessageHeader rows in this file, and any
            // other object would throw here.
            clsMessageHeader obj_Header = (clsMessageHeader)objTmp; 
            //for Mail
            if (obj_Header.szTYPE == "email")
            {

                ShowMail(obj_Header );
            }

            //for Contact
            else if (obj_Header.szTYPE == "contact")
            {
                ShowContactInfo(obj_Header);
            }
            //for Calendar Event
            else if (obj_Header.szTYPE == "appointment")
            {

                fillAppointment(obj_Header);
            }
            //for Task
            else if (obj_Header.szTYPE == "task")
            {

                ShowTask(obj_Header);
            }
            //for Note
            else if (obj_Header.szTYPE == "note")
            {
              
                ShowNote(obj_Header);
            }
        }
        #endregion




        #region for print Note
        /// <summary>
        /// Builds a short HTML fragment from the note's creation date, title and text, writes it to
        /// note.html in tempPath and points webBrowser2 at that file. A row with no NoteInfoData
        /// writes nothing and leaves the browser as it was.
        /// </summary>
        private void ShowNote(clsMessageHeader obj_Header)
        {
            NoteInfoData noteInfo = obj_Header.noteInfoData;
            StringBuilder sb = new StringBuilder();
            string value = "";
            if (noteInfo != null)
            {

                // A field is written only when it is neither null nor empty, and the label is
                // dropped along with it. The outer null test is also covered by IsNullOrEmpty.
                if (noteInfo.OPFNoteCopyCreationDate != null)
                {
                    value = "OPFNoteCopyCreationDate = ";
                    if (!string.IsNullOrEmpty(noteInfo.OPFNoteCopyCreationDate))
                    {
                        // HtmlEncode keeps markup inside the value from being parsed. For example,
                        // a title A&B is written as OPFNoteCopyTitle = A&amp;B<BR>. The <BR> gives
                        // the visible line break, since the AppendLine newline is whitespace in
                        // HTML.
                        value = value + System.Net.WebUtility.HtmlEncode(noteInfo.OPFNoteCopyCreationDate) + "<BR>";
                        sb.Append(value);
                        sb.AppendLine();
                    }
                }
                if (noteInfo.OPFNoteCopyTitle != null)
                {
                    value = "OPFNoteCopyTitle = ";
                    if (!string.IsNullOrEmpty(noteInfo.OPFNoteCopyTitle))
                    {
                        value = value + System.Net.WebUtility.HtmlEncode(noteInfo.OPFNoteCopyTitle) + "<BR>";
                        sb.Append(value);
                        sb.AppendLine();
                    }
                }
                if (noteInfo.OPFNoteCopyText != null)
                {
                    // The <BR> after the label starts the note text on its own line, unlike the
                    // one-line fields above.
                    value = "OPFNoteCopyText = <BR>";
                    if (!string.IsNullOrEmpty(noteInfo.OPFNoteCopyText))
                    {
                        value = value + System.Net.WebUtility.HtmlEncode(noteInfo.OPFNoteCopyText) + "<BR>";
                        sb.Append(value);
                        sb.AppendLine();
                    }
                }

                // The same file name is overwritten on each call, and ShowTask writes to it too,
                // so the file always holds the last item viewed.
                string tmpPath = Path.Combine(this.tempPath, "note.html");
                // StreamWriter on a path replaces any existing file, and the using block closes
                // it, so the browser below reads the finished content.
                using (StreamWriter fileWriter = new StreamWriter(tmpPath))
                {
                    fileWriter.Write(sb.ToString());
                }
                if (System.IO.File.Exists(tmpPath))
                {
                    // Setting Url makes the browser load the local file from disk; it is not given
                    // the HTML as a string.
                    this.webBrowser2.Url = new System.Uri(tmpPath);
                }
            }

        }
        #endregion

        #region for print TASK
        /// <summary>
        /// Renders a task the same way ShowNote renders a note: each of seven fields that is
        /// neither null nor empty becomes an encoded label and value line with &lt;BR&gt;, in a
        /// fixed order from reminder time to priority.
        /// </summary>
        private void ShowTask(clsMessageHeader obj_Header)
        {
            TaskInfoData taskInfo = obj_Header.taskInfoData;

            StringBuilder sb = new StringBuilder();
            string value = "";
            if (taskInfo != null)
            {
                if (taskInfo.OPFTaskCopyReminderTime != null)
                {
                    value = "OPFTaskCopyReminderTime = ";
                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyReminderTime))
                    {
                        value = value + System.Net.WebUtility.HtmlEncode(taskInfo.OPFTaskCopyReminderTime) + "<BR>";
                        sb.Append(value);
                        sb.AppendLine();
                    }
                }
                if (taskInfo.OPFTaskCopyCompletedDateTime != null)
                {
                    value = "OPFTaskCopyCompletedDateTime = ";
                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyCompletedDateTime))
                    {
                        value = value + System.Net.WebUtility.HtmlEncode(taskInfo.OPFTaskCopyCompletedDateTime) + "<BR>";
                        sb.Append(value);
                        sb.AppendLine();
                    }
                }
                if (taskInfo.OPFTaskCopyName != null)
                {
                    value = "OPFTaskCopyName = ";
                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyName))
                    {
                        value = value + System.Net.WebUtility.HtmlEncode(taskInfo.OPFTaskCopyName) + "<BR>";
                        sb.Append(value);
                        sb.AppendLine();
                    }
                }
                if (taskInfo.OPFTaskCopyNote != null)
                {
                    value = "OPFTaskCopyNote = ";
                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyNote))
                    {
                        value = value + System.Net.WebUtility.HtmlEncode(taskInfo.OPFTaskCopyNote) + "<BR>";
                        sb.Append(value);
                        sb.AppendLine();
                    }
                }
                // The plain note is listed as its own line after the formatted note, so a task
                // that has both shows the text twice.
                if (taskInfo.OPFTaskCopyNotePlain != null)
                {
                    value = "OPFTaskCopyNotePlain = ";
                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyNotePlain))
                    {
                        value = value + System.Net.WebUtility.HtmlEncode(taskInfo.OPFTaskCopyNotePlain) + "<BR>";
                        sb.Append(value);
                        sb.AppendLine();
                    }
                }
                if (taskInfo.OPFTaskCopyDueDateTime != null)
                {
                    value = "OPFTaskCopyDueDateTime = ";
                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskCopyDueDateTime))
                    {
                        value = value + System.Net.WebUtility.HtmlEncode(taskInfo.OPFTaskCopyDueDateTime) + "<BR>";
                        sb.Append(value);
                        sb.AppendLine();
                    }
                }
                if (taskInfo.OPFTaskGetPriority != null)
                {
                    value = "OPFTaskGetPriority = ";
                    if (!string.IsNullOrEmpty(taskInfo.OPFTaskGetPriority))
                    {
                        value = value + System.Net.WebUtility.HtmlEncode(taskInfo.OPFTaskGetPriority) + "<BR>";
                        sb.Append(value);
                        sb.AppendLine();
                    }
                }
                // Writes to the same note.html used by ShowNote, replacing whatever note or task
                // was shown before.
                string tmpPath = Path.Combine(this.tempPath, "note.html");
                using (StreamWriter fileWriter = new StreamWriter(tmpPath))
                {
                    fileWriter.Write(sb.ToString());
                }
                // The browser is pointed at the file only if it exists after writing. A row with
                // no TaskInfoData skips all of this and leaves the browser unchanged.
                if (System.IO.File.Exists(tmpPath))
                {
                    this.webBrowser2.Url = new System.Uri(tmpPath);
                }
            }
        }
        #endregion


    }
}
