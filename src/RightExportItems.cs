/*
 * Exports items from an archive, read through an OLM item reader, in one of three ways: into a PST
 * store, as one file per item (MSG, EML, EMLX, HTML, MHTML, VCF or ICS), or into a single MBOX
 * file. The host fills the public properties before showing the form. Export_Load then builds the
 * default list of item indices and the reader from tempPath, olmfileInfo, olmfolderInfo and
 * zipfile. The radio buttons set ExportAs and ExportItemIndex, Browse fixes DestinationPath, and
 * Export runs LoadData on a BackgroundWorker, which sends every control update back through
 * Invoke. For PST output the pstStorage and pstFolder fields are shared: CreatePST opens the
 * store, AddFolder and GetPstFolder walk it, LoadData fills pstFolder, and ReleaseStore disposes
 * it, in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using SevenZip;
using Aspose.Email;
using System.Threading;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Linq;
using Aspose.Email.Mapi;
using System.Globalization;
using Aspose.Email.Storage.Pst;
using Paravit;
using Aspose.Email.Storage.Mbox;
namespace GardaBex
{
    /// <summary>
    /// Most of the form's state comes from outside through the properties below. None of them is
    /// checked when assigned; problems show up only when Export_Load or LoadData reads them.
    /// </summary>
    public class RightExportItems : Form
    {
        /// <summary>
        /// Archive entries. Every value in ExportItemIndex is used as a position in this list, so
        /// the two must describe the same set of items.
        /// </summary>
        List<ArchiveFileInfo> _fileList;
        /// <summary>
        /// Holds one of the Constant.Product format values and selects the branch LoadData takes.
        /// While it is empty, the Export button only closes the form.
        /// </summary>
        string ExportAs = "";
        /// <summary>
        /// Stays empty until Browse sets it. btnExport_Click refuses to start an export while it is
        /// empty, and every output path is built under it.
        /// </summary>
        string DestinationPath = "";
        public List<ArchiveFileInfo> FileList
        {
            get
            {
                return _fileList;
            }
            set
            {
                _fileList = value;
            }
        }
        /// <summary>
        /// Backslash-separated path of the folder whose items are exported. LoadData splits it on
        /// backslashes for PST output and turns it into a subfolder path for file and MBOX output.
        /// </summary>
        string _SelectedFolder;
        public string SelectedFolder
        {
            get
            {
                return _SelectedFolder;
            }
            set
            {
                _SelectedFolder = value;
            }
        }

        /// <summary>
        /// Compared with Constant.ApplicationName.WEBDAV_Exchange. LoadData lowercases it before
        /// comparing; btnExport_Click compares it as stored. When LoadData's comparison fails, each
        /// export loop stops once its counter passes 29.
        /// </summary>
        string _SoftwareAs;
        public string SoftwareAs
        {
            get
            {
                return _SoftwareAs;
            }
            set
            {
                _SoftwareAs = value;
            }
        }

        /// <summary>
        /// Used as the PST file name in getPSTPath. When it is non-empty, CreatePST also uses it as
        /// the store's display name and then adds the predefined folders.
        /// </summary>
        string _DestinationStoreName;
        public string DestinationStoreName
        {
            get
            {
                return _DestinationStoreName;
            }
            set
            {
                _DestinationStoreName = value;
            }
        }

        /// <summary>
        /// Backing field for OLMFilePath. LoadData does nothing at all unless a file exists at this
        /// path.
        /// </summary>
        string _SourceFilePath;
        public string OLMFilePath
        {
            get
            {
                return _SourceFilePath;
            }
            set
            {
                _SourceFilePath = value;
            }
        }

        List<clsFolderList> _FolderList;
        public List<clsFolderList> FolderList
        {
            get
            {
                return _FolderList;
            }
            set
            {
                _FolderList = value;
            }
        }

        List<Aspose.Email.Mapi.MapiMessage> _tempMessageList;
        public List<Aspose.Email.Mapi.MapiMessage> tempMessageList
        {
            get
            {
                return _tempMessageList;
            }
            set
            {
                _tempMessageList = value;
            }
        }

        /// <summary>
        /// Positions in FileList to export, in export order. Export_Load and the option radio
        /// buttons replace the whole list rather than editing it.
        /// </summary>
        List<int> _ExportItemIndex;
        public List<int> ExportItemIndex
        {
            get
            {
                return _ExportItemIndex;
            }
            set
            {
                _ExportItemIndex = value;
            }
        }

        /// <summary>
        /// chkExport_CheckedChanged and rdbEmails_CheckedChanged cast its rows to clsMessageHeader
        /// and read no. Each row object must therefore be of that type, and its no must be a valid
        /// FileList position.
        /// </summary>
        FastObjectListView _objectListView1;
        public FastObjectListView objectListView1
        {
            get
            {
                return _objectListView1;
            }
            set
            {
                _objectListView1 = value;
            }
        }

        /// <summary>
        /// Supplies pd_title, the caption of every message box except the close confirmation.
        /// </summary>
        Product _product;
        public Product pd
        {
            get
            {
                return _product;
            }
            set
            {
                _product = value;
            }
        }

        /// <summary>
        /// olmfolderInfo, olmfileInfo, zipfile and tempPath are copied into olmReader only in
        /// Export_Load. Assigning new values after the form has loaded does not reach the reader.
        /// </summary>
        List<OLMFolderInfo> _olmfolderInfo;
        public List<OLMFolderInfo> olmfolderInfo
        {
            get
            {
                return _olmfolderInfo;
            }
            set
            {
                _olmfolderInfo = value;
            }
        }

        List<OLMFileInfo> _olmfileInfo;
        public List<OLMFileInfo> olmfileInfo
        {
            get
            {
                return _olmfileInfo;
            }
            set
            {
                _olmfileInfo = value;
            }
        }

        SevenZipExtractor _zipfile;
        public SevenZipExtractor zipfile
        {
            get
            {
                return _zipfile;
            }
            set
            {
                _zipfile = value;
            }
        }

        /// <summary>
        /// Besides being the reader's working folder, it is where the MBOX export writes and then
        /// deletes one temporary EML file per email.
        /// </summary>
        string _tempPath;
        public string tempPath
        {
            get
            {
                return _tempPath;
            }
            set
            {
                _tempPath = value;
            }
        }
        string _folderClass;
        public string folderClass
        {
            get
            {
                return _folderClass;
            }
            set
            {
                _folderClass = value;
            }
        }

        /// <summary>
        /// The designer checks exportpst before it attaches that button's handler, so the handler
        /// does not fire for the initial state. Setting PST here gives ExportAs the default that
        /// matches the checked button.
        /// </summary>
        public RightExportItems()
        {
            ExportAs = Constant.Product.PST;
            DestinationPath = "";
            InitializeComponent();
        }
        /// <summary>
        /// Like the other format handlers, it ignores the button's Checked value. CheckedChanged is
        /// raised both when a button is checked and when it is unchecked.
        /// </summary>
        private void exporteml_CheckedChanged(object sender, EventArgs e)
        {
            ExportAs = Constant.Product.EML;
        }
        /// <summary>
        /// Validates the choices, then starts LoadData on a worker thread so the form stays
        /// responsive. If ExportAs is empty, or the button text is not the EXPORT constant, the
        /// form just closes.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Set to 0 when an export starts; btnClose_Click sets it to 1.
                terminateProcess = 0;
                if (ExportAs != "" && btnExport.Text == Constant.ActionButton.EXPORT)
                {
                    if (DestinationPath == "")
                    {
                        MessageBox.Show("Please Select Destination Folder", pd.pd_title);
                        return;
                    }
                    // This only shows a notice and does not return. The export still runs, and the
                    // item cap inside LoadData is what limits it.
                    if (SoftwareAs != Constant.ApplicationName.WEBDAV_Exchange)
                    {
                        MessageBox.Show(Constant.Message.ADVANCE_API_NOT_ALLOWED, pd.pd_title);
                    }
                    try
                    {
                        // The worker is not kept in a field and no progress or completion events
                        // are attached. LoadData updates the form itself through Invoke and shows
                        // its own completion message.
                        System.ComponentModel.BackgroundWorker bw = new System.ComponentModel.BackgroundWorker();
                        bw.DoWork += new System.ComponentModel.DoWorkEventHandler(LoadData);
                        bw.RunWorkerAsync();
                    }
                    catch (Exception ex) { }
                }
                else this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, pd.pd_title);
            }
        }
        /// <summary>
        /// Only read by the close handlers, which suspend it when its state reads as Running. Any
        /// exception there, including from an unassigned thread, is ignored.
        /// </summary>
        Thread exportThread;
        ThreadStart exportThreadStart;
        /// <summary>
        /// Shared PST state. CreatePST sets pstStorage, GetPstFolder sets pstFolder, LoadData adds
        /// items to pstFolder, and ReleaseStore disposes pstStorage after each export, whatever the
        /// format.
        /// </summary>
        Aspose.Email.Storage.Pst.PersonalStorage pstStorage;
        Aspose.Email.Storage.Pst.FolderInfo pstFolder;
        int terminateProcess;
        /// <summary>
        /// Runs on the worker thread. It switches on ExportAs and, for each position in
        /// ExportItemIndex, loads the archive entry with olmReader and converts it by its
        /// messagetype. It then writes the result to the PST folder, to numbered files, or to the
        /// MBOX writer, and finally resets the UI. Exceptions inside the loops stop the remaining
        /// items but still end with the completion message. Exceptions outside them are reported
        /// after the store is released.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // If the source file is missing, the method returns silently. The button stays enabled
            // and no message appears.
            if (File.Exists(OLMFilePath))
            {
                try
                {
                    // Controls belong to the UI thread, so while this runs on the worker every
                    // change goes through Invoke. The else branch repeats the same code so the
                    // method still works if called on the UI thread.
                    if (btnExport.InvokeRequired)
                    {
                        btnExport.Invoke((MethodInvoker)delegate ()
                        {
                            btnExport.Enabled = false;
                            ProgressFrame.Visible = true;
                            loadingCircle1.Active = true;
                        });
                    }
                    else
                    {
                        btnExport.Enabled = false;
                        ProgressFrame.Visible = true;
                        loadingCircle1.Active = true;
                    }

                    // With an empty FileList no format branch runs, and control goes straight to
                    // the completion message.
                    if (FileList.Count > 0)
                    {
                        if (ExportAs == Constant.Product.PST)
                        {
                            // The store must exist before AddFolder and GetPstFolder run, because
                            // both start from pstStorage.RootFolder. getPSTPath picks a file name
                            // that does not clash with an existing one.
                            CreatePST(getPSTPath(DestinationPath), DestinationStoreName);
                            try
                            {
                                // Replace removes each listed segment wherever it occurs in the
                                // path. For example, Mailbox\Inbox\Projects becomes
                                // Mailbox\Projects, so items go into the parent of a well-known
                                // folder rather than into it.
                                string path = SelectedFolder;
                                path = path.Replace(@"\Deleted Items", "");
                                path = path.Replace(@"\Inbox", "");
                                path = path.Replace(@"\Sent Items", "");
                                path = path.Replace(@"\Notes", "");
                                path = path.Replace(@"\Contacts", "");
                                path = path.Replace(@"\Calendar", "");
                                path = path.Replace(@"\Tasks", "");
                                // AddFolder creates the missing segments with folder types
                                // inferred from their names, but it returns the root's path, not a
                                // folder. GetPstFolder therefore walks the same path again to get
                                // the FolderInfo that items are added to.
                                AddFolder(path, "");
                                pstFolder = GetPstFolder(path);
                                try
                                {
                                    int i = 0;
                                    if (progressBar1.InvokeRequired)
                                    {
                                        progressBar1.Invoke((MethodInvoker)delegate ()
                                        {
                                            lblProcess.Text = "";
                                            lblProcess.Text = "Folder : " + path + "\r\n";
                                            lblProcess.Refresh();
                                        });
                                    }
                                    else
                                    {
                                        lblProcess.Text = "";
                                        lblProcess.Text = "Folder : " + path + "\r\n";
                                        lblProcess.Refresh();
                                    }
                                    // The maximum is two more than the number of archive entries:
                                    // 10 entries give 12. Later updates clamp with Math.Min so an
                                    // over-long count cannot throw.
                                    if (progressBar1.InvokeRequired)
                                    {
                                        progressBar1.Invoke((MethodInvoker)delegate ()
                                        {
                                            progressBar1.Maximum = FileList.Count + 2;
                                        });
                                    }
                                    else
                                    {
                                        progressBar1.Maximum = FileList.Count + 2;
                                    }
                                    // Each index must be below FileList.Count, or the lookup
                                    // throws, the catch below runs, and the remaining items are
                                    // skipped.
                                    foreach (int itempos in ExportItemIndex)
                                    {
                                        ArchiveFileInfo item = FileList[itempos];
                                        // Returns the parsed entry. Its messagetype decides the
                                        // branch; contact, appointment, task and note entries each
                                        // carry a list that is exported item by item.
                                        OLMMessageInfo TempMessage = olmReader.LoadMessage(item, item.FileName);

                                        if (TempMessage.messagetype == "email")
                                        {
                                            // The break sits directly in the foreach over
                                            // ExportItemIndex, so it ends the whole export, not
                                            // just this email. With a non-matching SoftwareAs, i
                                            // reaches 30 after 30 emails and the 31st email
                                            // triggers the stop.
                                            if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                            MapiMessage message = olmReader.ConvertMessage(TempMessage);
                                            pstFolder.AddMessage(message);
                                            i++;
                                            if (lblStatus.InvokeRequired)
                                            {
                                                lblStatus.Invoke((MethodInvoker)delegate ()
                                                {
                                                    // Clamped because i counts emails across many
                                                    // entries and can pass the maximum set from
                                                    // FileList.Count.
                                                    progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                                    if (message.Subject != null)
                                                    {
                                                        lblStatus.Text = "File : " + i + " - " + message.Subject + "\r\n";
                                                    }
                                                });
                                            }
                                            else
                                            {
                                                if (message.Subject != null)
                                                {
                                                    lblStatus.Text = "File : " + i + " - " + message.Subject + "\r\n";
                                                }
                                            }
                                        }
                                        else if (TempMessage.messagetype == "contact")
                                        {
                                            // Restarts the count for this contact list. The
                                            // progress bar's maximum is set to the list length
                                            // just below, and the 30-item limit applies to each
                                            // list.
                                            i = 0;
                                            if (TempMessage.ContactInfo != null)
                                            {
                                                if (lblStatus.InvokeRequired)
                                                {
                                                    lblStatus.Invoke((MethodInvoker)delegate ()
                                                    {
                                                        // The bar now measures this contact list. Later
                                                        // branches that reuse it clamp against whatever
                                                        // maximum was set last.
                                                        progressBar1.Maximum = TempMessage.ContactInfo.Count;
                                                    });
                                                }
                                                else
                                                {
                                                    progressBar1.Maximum = TempMessage.ContactInfo.Count;
                                                }
                                                foreach (ContactInfoData ContactItem in TempMessage.ContactInfo)
                                                {
                                                    // Here break leaves only this contact list; the
                                                    // outer loop goes on with the next archive entry.
                                                    // The appointment, task and note branches behave the
                                                    // same way.
                                                    if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                                    Aspose.Email.Mapi.MapiContact message = olmReader.ConvertContact(ContactItem);
                                                    pstFolder.AddMapiMessageItem(message);
                                                    i++;
                                                    if (lblStatus.InvokeRequired)
                                                    {
                                                        lblStatus.Invoke((MethodInvoker)delegate ()
                                                        {
                                                            // No clamp is needed, because i counts contacts from
                                                            // this list and the maximum equals its length.
                                                            progressBar1.Value = i;
                                                            lblStatus.Text = "File : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                        });
                                                    }
                                                    else
                                                    {
                                                        progressBar1.Value = i;
                                                        lblStatus.Text = "File : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                    }
                                                }
                                            }
                                        }
                                        else if (TempMessage.messagetype == "appointment")
                                        {
                                            // The count restarts, but the maximum is not changed.
                                            // It may still be FileList.Count + 2 or the length of
                                            // an earlier contact list, hence the Math.Min below.
                                            i = 0;
                                            if (TempMessage.appointmentList != null)
                                            {
                                                foreach (AppointmentInfoData ApptItem in TempMessage.appointmentList)
                                                {
                                                    if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                                    Aspose.Email.Mapi.MapiCalendar message = olmReader.ConvertAppointment(ApptItem);
                                                    pstFolder.AddMapiMessageItem(message);
                                                    i++;
                                                    if (lblStatus.InvokeRequired)
                                                    {
                                                        lblStatus.Invoke((MethodInvoker)delegate ()
                                                        {
                                                            progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                                            lblStatus.Text = "Appointment : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                        });
                                                    }
                                                    else
                                                    {
                                                        progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                                        lblStatus.Text = "Appointment : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                    }
                                                }
                                            }
                                        }
                                        else if (TempMessage.messagetype == "task")
                                        {
                                            i = 0;
                                            if (TempMessage.taskList != null)
                                            {
                                                foreach (TaskInfoData TaskItem in TempMessage.taskList)
                                                {
                                                    if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                                    Aspose.Email.Mapi.MapiTask message = olmReader.ConvertTask(TaskItem);
                                                    pstFolder.AddMapiMessageItem(message);
                                                    i++;
                                                    if (lblStatus.InvokeRequired)
                                                    {
                                                        lblStatus.Invoke((MethodInvoker)delegate ()
                                                        {
                                                            progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                                            lblStatus.Text = "Task : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                        });
                                                    }
                                                    else
                                                    {
                                                        progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                                        lblStatus.Text = "Task : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                    }
                                                }
                                            }
                                        }
                                        else if (TempMessage.messagetype == "note")
                                        {
                                            i = 0;
                                            if (TempMessage.noteList != null)
                                            {
                                                foreach (NoteInfoData NoteItem in TempMessage.noteList)
                                                {
                                                    if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                                    Aspose.Email.Mapi.MapiNote message = olmReader.ConvertNote(NoteItem);
                                                    pstFolder.AddMapiMessageItem(message);
                                                    i++;
                                                    if (lblStatus.InvokeRequired)
                                                    {
                                                        lblStatus.Invoke((MethodInvoker)delegate ()
                                                        {
                                                            progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                                            lblStatus.Text = "Notes : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                        });
                                                    }
                                                    else
                                                    {
                                                        progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                                        lblStatus.Text = "Notes : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                    }
                                                }
                                            }
                                        }
                                        // Drops the parsed entry, with its lists, before the next
                                        // one is loaded.
                                        TempMessage = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception ends the remaining items. The message is shown
                                    // on the UI thread, and then execution falls through to the
                                    // completion block.
                                    btnExport.Invoke((MethodInvoker)delegate ()
                                    {
                                        MessageBox.Show(ex.Message, pd.pd_title);
                                    });
                                }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        else if (ExportAs == Constant.Product.MSG || ExportAs == Constant.Product.VCF || ExportAs == Constant.Product.ICS || ExportAs == Constant.Product.EML || ExportAs == Constant.Product.EMLX || ExportAs == Constant.Product.HTML || ExportAs == Constant.Product.MHTML)
                        {
                            try
                            {
                                string path = SelectedFolder;
                                path = path.Replace(@"\Deleted Items", "");
                                path = path.Replace(@"\Inbox", "");
                                path = path.Replace(@"\Sent Items", "");
                                path = path.Replace(@"\Notes", "");
                                path = path.Replace(@"\Contacts", "");
                                path = path.Replace(@"\Calendar", "");
                                path = path.Replace(@"\Tasks", "");
                                // Builds the target folder under DestinationPath. CleanFolderName
                                // drops characters not allowed in file names, and spaces. For
                                // example, My Mail\Archive becomes MyMail\Archive, and each
                                // backslash becomes the platform separator.
                                string exportFolder = DestinationPath + System.IO.Path.DirectorySeparatorChar + CleanFolderName(path).Replace('\\', System.IO.Path.DirectorySeparatorChar);
                                // Creates every missing level and does nothing when the folder
                                // already exists.
                                Directory.CreateDirectory(exportFolder);
                                try
                                {
                                    int i = 0;
                                    // Shared by all item types, so names are 0, 1, 2 and so on in
                                    // the order items are written. With MSG selected, two emails
                                    // and then three contacts give 0.msg to 4.msg. The number
                                    // grows only when a file is actually saved.
                                    int fileNumber = 0;
                                    if (progressBar1.InvokeRequired)
                                    {
                                        progressBar1.Invoke((MethodInvoker)delegate ()
                                        {
                                            lblProcess.Text = "";
                                            lblProcess.Text = "Folder : " + path + "\r\n";
                                            lblProcess.Refresh();
                                        });
                                    }
                                    else
                                    {
                                        lblProcess.Text = "";
                                        lblProcess.Text = "Folder : " + path + "\r\n";
                                        lblProcess.Refresh();
                                    }
                                    if (progressBar1.InvokeRequired)
                                    {
                                        progressBar1.Invoke((MethodInvoker)delegate ()
                                        {
                                            progressBar1.Maximum = FileList.Count + 2;
                                        });
                                    }
                                    else
                                    {
                                        progressBar1.Maximum = FileList.Count + 2;
                                    }
                                    foreach (int itempos in ExportItemIndex)
                                    {
                                        ArchiveFileInfo item = FileList[itempos];
                                        OLMMessageInfo TempMessage = olmReader.LoadMessage(item, item.FileName);

                                        if (TempMessage.messagetype == "email")
                                        {
                                            if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                            MapiMessage message = olmReader.ConvertMessage(TempMessage);
                                            // Only these five formats save an email. With VCF or
                                            // ICS selected the email is converted but nothing is
                                            // written, and i does not grow, so emails never reach
                                            // the cap.
                                            if (ExportAs == Constant.Product.MSG)
                                            {
                                                message.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".msg");
                                                i++;
                                            }
                                            else if (ExportAs == Constant.Product.EML)
                                            {
                                                message.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".eml", Aspose.Email.SaveOptions.DefaultEml);
                                                i++;
                                            }
                                            else if (ExportAs == Constant.Product.EMLX)
                                            {
                                                message.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".emlx", Aspose.Email.SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                                i++;
                                            }
                                            else if (ExportAs == Constant.Product.HTML)
                                            {
                                                message.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".html", Aspose.Email.SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                                                i++;
                                            }
                                            else if (ExportAs == Constant.Product.MHTML)
                                            {
                                                message.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".mhtml", Aspose.Email.SaveOptions.CreateSaveOptions(MailMessageSaveType.MHtmlFormat));
                                                i++;
                                            }
                                            if (lblStatus.InvokeRequired)
                                            {
                                                lblStatus.Invoke((MethodInvoker)delegate ()
                                                {
                                                    progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                                    if (message.Subject != null)
                                                    {
                                                        lblStatus.Text = "File : " + i + " - " + message.Subject + "\r\n";
                                                    }
                                                });
                                            }
                                            else
                                            {
                                                if (message.Subject != null)
                                                {
                                                    lblStatus.Text = "File : " + i + " - " + message.Subject + "\r\n";
                                                }
                                            }
                                        }
                                        else if (TempMessage.messagetype == "contact")
                                        {
                                            if (TempMessage.ContactInfo != null)
                                            {
                                                if (lblStatus.InvokeRequired)
                                                {
                                                    lblStatus.Invoke((MethodInvoker)delegate ()
                                                    {
                                                        progressBar1.Maximum = TempMessage.ContactInfo.Count;
                                                    });
                                                }
                                                else
                                                {
                                                    progressBar1.Maximum = TempMessage.ContactInfo.Count;
                                                }
                                                // Only the contact branch restarts the count here.
                                                // Appointments, tasks and notes keep counting from
                                                // earlier items, so the 30-item limit is shared
                                                // across them.
                                                i = 0;
                                                foreach (ContactInfoData ContactItem in TempMessage.ContactInfo)
                                                {
                                                    if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                                    Aspose.Email.Mapi.MapiContact message = olmReader.ConvertContact(ContactItem);
                                                    // A contact is written only for MSG or VCF; with any
                                                    // other format it is converted and skipped.
                                                    if (ExportAs == Constant.Product.MSG)
                                                    {
                                                        message.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".msg", ContactSaveFormat.Msg);
                                                        i++;
                                                    }
                                                    else if (ExportAs == Constant.Product.VCF)
                                                    {
                                                        message.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".vcf", ContactSaveFormat.VCard);
                                                        i++;
                                                    }
                                                    if (lblStatus.InvokeRequired)
                                                    {
                                                        lblStatus.Invoke((MethodInvoker)delegate ()
                                                        {
                                                            // Errors in the status update are swallowed so that
                                                            // one item cannot stop the export. Examples are a
                                                            // null Subject, or a value above the bar's maximum
                                                            // when i has not been restarted.
                                                            try
                                                            {
                                                                progressBar1.Value = i;
                                                                lblStatus.Text = "File : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                            }
                                                            catch { }
                                                        });
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            progressBar1.Value = i;
                                                            lblStatus.Text = "File : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                        }
                                        else if (TempMessage.messagetype == "appointment")
                                        {
                                            // The count is not restarted, so i continues from the
                                            // items before. The limit check below can end this
                                            // list as soon as it starts if earlier items already
                                            // passed 29.
                                            if (TempMessage.appointmentList != null)
                                            {
                                                foreach (AppointmentInfoData ApptItem in TempMessage.appointmentList)
                                                {
                                                    if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                                    Aspose.Email.Mapi.MapiCalendar message = olmReader.ConvertAppointment(ApptItem);
                                                    // An appointment is written only for MSG or ICS;
                                                    // other formats skip it, but the status still
                                                    // updates.
                                                    if (ExportAs == Constant.Product.MSG)
                                                    {
                                                        message.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".msg", Aspose.Email.Calendar.AppointmentSaveFormat.Msg);
                                                        i++;
                                                    }
                                                    else if (ExportAs == Constant.Product.ICS)
                                                    {
                                                        message.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".ics", Aspose.Email.Calendar.AppointmentSaveFormat.Ics);
                                                        i++;
                                                    }
                                                    if (lblStatus.InvokeRequired)
                                                    {
                                                        lblStatus.Invoke((MethodInvoker)delegate ()
                                                        {
                                                            try
                                                            {
                                                                progressBar1.Value = i;
                                                                lblStatus.Text = "File : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                            }
                                                            catch { }
                                                        });
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            progressBar1.Value = i;
                                                            lblStatus.Text = "File : " + i + " - " + message.Subject.ToString() + "\r\n";
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                        }
                                        else if (TempMessage.messagetype == "task")
                                        {
                                            if (TempMessage.taskList != null)
                                            {
                                                foreach (TaskInfoData TaskItem in TempMessage.taskList)
                                                {
                                                    if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                                    Aspose.Email.Mapi.MapiTask task = olmReader.ConvertTask(TaskItem);
                                                    // Tasks have only an MSG form. For every other
                                                    // format the task is converted, nothing is written,
                                                    // and i stays the same.
                                                    if (ExportAs == Constant.Product.MSG)
                                                    {
                                                        task.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".msg", TaskSaveFormat.Msg);
                                                        i++;
                                                    }
                                                    if (lblStatus.InvokeRequired)
                                                    {
                                                        lblStatus.Invoke((MethodInvoker)delegate ()
                                                        {
                                                            try
                                                            {
                                                                progressBar1.Value = i;
                                                                lblStatus.Text = "Task Exported : " + i.ToString();
                                                            }
                                                            catch { }
                                                        });
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            progressBar1.Value = i;
                                                            lblStatus.Text = "Task Exported : " + i.ToString();
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                        }
                                        else if (TempMessage.messagetype == "note" && TempMessage.noteList != null)
                                        {
                                            foreach (NoteInfoData NoteItem in TempMessage.noteList)
                                            {
                                                if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                                Aspose.Email.Mapi.MapiNote note = olmReader.ConvertNote(NoteItem);
                                                // Notes, like tasks, are saved only when MSG is
                                                // selected.
                                                if (ExportAs == Constant.Product.MSG)
                                                {
                                                    note.Save(exportFolder + System.IO.Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".msg", NoteSaveFormat.Msg);
                                                    i++;
                                                }
                                                if (lblStatus.InvokeRequired)
                                                {
                                                    lblStatus.Invoke((MethodInvoker)delegate ()
                                                    {
                                                        try
                                                        {
                                                            progressBar1.Value = i;
                                                            lblStatus.Text = "Notes Exported : " + i.ToString();
                                                        }
                                                        catch { }
                                                    });
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        progressBar1.Value = i;
                                                        lblStatus.Text = "Notes Exported : " + i.ToString();
                                                    }
                                                    catch { }
                                                }
                                            }
                                        }
                                        TempMessage = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    btnExport.Invoke((MethodInvoker)delegate ()
                                    {
                                        MessageBox.Show(ex.Message, pd.pd_title);
                                    });
                                }
                                try
                                {
                                    // Counts files in the whole tree. If the export wrote nothing,
                                    // for example contacts with EML selected, the folder created
                                    // above is removed again.
                                    int fileCount = Directory.GetFiles(exportFolder, "*", SearchOption.AllDirectories).Length;
                                    if (fileCount == 0 && Directory.Exists(exportFolder))
                                    {
                                        // This non-recursive Delete throws if subfolders remain,
                                        // and the empty catch ignores that.
                                        Directory.Delete(exportFolder);
                                    }
                                }
                                catch { }
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                        else if (ExportAs == Constant.Product.MBOX)
                        {
                            try
                            {
                                string path = SelectedFolder;
                                path = path.Replace(@"\Deleted Items", "");
                                path = path.Replace(@"\Inbox", "");
                                path = path.Replace(@"\Sent Items", "");
                                path = path.Replace(@"\Notes", "");
                                path = path.Replace(@"\Contacts", "");
                                path = path.Replace(@"\Calendar", "");
                                path = path.Replace(@"\Tasks", "");
                                // Unlike the file export, the path is not passed through
                                // CleanFolderName. For example, Mailbox\Archive gives the folder
                                // DestinationPath\Mailbox\Archive and the file Archive.mbox inside
                                // it.
                                string mboxFolder = DestinationPath + System.IO.Path.DirectorySeparatorChar + path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
                                Directory.CreateDirectory(mboxFolder);
                                string folderName = new DirectoryInfo(mboxFolder).Name;
                                string mboxFile = mboxFolder + System.IO.Path.DirectorySeparatorChar + folderName + ".mbox";
                                // Opens one writer for the whole selection. It must be disposed,
                                // as below, for the MBOX file to be complete.
                                MboxStorageWriter mboxWriter = new MboxrdStorageWriter(mboxFile, false);
                                try
                                {
                                    int i = 0;
                                    if (progressBar1.InvokeRequired)
                                    {
                                        progressBar1.Invoke((MethodInvoker)delegate ()
                                        {
                                            lblProcess.Text = "";
                                            lblProcess.Text = "Folder : " + path + "\r\n";
                                            lblProcess.Refresh();
                                        });
                                    }
                                    else
                                    {
                                        lblProcess.Text = "";
                                        lblProcess.Text = "Folder : " + path + "\r\n";
                                        lblProcess.Refresh();
                                    }
                                    if (progressBar1.InvokeRequired)
                                    {
                                        progressBar1.Invoke((MethodInvoker)delegate ()
                                        {
                                            progressBar1.Maximum = FileList.Count + 2;
                                        });
                                    }
                                    else
                                    {
                                        progressBar1.Maximum = FileList.Count + 2;
                                    }
                                    foreach (int itempos in ExportItemIndex)
                                    {
                                        ArchiveFileInfo item = FileList[itempos];
                                        OLMMessageInfo TempMessage = olmReader.LoadMessage(item, item.FileName);

                                        // Only emails reach the MBOX file. Entries of every other
                                        // type are loaded and then dropped.
                                        if (TempMessage.messagetype == "email")
                                        {
                                            if (SoftwareAs.ToLower() != Constant.ApplicationName.WEBDAV_Exchange && i > 29) break;

                                            try
                                            {
                                                MapiMessage message = olmReader.ConvertMessage(TempMessage);
                                                // The message passes through a temporary EML file
                                                // because the writer takes a MailMessage while the
                                                // reader yields a MapiMessage. The file name comes
                                                // from i, which grows only on success, so after a
                                                // failure the next email reuses the same name and
                                                // overwrites any leftover file.
                                                string tempFile = tempPath + "\\" + i.ToString() + ".eml";
                                                message.Save(tempFile, Aspose.Email.SaveOptions.DefaultEml);
                                                mboxWriter.WriteMessage(MailMessage.Load(tempFile));
                                                File.Delete(tempFile);
                                                i++;
                                                if (lblStatus.InvokeRequired)
                                                {
                                                    lblStatus.Invoke((MethodInvoker)delegate ()
                                                    {
                                                        progressBar1.Value = i;
                                                        if (message.Subject != null)
                                                        {
                                                            lblStatus.Text = "File : " + i + " - " + message.Subject + "\r\n";
                                                        }
                                                    });
                                                }
                                                else
                                                {
                                                    if (message.Subject != null)
                                                    {
                                                        lblStatus.Text = "File : " + i + " - " + message.Subject + "\r\n";
                                                    }
                                                }
                                            }
                                            catch { }
                                        }
                                        TempMessage = null;
                                    }
                                }
                                catch (Exception ex) { }
                                // Reached even after an error in the loop, because the try just
                                // above catches everything. It is skipped only if building the
                                // folder or the writer failed.
                                mboxWriter.Dispose();
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                    // Runs whether or not the branch above succeeded. It re-enables the form,
                    // clears the progress display and reports completion.
                    if (btnExport.InvokeRequired)
                    {
                        btnExport.Invoke((MethodInvoker)delegate ()
                        {
                            btnExport.Enabled = true;
                            progressBar1.Value = 0;
                            lblProcess.Text = "";
                            ProgressFrame.Visible = false;
                            loadingCircle1.Active = false;
                            lblStatus.Text = "Export Completed";
                            MessageBox.Show("Export Completed", pd.pd_title);
                            // Passing a folder path to Process.Start asks the shell to open it.
                            // Any failure is ignored so the export still counts as finished.
                            try { System.Diagnostics.Process.Start(DestinationPath); } catch { }
                        });
                    }
                    else
                    {
                        btnExport.Enabled = true;
                        progressBar1.Value = 0;
                        lblProcess.Text = "";
                        ProgressFrame.Visible = false;
                        loadingCircle1.Active = false;
                        lblStatus.Text = "Export Completed";
                        MessageBox.Show("Export Completed", pd.pd_title);
                        try { System.Diagnostics.Process.Start(DestinationPath); } catch { }
                    }
                    // Called for every format. When no PST was opened, or the store was already
                    // disposed, the exception it raises is swallowed inside ReleaseStore.
                    ReleaseStore();
                }
                catch (Exception ex2)
                {
                    // The store is released before the UI is reset, so a failed PST export does
                    // not keep the file open.
                    ReleaseStore();
                    btnExport.Invoke((MethodInvoker)delegate ()
                    {
                        btnExport.Enabled = true;
                        progressBar1.Value = 0;
                        lblProcess.Text = "";
                        ProgressFrame.Visible = false;
                        loadingCircle1.Active = false;
                        MessageBox.Show(ex2.Message, pd.pd_title);
                    });
                }
            }
        }

        /// <summary>
        /// Removes characters that cannot appear in folder names, along with spaces, but keeps
        /// backslashes so the path still has its levels. For example, Sales: Q1? becomes SalesQ1.
        /// </summary>
        string CleanFolderName(string folderName)
        {
            folderName = folderName.Replace(":", "");
            folderName = folderName.Replace("<", "");
            folderName = folderName.Replace(">", "");
            folderName = folderName.Replace(":", "");
            folderName = folderName.Replace("\"", "");
            folderName = folderName.Replace("/", "");
            folderName = folderName.Replace("|", "");
            folderName = folderName.Replace("?", "");
            folderName = folderName.Replace("*", "");
            return folderName.Replace(" ", string.Empty);
        }
        /// <summary>
        /// Writes the array to a new file, replacing any existing one. Any exception is printed to
        /// the console and turned into false.
        /// </summary>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            try
            {
                System.IO.FileStream _FileStream =
                   new System.IO.FileStream(_FileName, System.IO.FileMode.Create,
                                            System.IO.FileAccess.Write);
                // Writes a block of bytes to this stream using data from
                // a byte array.
                _FileStream.Write(_ByteArray, 0, _ByteArray.Length);

                // close file stream
                _FileStream.Close();

                return true;
            }
            catch (Exception _Exception)
            {
                Console.WriteLine("Exception caught in process: {0}",
                                  _Exception.ToString());
            }

            // error occured, return false
            return false;
        }

        /// <summary>
        /// Walks folderPath from the root one segment at a time and reuses a subfolder whose
        /// DisplayName matches. A missing segment is created with AddSubFolder and no folder type.
        /// Failures inside a segment are ignored, leaving the walk at the parent. The folder
        /// reached is stored in pstFolder and also returned.
        /// </summary>
        Aspose.Email.Storage.Pst.FolderInfo GetPstFolder(string folderPath)
        {
            try
            {
                string[] folderNames = folderPath.Split('\\');
                Aspose.Email.Storage.Pst.FolderInfo folderInfo = null;
                folderInfo = pstStorage.RootFolder;
                IEnumerable<Aspose.Email.Storage.Pst.FolderInfo> _folderEnumerate;
                bool checkFolder;
                foreach (string folderName in folderNames)
                {
                    if (pstStorage != null)
                    {
                        try
                        {
                            _folderEnumerate = folderInfo.EnumerateFolders();
                            checkFolder = false;
                            foreach (Aspose.Email.Storage.Pst.FolderInfo _innerFolder in _folderEnumerate)
                            {
                                // The loop does not stop at the first match, so if two subfolders
                                // share a name, the last one enumerated is used.
                                if (_innerFolder.DisplayName == folderName)
                                {
                                    checkFolder = true;
                                    folderInfo = _innerFolder;
                                }
                            }
                            if (!checkFolder)
                            {
                                folderInfo = folderInfo.AddSubFolder(folderName);
                            }
                        }
                        catch { }
                    }
                }
                pstFolder = folderInfo;
            }
            catch { }
            // If the walk failed before the assignment above, for example because no store is
            // open, the previous pstFolder value is returned.
            return pstFolder;
        }

        /// <summary>
        /// Creates a Unicode PST when nothing exists at Path; otherwise it opens the existing file.
        /// The resulting store stays in pstStorage until ReleaseStore disposes it.
        /// </summary>
        public void CreatePST(string Path, string PSTStoreName)
        {
            if (!File.Exists(Path))
            {
                pstStorage = Aspose.Email.Storage.Pst.PersonalStorage.Create(Path, Aspose.Email.Storage.Pst.FileFormatVersion.Unicode);
            }
            else
            {
                pstStorage = Aspose.Email.Storage.Pst.PersonalStorage.FromFile(Path, true);
            }
            // With an empty store name the store is neither renamed nor given the predefined
            // folders.
            if (PSTStoreName != "")
            {
                pstStorage.Store.ChangeDisplayName(PSTStoreName);

                // All seven folders share one try, so the first failure skips every folder after
                // it.
                try
                {
                    pstStorage.CreatePredefinedFolder("Deleted Items", Aspose.Email.Storage.Pst.StandardIpmFolder.DeletedItems);
                    pstStorage.CreatePredefinedFolder("Contacts", Aspose.Email.Storage.Pst.StandardIpmFolder.Contacts);
                    pstStorage.CreatePredefinedFolder("Calendar", Aspose.Email.Storage.Pst.StandardIpmFolder.Appointment);
                    pstStorage.CreatePredefinedFolder("Inbox", Aspose.Email.Storage.Pst.StandardIpmFolder.Inbox);
                    pstStorage.CreatePredefinedFolder("Sent Items", Aspose.Email.Storage.Pst.StandardIpmFolder.SentItems);
                    pstStorage.CreatePredefinedFolder("Journal", Aspose.Email.Storage.Pst.StandardIpmFolder.Journal);
                    pstStorage.CreatePredefinedFolder("Note", Aspose.Email.Storage.Pst.StandardIpmFolder.Notes);
                }
                catch { }
            }
        }
        /// <summary>
        /// Disposes the current store. A null store or a second dispose raises an exception that is
        /// caught here.
        /// </summary>
        public void ReleaseStore()
        {
            try
            {
                pstStorage.Dispose();
            }
            catch { }
        }
        /// <summary>
        /// First normalizes FolderType. Then it walks the backslash-separated path from the root,
        /// reusing folders matched by display name and creating missing ones with AddSubFolder and
        /// a folder type. It returns the root folder's full path, not the folder it created, so
        /// callers must look the folder up again.
        /// </summary>
        public string AddFolder(string folderPath, string FolderType)
        {
            string[] folderPathArray = folderPath.Split('\\');

            // Maps the caller's type names onto the Constant.FolderTypes values. Note the case:
            // Appointment with a capital maps to ANY_TYPE, while appointment maps to APPOINTMENT.
            // Unknown names pass through unchanged.
            if (FolderType == "deleteditem" || FolderType == "item" || FolderType == "Appointment")
            {
                FolderType = Constant.FolderTypes.ANY_TYPE;
            }
            else if (FolderType == "appointment" || FolderType == Constant.FolderTypes.APPOINTMENT)
            {
                FolderType = Constant.FolderTypes.APPOINTMENT;
            }
            else if (FolderType == "task" || FolderType == "Task")
            {
                FolderType = Constant.FolderTypes.TASK;
            }
            else if (FolderType == "Notes" || FolderType == "Note")
            {
                FolderType = Constant.FolderTypes.NOTE;
            }
            else if (FolderType == "contact" || FolderType == "Contact")
            {
                FolderType = Constant.FolderTypes.CONTACT;
            }
            Aspose.Email.Storage.Pst.FolderInfo folderInfo = null;
            folderInfo = pstStorage.RootFolder;

            IEnumerable<Aspose.Email.Storage.Pst.FolderInfo> _folderEnumerate;
            bool checkFolder;
            foreach (string folderName in folderPathArray)
            {
                if (pstStorage != null)
                {
                    try
                    {
                        _folderEnumerate = folderInfo.EnumerateFolders();
                        checkFolder = false;
                        foreach (Aspose.Email.Storage.Pst.FolderInfo _innerFolder in _folderEnumerate)
                        {
                            if (_innerFolder.DisplayName == folderName)
                            {
                                checkFolder = true;
                                folderInfo = _innerFolder;
                            }
                        }
                        if (!checkFolder)
                        {
                            // The type is inferred only while FolderType is empty, from the first
                            // segment that has to be created. After that it sticks: for A\Calendar
                            // where both are new, A gets ANY_TYPE and Calendar also gets ANY_TYPE.
                            if (FolderType == "")
                            {
                                if (folderName == "Inbox")
                                {
                                    FolderType = Constant.FolderTypes.ANY_TYPE;
                                }
                                else if (folderName == "Contacts")
                                {
                                    FolderType = Constant.FolderTypes.CONTACT;
                                }
                                else if (folderName == Constant.FolderTypes.CONTACT)
                                {
                                    FolderType = Constant.FolderTypes.CONTACT;
                                }
                                else if (folderName == "Deleted Items")
                                {
                                    FolderType = Constant.FolderTypes.ANY_TYPE;
                                }
                                else if (folderName == "Calendar")
                                {
                                    FolderType = Constant.FolderTypes.APPOINTMENT;
                                }
                                else if (folderName == "Notes")
                                {
                                    FolderType = Constant.FolderTypes.NOTE;
                                }
                                else if (folderName == "Tasks")
                                {
                                    FolderType = Constant.FolderTypes.TASK;
                                }
                                else
                                {
                                    FolderType = Constant.FolderTypes.ANY_TYPE;
                                }
                            }
                            // After a failure the walk stays on the parent, so the next segment is
                            // looked up or created one level too high.
                            folderInfo = folderInfo.AddSubFolder(folderName, FolderType);
                        }
                    }
                    catch { }
                }
            }
            return pstStorage.RootFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Turns HTML into plain text with a fixed chain of regular expressions. It removes head,
        /// script and style blocks, turns block tags into line breaks, strips the other tags,
        /// decodes a few entities, and then tidies whitespace. The order matters: each step relies
        /// on the form the earlier ones leave behind.
        /// </summary>
        public static string ConvertHtmlToText(string source)
        {
            // Line breaks become spaces first, so the later .* patterns can match across what were
            // separate lines; without RegexOptions.Singleline a dot does not match a newline.
            string result = source.Replace("\r", " ");
            result = result.Replace("\n", " ");
            result = result.Replace("\t", string.Empty);

            // Collapses runs of spaces to one, so the tag patterns below only need to allow for
            // single spaces.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"( )+", " ");

            // Tags are first rewritten to a bare form and then matched by it. The .* match is
            // greedy, so everything from the first opening tag to the last closing tag is removed,
            // including any text between separate blocks.
            result = System.Text.RegularExpressions.Regex.Replace(result, @"<( )*head([^>])*>", "<head>",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result, @"(<( )*(/)( )*head( )*>)", "</head>",
                                       System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  "(<head>).*(</head>)", string.Empty,
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result, @"<( )*script([^>])*>", "<script>",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result, @"(<( )*(/)( )*script( )*>)", "</script>",
                                                    System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"(<script>).*(</script>)", string.Empty,
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result, @"<( )*style([^>])*>", "<style>",
                                                                 System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result, @"(<( )*(/)( )*style( )*>)", "</style>",
                                       System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  "(<style>).*(</style>)", string.Empty,
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // br, li, div, tr and p openings become CRLF pairs. These are the only line breaks
            // left after the first step.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"<( )*br( )*>", "\r\n",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"<( )*br( )*/>", "\r\n",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"<( )*li( )*>", "\r\n",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"<( )*div([^>])*>", "\r\n",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"<( )*tr([^>])*>", "\r\n",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"<( )*p([^>])*>", "\r\n",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Removes every remaining tag. This must come after the block tags above have been
            // turned into breaks.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"<[^>]*>", string.Empty,
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Decodes a fixed set of named entities. It runs after tag stripping, so a decoded
            // &lt; is not removed as if it were a tag.
            result = System.Text.RegularExpressions.Regex.Replace(result, @"&nbsp;", " ",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"&bull;", " * ",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"&lsaquo;", "<",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"&rsaquo;", ">",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"&trade;", "(tm)",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"&frasl;", "/",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"&lt;", "<",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"&gt;", ">",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"&copy;", "(c)",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"&reg;", "(r)",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Removes any other entity with 2 to 6 characters between the ampersand and the
            // semicolon. For example, &amp; disappears entirely rather than becoming an ampersand.
            result = System.Text.RegularExpressions.Regex.Replace(result,
                                                                  @"&(.{2,6});", string.Empty,
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Removes spaces trapped between breaks and tabs, and collapses tab-only lines, so the
            // loop below sees plain runs.
            result = System.Text.RegularExpressions.Regex.Replace(result, @"(\r\n)( )+(\r\n)", "\r\n",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"(\t)( )+(\t)", "\t\t",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"(\t)( )+(\r\n)", "\t\r\n",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"(\r\n)( )+(\t)", "\r\n\t",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"(\r\n)(\t)+(\r\n)", "\r\n",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result = System.Text.RegularExpressions.Regex.Replace(result, @"(\r\n)(\t)+", "\r\n\t",
                                                                  System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Each pass replaces the current patterns and then makes them one character longer.
            // Only the first pass looks for exactly three CRLF pairs. For tabs, seven tabs become
            // six on the first pass (five become four) and four on the second (six become four).
            string breaks = "\r\n\r\n\r\n";
            string tabs = "\t\t\t\t\t";
            // The bound is re-read on every pass, so it shrinks as the replacements shorten the
            // text.
            for (int ich = 0; ich < result.Length; ich++)
            {
                result = result.Replace(breaks, "\r\n");
                result = result.Replace(tabs, "\t\t\t\t");

                breaks = breaks + "\r";
                tabs = tabs + "\t";
            }

            return result;
        }

        /// <summary>
        /// Replaces each run of characters other than ASCII letters, digits, underscore and dot
        /// with one space. For example, a@#b becomes a b.
        /// </summary>
        public string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, "[^a-zA-Z0-9_.]+", " ", RegexOptions.Compiled);
        }

        /// <summary>
        /// Depth-first search by FullPath that returns the first match in tree order, or null.
        /// Because FullPath uses the tree's PathSeparator, path must be written with that
        /// separator.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            TreeNode node = null;
            foreach (TreeNode n in nodes)
            {
                if (n.FullPath == path)
                    return n;

                if (n.Nodes.Count > 0)
                    node = GetNodeFromPath(n.Nodes, path);
                if (node != null) return node;
            }
            return null;
        }
        /// <summary>
        /// Creates a fresh Export_ subfolder under the chosen folder for every browse, so repeated
        /// exports do not mix their output. The text box shows the final path.
        /// </summary>
        private void btnbrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                DestinationPath = folderDialog.SelectedPath;
                // The suffix comes from the current time in the current culture's format. Colons,
                // dots and backslashes are removed and slashes become underscores, so the exact
                // text depends on the culture.
                string nowkey = DateTime.Now.ToString();
                nowkey = nowkey.Replace(":", "");
                nowkey = nowkey.Replace(".", "");
                nowkey = nowkey.Replace("\\", "");
                nowkey = nowkey.Replace("/", "_");
                nowkey = nowkey.Replace("//", "_");
                // The stored path ends with a separator, and Directory.CreateDirectory creates the
                // folder at once, even if no export follows.
                DestinationPath = DestinationPath + System.IO.Path.DirectorySeparatorChar + "Export_" + nowkey + System.IO.Path.DirectorySeparatorChar;
                Directory.CreateDirectory(DestinationPath);
                txtDestination.Text = DestinationPath;
            }

        }
        /// <summary>
        /// Builds DestinationPath plus DestinationStoreName plus .pst, using the fields rather than
        /// its argument. If that file exists, a culture-formatted time stamp, with colons, slashes,
        /// backslashes and question marks removed, is added before the extension.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            string Path = DestinationPath + System.IO.Path.DirectorySeparatorChar + DestinationStoreName + ".pst";
            if (File.Exists(Path))
            {
                string AddStr = DateTime.Now.ToString();
                AddStr = AddStr.Replace(":", "");
                AddStr = AddStr.Replace("\\", "");
                AddStr = AddStr.Replace("/", "");
                AddStr = AddStr.Replace("?", "");

                Path = DestinationPath + System.IO.Path.DirectorySeparatorChar + DestinationStoreName + AddStr + ".pst";
            }
            return Path;
        }

        /// <summary>
        /// One-line format handlers. Each one sets ExportAs whether its button was checked or
        /// unchecked, because CheckedChanged is raised for both.
        /// </summary>
        void exportpst_CheckedChanged(object sender, EventArgs e) { ExportAs = Constant.Product.PST; }
        void exportemlx_CheckedChanged(object sender, EventArgs e) { ExportAs = Constant.Product.EMLX; }
        void exportmbox_CheckedChanged(object sender, EventArgs e) { ExportAs = Constant.Product.MBOX; }
        void exportmsg_CheckedChanged(object sender, EventArgs e) { ExportAs = Constant.Product.MSG; }
        /// <summary>
        /// The button labelled for MHTML sets MHTML; no handler here sets HTML, VCF or ICS.
        /// </summary>
        void exporthtml_CheckedChanged(object sender, EventArgs e) { ExportAs = Constant.Product.MHTML; }
        /// <summary>
        /// Asks for confirmation first; answering No leaves the form open and the export running.
        /// On Yes it marks the process as ended, suspends exportThread if its state reads as
        /// Running, and closes the form.
        /// </summary>
        void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show(Constant.Message.NOT_START_EXPORT, Constant.MB_TITLE.QUESTION, MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                terminateProcess = 1;
                try
                {
                    if (exportThread.ThreadState.ToString() == ThreadState.Running.ToString())
                    {
                        if (exportThread != null)
                        {
                            exportThread.Suspend();
                            exportThreadStart = null;
                        }
                    }
                }
                catch { }
                Close();
            }
        }
        /// <summary>
        /// Any exception from the thread check is ignored, so closing always goes ahead.
        /// </summary>
        void RightExportItems_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (exportThread.ThreadState.ToString() == ThreadState.Running.ToString())
                {
                    if (exportThread != null)
                    {
                        exportThread.Suspend();
                        exportThreadStart = null;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Selects every FileList position in order, 0 to Count - 1, matching the default built in
        /// Export_Load.
        /// </summary>
        void chkNoExport_CheckedChanged(object sender, EventArgs e)
        {
            List<int> ExportItemIndexTMP = new List<int>();
            int i = 0;
            foreach (ArchiveFileInfo item in FileList)
            {
                ExportItemIndexTMP.Add(i);
                i++;
            }
            ExportItemIndex = ExportItemIndexTMP;
        }
        /// <summary>
        /// Collects the no of each selected row, skipping duplicates, in selection order. Each no
        /// is later used as a FileList position.
        /// </summary>
        void chkExport_CheckedChanged(object sender, EventArgs e)
        {
            List<int> ExportItemIndexTMP = new List<int>();
            foreach (int index in objectListView1.SelectedIndices)
            {
                int no = ((clsMessageHeader)((OLVListItem)objectListView1.Items[index]).RowObject).no;
                if (!ExportItemIndexTMP.Contains(no)) ExportItemIndexTMP.Add(no);
            }
            ExportItemIndex = ExportItemIndexTMP;
        }
        /// <summary>
        /// Created only in Export_Load, so LoadData depends on the form having loaded first.
        /// </summary>
        OLMParsing.OLMItemReader olmReader;
        /// <summary>
        /// The designer checks chkNoExport before attaching its handler, so this builds the initial
        /// all-items list itself. A null FileList gives an empty list here instead of an exception.
        /// The reader receives the host's values, which must already be set.
        /// </summary>
        void Export_Load(object sender, EventArgs e)
        {
            List<int> ExportItemIndexTMP = new List<int>();
            int i = 0;
            if (FileList != null)
            {
                foreach (ArchiveFileInfo item in FileList)
                {
                    ExportItemIndexTMP.Add(i);
                    i++;
                }
            }
            ExportItemIndex = ExportItemIndexTMP;
            olmReader = new OLMParsing.OLMItemReader();
            olmReader.WorkingFolder = tempPath;
            olmReader.Files = olmfileInfo;
            olmReader.Folders = olmfolderInfo;
            olmReader.Extractor = zipfile;
        }
        /// <summary>
        /// Unlike chkExport_CheckedChanged, it does not skip duplicate numbers. The designer hides
        /// this button.
        /// </summary>
        void rdbEmails_CheckedChanged(object sender, EventArgs e)
        {
            List<int> ExportItemIndexTMP = new List<int>();
            foreach (clsMessageHeader newItem in objectListView1.CheckedObjects)
            {
                ExportItemIndexTMP.Add(newItem.no);
            }
            ExportItemIndex = ExportItemIndexTMP;
        }
        /// <summary>
        /// Standard form disposal; components is released only when it was created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the controls and wires the handlers: Load runs Export_Load and FormClosing runs
        /// RightExportItems_FormClosing. exportpst and chkNoExport start checked, but their
        /// handlers are attached afterwards, which is why the constructor and Export_Load set the
        /// matching defaults themselves.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RightExportItems));
            exportpst = new RadioButton();
            exporteml = new RadioButton();
            exportmsg = new RadioButton();
            txtDestination = new TextBox();
            exportas = new GroupBox();
            exporthtml = new RadioButton();
            exportmbox = new RadioButton();
            exportemlx = new RadioButton();
            DestinationGroup = new GroupBox();
            btnbrowse = new Button();
            lblDestination = new LinkLabel();
            lblNote = new LinkLabel();
            progressBar1 = new ProgressBar();
            lblStatus = new Label();
            folderBrowserDialog1 = new FolderBrowserDialog();
            lblProcess = new LinkLabel();
            selectitem = new LinkLabel();
            btnClose = new Button();
            btnExport = new Button();
            ExportOptionsGroup = new GroupBox();
            rdbEmails = new RadioButton();
            chkNoExport = new RadioButton();
            chkExport = new RadioButton();
            ProgressFrame = new Panel();
            loadingCircle1 = new MRG.Controls.UI.LoadingCircle();
            lblFileDone = new Label();
            exportas.SuspendLayout();
            DestinationGroup.SuspendLayout();
            ExportOptionsGroup.SuspendLayout();
            ProgressFrame.SuspendLayout();
            SuspendLayout();
            // 
            // exportpst
            // 
            exportpst.AutoSize = true;
            exportpst.Checked = true;
            exportpst.Location = new System.Drawing.Point(16, 25);
            exportpst.Name = "exportpst";
            exportpst.Size = new System.Drawing.Size(86, 17);
            exportpst.TabIndex = 0;
            exportpst.TabStop = true;
            exportpst.Text = ".pst (Outlook)";
            exportpst.UseVisualStyleBackColor = true;
            exportpst.CheckedChanged += new EventHandler(exportpst_CheckedChanged);
            // 
            // exporteml
            // 
            exporteml.AutoSize = true;
            exporteml.Location = new System.Drawing.Point(339, 25);
            exporteml.Name = "exporteml";
            exporteml.Size = new System.Drawing.Size(87, 17);
            exporteml.TabIndex = 2;
            exporteml.Text = ".eml (Windows)";
            exporteml.UseVisualStyleBackColor = true;
            exporteml.CheckedChanged += new EventHandler(exporteml_CheckedChanged);
            // 
            // exportmsg
            // 
            exportmsg.AutoSize = true;
            exportmsg.Location = new System.Drawing.Point(188, 25);
            exportmsg.Name = "exportmsg";
            exportmsg.Size = new System.Drawing.Size(89, 17);
            exportmsg.TabIndex = 3;
            exportmsg.Text = ".msg (Outlook)";
            exportmsg.UseVisualStyleBackColor = true;
            exportmsg.CheckedChanged += new EventHandler(exportmsg_CheckedChanged);
            // 
            // txtDestination
            // 
            txtDestination.Enabled = false;
            txtDestination.Location = new System.Drawing.Point(10, 14);
            txtDestination.Multiline = true;
            txtDestination.Name = "txtDestination";
            txtDestination.Size = new System.Drawing.Size(373, 27);
            txtDestination.TabIndex = 5;
            // 
            // exportas
            // 
            exportas.Controls.Add(exporthtml);
            exportas.Controls.Add(exportmbox);
            exportas.Controls.Add(exportemlx);
            exportas.Controls.Add(exportpst);
            exportas.Controls.Add(exporteml);
            exportas.Controls.Add(exportmsg);
            exportas.Location = new System.Drawing.Point(3, 149);
            exportas.Name = "exportas";
            exportas.Size = new System.Drawing.Size(470, 84);
            exportas.TabIndex = 7;
            exportas.TabStop = false;
            // 
            // exporthtml
            // 
            exporthtml.AutoSize = true;
            exporthtml.Location = new System.Drawing.Point(339, 57);
            exporthtml.Name = "exporthtml";
            exporthtml.Size = new System.Drawing.Size(95, 17);
            exporthtml.TabIndex = 6;
            exporthtml.Text = "Mhtml (Chrome)";
            exporthtml.UseVisualStyleBackColor = true;
            exporthtml.CheckedChanged += new EventHandler(exporthtml_CheckedChanged);
            // 
            // exportmbox
            // 
            exportmbox.AutoSize = true;
            exportmbox.Location = new System.Drawing.Point(188, 57);
            exportmbox.Name = "exportmbox";
            exportmbox.Size = new System.Drawing.Size(96, 17);
            exportmbox.TabIndex = 5;
            exportmbox.Text = ".mbox(Thunderbird)";
            exportmbox.UseVisualStyleBackColor = true;
            exportmbox.CheckedChanged += new EventHandler(exportmbox_CheckedChanged);
            // 
            // exportemlx
            // 
            exportemlx.AutoSize = true;
            exportemlx.Location = new System.Drawing.Point(16, 57);
            exportemlx.Name = "exportemlx";
            exportemlx.Size = new System.Drawing.Size(94, 17);
            exportemlx.TabIndex = 4;
            exportemlx.Text = ".emlx (Apple Mail)";
            exportemlx.UseVisualStyleBackColor = true;
            exportemlx.CheckedChanged += new EventHandler(exportemlx_CheckedChanged);
            // 
            // DestinationGroup
            // 
            DestinationGroup.Controls.Add(btnbrowse);
            DestinationGroup.Controls.Add(txtDestination);
            DestinationGroup.Location = new System.Drawing.Point(3, 26);
            DestinationGroup.Name = "DestinationGroup";
            DestinationGroup.Size = new System.Drawing.Size(470, 48);
            DestinationGroup.TabIndex = 12;
            DestinationGroup.TabStop = false;
            // 
            // btnbrowse
            // 
            btnbrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnbrowse.Location = new System.Drawing.Point(389, 14);
            btnbrowse.Name = "btnbrowse";
            btnbrowse.Size = new System.Drawing.Size(75, 27);
            btnbrowse.TabIndex = 6;
            btnbrowse.Text = "Browse";
            btnbrowse.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnbrowse.UseVisualStyleBackColor = true;
            btnbrowse.Click += new EventHandler(btnbrowse_Click);
            // 
            // lblDestination
            // 
            lblDestination.AutoSize = true;
            lblDestination.LinkBehavior = LinkBehavior.NeverUnderline;
            lblDestination.Location = new System.Drawing.Point(11, 12);
            lblDestination.Name = "lblDestination";
            lblDestination.Size = new System.Drawing.Size(91, 13);
            lblDestination.TabIndex = 13;
            lblDestination.TabStop = true;
            lblDestination.Text = "Select Destination :";
            // 
            // lblNote
            // 
            lblNote.AutoSize = true;
            lblNote.LinkBehavior = LinkBehavior.NeverUnderline;
            lblNote.Location = new System.Drawing.Point(9, 263);
            lblNote.Name = "lblNote";
            lblNote.Size = new System.Drawing.Size(40, 13);
            lblNote.TabIndex = 16;
            lblNote.TabStop = true;
            lblNote.Text = "Note :";
            // 
            // progressBar1
            // 
            progressBar1.Location = new System.Drawing.Point(3, 390);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(470, 18);
            progressBar1.TabIndex = 17;
            // 
            // lblStatus
            // 
            lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblStatus.Location = new System.Drawing.Point(9, 342);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(458, 35);
            lblStatus.TabIndex = 18;
            // 
            // lblProcess
            // 
            lblProcess.LinkBehavior = LinkBehavior.NeverUnderline;
            lblProcess.Location = new System.Drawing.Point(9, 303);
            lblProcess.Name = "lblProcess";
            lblProcess.Size = new System.Drawing.Size(457, 23);
            lblProcess.TabIndex = 19;
            lblProcess.TabStop = true;
            lblProcess.Text = "Process :";
            // 
            // selectitem
            // 
            selectitem.AutoSize = true;
            selectitem.LinkBehavior = LinkBehavior.NeverUnderline;
            selectitem.Location = new System.Drawing.Point(12, 137);
            selectitem.Name = "selectitem";
            selectitem.Size = new System.Drawing.Size(82, 13);
            selectitem.TabIndex = 20;
            selectitem.TabStop = true;
            selectitem.Text = "Select All Items";
            // 
            // btnClose
            // 
            btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnClose.Location = new System.Drawing.Point(252, 424);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(85, 32);
            btnClose.TabIndex = 15;
            btnClose.Text = "Close";
            btnClose.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // btnExport
            // 
            btnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnExport.Location = new System.Drawing.Point(138, 424);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(106, 32);
            btnExport.TabIndex = 14;
            btnExport.Text = "Export";
            btnExport.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += new EventHandler(btnExport_Click);
            // 
            // ExportOptionsGroup
            // 
            ExportOptionsGroup.Controls.Add(rdbEmails);
            ExportOptionsGroup.Controls.Add(chkNoExport);
            ExportOptionsGroup.Controls.Add(chkExport);
            ExportOptionsGroup.Location = new System.Drawing.Point(3, 80);
            ExportOptionsGroup.Name = "ExportOptionsGroup";
            ExportOptionsGroup.Size = new System.Drawing.Size(470, 54);
            ExportOptionsGroup.TabIndex = 21;
            ExportOptionsGroup.TabStop = false;
            ExportOptionsGroup.Text = "Export Options";
            // 
            // rdbEmails
            // 
            rdbEmails.AutoSize = true;
            rdbEmails.Location = new System.Drawing.Point(334, 22);
            rdbEmails.Name = "rdbEmails";
            rdbEmails.Size = new System.Drawing.Size(129, 17);
            rdbEmails.TabIndex = 2;
            rdbEmails.TabStop = true;
            rdbEmails.Text = "Emails, Tasks and Etc";
            rdbEmails.UseVisualStyleBackColor = true;
            rdbEmails.Visible = false;
            rdbEmails.CheckedChanged += new EventHandler(rdbEmails_CheckedChanged);
            // 
            // chkNoExport
            // 
            chkNoExport.AutoSize = true;
            chkNoExport.Checked = true;
            chkNoExport.Location = new System.Drawing.Point(25, 22);
            chkNoExport.Name = "chkNoExport";
            chkNoExport.Size = new System.Drawing.Size(134, 17);
            chkNoExport.TabIndex = 1;
            chkNoExport.TabStop = true;
            chkNoExport.Text = "No Export Attachments";
            chkNoExport.UseVisualStyleBackColor = true;
            chkNoExport.CheckedChanged += new EventHandler(chkNoExport_CheckedChanged);
            // 
            // chkExport
            // 
            chkExport.AutoSize = true;
            chkExport.Location = new System.Drawing.Point(170, 22);
            chkExport.Name = "chkExport";
            chkExport.Size = new System.Drawing.Size(146, 17);
            chkExport.TabIndex = 0;
            chkExport.Text = "Export Attachment Files";
            chkExport.UseVisualStyleBackColor = true;
            chkExport.CheckedChanged += new EventHandler(chkExport_CheckedChanged);
            // 
            // ProgressFrame
            // 
            ProgressFrame.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ProgressFrame.BorderStyle = BorderStyle.FixedSingle;
            ProgressFrame.Controls.Add(loadingCircle1);
            ProgressFrame.Controls.Add(lblFileDone);
            ProgressFrame.Location = new System.Drawing.Point(252, 263);
            ProgressFrame.Name = "ProgressFrame";
            ProgressFrame.Size = new System.Drawing.Size(214, 31);
            ProgressFrame.TabIndex = 22;
            ProgressFrame.Visible = false;
            // 
            // loadingCircle1
            // 
            loadingCircle1.Active = false;
            loadingCircle1.BackColor = System.Drawing.Color.Transparent;
            loadingCircle1.Color = System.Drawing.Color.DarkGray;
            loadingCircle1.ForeColor = System.Drawing.SystemColors.HotTrack;
            loadingCircle1.InnerCircleRadius = 5;
            loadingCircle1.Location = new System.Drawing.Point(0, 3);
            loadingCircle1.Name = "loadingCircle1";
            loadingCircle1.NumberSpoke = 12;
            loadingCircle1.OuterCircleRadius = 11;
            loadingCircle1.RotationSpeed = 80;
            loadingCircle1.Size = new System.Drawing.Size(37, 24);
            loadingCircle1.SpokeThickness = 2;
            loadingCircle1.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            loadingCircle1.TabIndex = 15;
            loadingCircle1.Text = "loadingCircle1";
            // 
            // lblFileDone
            // 
            lblFileDone.AutoSize = true;
            lblFileDone.Location = new System.Drawing.Point(38, 7);
            lblFileDone.Name = "lblFileDone";
            lblFileDone.Size = new System.Drawing.Size(157, 13);
            lblFileDone.TabIndex = 0;
            lblFileDone.Text = "Please wait to complete...";
            // 
            // RightExportItems
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            ClientSize = new System.Drawing.Size(478, 466);
            Controls.Add(ProgressFrame);
            Controls.Add(ExportOptionsGroup);
            Controls.Add(selectitem);
            Controls.Add(lblProcess);
            Controls.Add(lblStatus);
            Controls.Add(progressBar1);
            Controls.Add(lblNote);
            Controls.Add(btnClose);
            Controls.Add(btnExport);
            Controls.Add(lblDestination);
            Controls.Add(DestinationGroup);
            Controls.Add(exportas);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RightExportItems";
            SizeGripStyle = SizeGripStyle.Show;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Export Items";
            Load += new EventHandler(Export_Load);
            FormClosing += new FormClosingEventHandler(RightExportItems_FormClosing);
            exportas.ResumeLayout(false);
            exportas.PerformLayout();
            DestinationGroup.ResumeLayout(false);
            DestinationGroup.PerformLayout();
            ExportOptionsGroup.ResumeLayout(false);
            ExportOptionsGroup.PerformLayout();
            ProgressFrame.ResumeLayout(false);
            ProgressFrame.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        RadioButton exportpst;
        RadioButton exporteml;
        RadioButton exportmsg;

        TextBox txtDestination;
        GroupBox exportas;

        GroupBox DestinationGroup;
        LinkLabel lblDestination;
        Button btnbrowse;
        Button btnExport;
        Button btnClose;
        LinkLabel lblNote;
        ProgressBar progressBar1;
        Label lblStatus;
        FolderBrowserDialog folderBrowserDialog1;
        LinkLabel lblProcess;
        LinkLabel selectitem;
        RadioButton exporthtml;
        RadioButton exportmbox;
        RadioButton exportemlx;
        GroupBox ExportOptionsGroup;
        RadioButton rdbEmails;
        RadioButton chkNoExport;
        RadioButton chkExport;
        Panel ProgressFrame;
        MRG.Controls.UI.LoadingCircle loadingCircle1;
        Label lblFileDone;
    }
}
