using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Aspose.Email.Mapi;
using System.Runtime.CompilerServices;
using Aspose.Email.Calendar;
using Aspose.Email;
using System.Diagnostics;
using MRG.Controls.UI;
using SevenZip;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using System.Runtime;

namespace GardaBex
{
	public partial class SaveData : Form
	{

        /// <summary>
        /// Runs as a BackgroundWorker DoWork handler, off the UI thread. Every control access goes
        /// through Invoke, which blocks until the UI thread has run the delegate. Sources run in
        /// list order, and only the first checked export mode applies to each source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {

            // With no source list nothing happens, and the buttons stay as they were.
            if (sourceFileListData != null)
            {
                try
                {
                    // The buttons are disabled before any work starts, so no second run can begin.
                    // Both exits of the outer try re-enable them.
                    this.Invoke((MethodInvoker)delegate
                    {
                        btnCancel.Enabled = false;
                        btnClose.Enabled = false;
                        btnStart.Enabled = false;
                        btnBrowse.Enabled = false;

                    });


                    int splitSize = 1;
                    this.Invoke((MethodInvoker)delegate
                    {
                        // Convert.ToInt32 throws on non-numeric text. That aborts the whole run
                        // through the outer catch before any source is touched.
                        splitSize = Convert.ToInt32(textFileSize.Text);

                        pnlProgress.Visible = true;
                        circularProgress1.Active = true;

                    });


                    // The shared reader and the mirrored fields are switched to this source first.
                    // GetFilesFromOLM and the folder loops read those fields.
                    foreach (sourceFileList p in sourceFileListData)
                    {
                        olmReader.WorkingFolder = tempPath = p.tempPath;

                        olmReader.Folders = olmfolderInfo = p.olmfolderInfo;
                        olmReader.Files = olmfileInfo = p.olmfileInfo;
                        olmReader.Extractor = zipfile = p.zipfile;

                        DestinationStoreName = p.FileName;

                        FolderList = p.FolderList;
                        
                        // Mode priority: PST first, then the per-item file formats, then mbox.
                        if (exportpst.Checked == true)
                        {
                            // One PST per source, named by its display name. It stays open through
                            // every folder of the source until ReleaseStore.
                            CreatePST(getPSTPath(FilePath), DestinationStoreName);

                            foreach (OLMFolderInfo folder in olmfolderInfo)
                            {

                                try
                                {
                                    // The check state is re-read from folderNodes by FullPath, not
                                    // taken from this node. An unmatched node counts as unchecked.
                                    // A failure here, or while resetting the temp folder, is
                                    // ignored, and the previous Checked value decides.
                                    folder.TreeNode.Checked = GetSomeCheckStatus(folder.TreeNode);

                                    // The temp folder is emptied and recreated before every
                                    // folder. Temp files from one folder are never seen by the
                                    // next.
                                    EraseDirectory(tempPath, true);
                                    Directory.CreateDirectory(tempPath);


                                }
                                catch
                                {
                                }
                                if (folder.TreeNode.Checked == true)
                                {
                                    try
                                    {
                                        string path = folder.FolderTreePath;

                                        // Known special subfolder names are removed wherever they
                                        // appear in the tree path, so items land in the parent.
                                        // Typed Contacts and Calendar children are added later
                                        // only when such items turn up. A path made only of these
                                        // names becomes empty, and that folder is skipped.
                                        path = path.Replace(@"\Calendar", "");
                                        path = path.Replace(@"\Tasks", "");
                                        path = path.Replace(@"\Notes", "");
                                        path = path.Replace(@"\History", "");
                                        path = path.Replace(@"\Contacts", "");
                                        path = path.Replace(@"\Dirty Events", "");
                                        path = path.Replace(@"\LostFound", "");

                                        if (!String.IsNullOrEmpty(path))
                                        {

                                            // The folder is created before it is resolved, so
                                            // typed classes come from AddFolder rather than the
                                            // untyped fallback in GetPstFolder.
                                            AddFolder(path, "");

                                            pstFolder = GetPstFolder(path);

                                            try
                                            {

                                                this.Invoke((MethodInvoker)delegate
                                                {
                                                    label1.Text = "Processing..";
                                                    label1.Text = "Processing " + path + "..";

                                                    label1.Refresh();
                                                });


                                                List<ArchiveFileInfo> FileList = new List<ArchiveFileInfo>();

                                                currentFolderPath = folder.FolderPath;
                                                FileList = GetFilesFromOLM(currentFolderPath);


                                                int i = 0;

                                                this.Invoke((MethodInvoker)delegate
                                                {
                                                    // This covers the email count. Contact and
                                                    // appointment lists overwrite Maximum with their own
                                                    // counts.
                                                    progressBar1.Maximum = FileList.Count + 2;
                                                });



                                                foreach (ArchiveFileInfo file in FileList)
                                                {

                                                    OLMMessageInfo tempMessage = olmReader.LoadMessage(file, file.FileName);


                                                    if (tempMessage.messagetype == "email")
                                                    {

                                                        // Unless SoftwareAs is "premium" in any case, the
                                                        // loop stops after 30 items (i counts 0..29). The
                                                        // break leaves the whole FileList loop, so later
                                                        // entries of any type in this folder are skipped
                                                        // too.
                                                        if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                        {
                                                            break;
                                                        }

                                                        var message = olmReader.ConvertMessage(tempMessage);


                                                        var isfilter = false;

                                                        if(chkDateFilter.Checked == true)
                                                        {
                                                            if(CompareDateTime(message.DeliveryTime, dtpFrom.Value, dtpTo.Value) == true)
                                                            {
                                                                isfilter = false;

                                                            }
                                                            else
                                                            {
                                                                isfilter = true;
                                                            }
                                                        }

                                                        if (isfilter == false)
                                                        {
                                                            pstFolder.AddMessage(message);
                                                        }

                                                        
                                                        // i rises even when the date filter drops the
                                                        // message. Filtered-out emails still count toward
                                                        // the 30-item cap and the progress label.
                                                        i++;

                                                        
                                                        this.Invoke((MethodInvoker)delegate
                                                        {
                                                            
                                                            if (message.Subject != null)
                                                                label2.Text = "Processing " + i.ToString() + ": " + message.Subject + "..";

                                                        });

                                                    }


                                                    else if (tempMessage.messagetype == "contact")
                                                    {
                                                        // Each contact, appointment, task or note entry
                                                        // resets i. Each list therefore gets its own 30-item
                                                        // cap and its own progress count, starting from
                                                        // zero.
                                                        i = 0;
                                                        if (tempMessage.ContactInfo != null)
                                                        {
                                                            this.Invoke((MethodInvoker)delegate
                                                            {
                                                                progressBar1.Maximum = tempMessage.ContactInfo.Count;
                                                            });

                                                            // Contacts must sit in a contact-class folder. When
                                                            // the current folder is another class, a "Contacts"
                                                            // child is created under it and used instead. path
                                                            // keeps the appended segment for the rest of this
                                                            // folder's entries.
                                                            if (pstFolder.ContainerClass != Constant.FolderTypes.CONTACT)
                                                            {
                                                                path = path + @"\" + "Contacts";
                                                                AddFolder(path, "contact");
                                                                pstFolder = GetPstFolder(path);
                                                            }



                                                            foreach (ContactInfoData contacts in tempMessage.ContactInfo)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }

                                                                var message = olmReader.ConvertContact(contacts);
                                                                pstFolder.AddMapiMessageItem(message);

                                                                i++;

                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    progressBar1.Value = i;
                                                                    if (message.Subject != null)
                                                                        label2.Text = "Processing " + i.ToString() + ": " + message.Subject + "..";
                                                                });



                                                            }
                                                        }
                                                    }


                                                    else if (tempMessage.messagetype == "appointment")
                                                    {
                                                        i = 0;
                                                        // Same rule for appointments: they go into a
                                                        // "Calendar" child unless the current folder is
                                                        // already appointment-class.
                                                        if (pstFolder.ContainerClass != Constant.FolderTypes.APPOINTMENT)
                                                        {
                                                            path = path + @"\" + "Calendar";
                                                            AddFolder(path, "appointment");
                                                            pstFolder = GetPstFolder(path);
                                                        }



                                                        if (tempMessage.appointmentList != null)
                                                        {


                                                            this.Invoke((MethodInvoker)delegate
                                                            {
                                                                // The appointment and contact progress updates are
                                                                // wrapped in empty catches. A Value above Maximum,
                                                                // or a null Subject in the export branch, only skips
                                                                // that update.
                                                                try
                                                                {
                                                                    progressBar1.Maximum = tempMessage.appointmentList.Count;
                                                                }
                                                                catch
                                                                {
                                                                }

                                                            });
                                                            foreach (AppointmentInfoData appointment in tempMessage.appointmentList)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }

                                                                var message = olmReader.ConvertAppointment(appointment);
                                                                pstFolder.AddMapiMessageItem(message);

                                                                
                                                                i++;

                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    try
                                                                    {
                                                                        progressBar1.Value = i;
                                                                        if (message.Subject != null)
                                                                            label2.Text = "Processing " + i.ToString() + ": " + message.Subject + "..";

                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                });

                                                            }
                                                        }

                                                    }

                                                    else if (tempMessage.messagetype == "task")
                                                    {
                                                        i = 0;
                                                        if (tempMessage.taskList != null)
                                                        {
                                                            foreach (TaskInfoData task in tempMessage.taskList)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }

                                                                var message = olmReader.ConvertTask(task);
                                                                pstFolder.AddMapiMessageItem(message);

                                                                i++;


                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    // ProgressBar.Value throws when set above Maximum.
                                                                    // Maximum here may still come from FileList.Count +
                                                                    // 2 or an earlier list, so it is clamped.
                                                                    progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                                                    if (message.Subject != null)
                                                                        label2.Text = "Processing " + i.ToString() + ": " + message.Subject + "..";
                                                                });
                                                            }
                                                        }
                                                    }
                                                    else if (tempMessage.messagetype == "note")
                                                    {
                                                        i = 0;
                                                        if (tempMessage.noteList != null)
                                                        {
                                                            foreach (NoteInfoData note in tempMessage.noteList)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }

                                                                var message = olmReader.ConvertNote(note);
                                                                pstFolder.AddMapiMessageItem(message);

                                                                i++;

                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                                                    if (message.Subject != null)
                                                                        label2.Text = "Processing " + i.ToString() + ": " + message.Subject + "..";
                                                                });

                                                            }
                                                        }
                                                    }


                                                    // The loaded item is released before the next
                                                    // archive entry is read.
                                                    tempMessage = null;

                                                }

                                            }

                                            catch (Exception ex)
                                            {
                                                // An error in one folder is shown, and processing
                                                // moves to the next folder.
                                                this.Invoke((MethodInvoker)delegate
                                                {
                                                    MessageBox.Show(ex.Message, pd.pd_title);
                                                });
                                            }

                                        }
                                    }
                                    catch
                                    {
                                    }


                                }

                            }
                        }


                        else if (exportmsg.Checked == true || exportvcf.Checked == true || exportics.Checked == true || exporteml.Checked == true || exportemlx.Checked == true || exporthtml.Checked == true || exportmhtml.Checked == true)
                        {
                            foreach (OLMFolderInfo folder in olmfolderInfo)
                            {

                                try
                                {
                                    folder.TreeNode.Checked = GetSomeCheckStatus(folder.TreeNode);

                                    EraseDirectory(tempPath, true);
                                    Directory.CreateDirectory(tempPath);
                                

                                }
                                catch
                                {
                                }
                                if (folder.TreeNode.Checked == true)
                                {
                                    try
                                    {
                                        string path = folder.FolderTreePath;

                                        path = path.Replace(@"\Calendar", "");
                                        path = path.Replace(@"\Tasks", "");
                                        path = path.Replace(@"\Notes", "");
                                        path = path.Replace(@"\History", "");
                                        path = path.Replace(@"\Contacts", "");
                                        path = path.Replace(@"\Dirty Events", "");
                                        path = path.Replace(@"\LostFound", "");

                                        if (!String.IsNullOrEmpty(path))
                                        {

                                            // Each export folder is named by the encoded full tree
                                            // path, not the stripped path. Folders whose stripped
                                            // paths match still get separate directories.
                                            string exportFolder = FilePath + Path.DirectorySeparatorChar + ToBase64(folder.FolderTreePath);

                                            Directory.CreateDirectory(exportFolder);


                                            try
                                            {

                                                this.Invoke((MethodInvoker)delegate
                                                {
                                                    label1.Text = "Processing..";
                                                    label1.Text = "Processing " + path + "..";

                                                    label1.Refresh();
                                                });


                                                List<ArchiveFileInfo> FileList = new List<ArchiveFileInfo>();

                                                currentFolderPath = folder.FolderPath;
                                                FileList = GetFilesFromOLM(currentFolderPath);


                                                int i = 0;
                                                int fileNumber = 0;

                                                this.Invoke((MethodInvoker)delegate
                                                {
                                                    progressBar1.Maximum = FileList.Count + 2;
                                                });



                                                foreach (ArchiveFileInfo file in FileList)
                                                {

                                                    OLMMessageInfo tempMessage = olmReader.LoadMessage(file, file.FileName);


                                                    if (tempMessage.messagetype == "email")
                                                    {

                                                        if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                        {
                                                            break;
                                                        }

                                                        var message = olmReader.ConvertMessage(tempMessage);


                                                        var isfilter = false;

                                                        if (chkDateFilter.Checked == true)
                                                        {
                                                            if (CompareDateTime(message.DeliveryTime, dtpFrom.Value, dtpTo.Value) == true)
                                                            {
                                                                isfilter = false;

                                                            }
                                                            else
                                                            {
                                                                isfilter = true;
                                                            }
                                                        }

                                                        if (isfilter == false)
                                                        {

                                                            // Email formats are tried in this order: msg, eml,
                                                            // emlx, html, mhtml. Only the first checked one is
                                                            // written. If only vcf or ics is checked, emails are
                                                            // not saved and i does not rise, so the cap is never
                                                            // reached for emails.
                                                            if (exportmsg.Checked == true)
                                                            {

                                                                // fileNumber is shared by every item type in this
                                                                // folder and post-incremented, so names run 0, 1,
                                                                // 2... and never collide. For example, three emails
                                                                // then a contact give 0.msg, 1.msg, 2.msg, 3.vcf.
                                                                message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".msg");
                                                                // In the export branch i counts only saved items, so
                                                                // unsaved items never reach the cap.
                                                                i++;
                                                            }

                                                            else if (exporteml.Checked == true)
                                                            {
                                                                message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".eml", SaveOptions.DefaultEml);
                                                                i++;
                                                            }

                                                            else if (exportemlx.Checked == true)
                                                            {
                                                                message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".emlx", SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                                                i++;
                                                            }
                                                            else if (exporthtml.Checked == true)
                                                            {
                                                                message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".html", SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                                                                i++;
                                                            }
                                                            else if (exportmhtml.Checked == true)
                                                            {
                                                                message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".mhtml", SaveOptions.CreateSaveOptions(MailMessageSaveType.MHtmlFormat));
                                                                i++;
                                                            }

                                                        }


                                                        this.Invoke((MethodInvoker)delegate
                                                        {

                                                            if (message.Subject != null)
                                                                label2.Text = "Processing " + i.ToString() + ": " + message.Subject + "..";

                                                        });

                                                    }


                                                    else if (tempMessage.messagetype == "contact")
                                                    {
                                                       
                                                        if (tempMessage.ContactInfo != null)
                                                        {
                                                            this.Invoke((MethodInvoker)delegate
                                                            {
                                                                progressBar1.Maximum = tempMessage.ContactInfo.Count;
                                                            });

                                                            // Only contacts reset i in the export branch.
                                                            // Appointments, tasks and notes continue the count
                                                            // left by earlier entries, so they share one cap
                                                            // with them.
                                                            i = 0;

                                                            foreach (ContactInfoData contacts in tempMessage.ContactInfo)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }
                                                                var message = olmReader.ConvertContact(contacts);

                                                                // Contacts are written only as msg or vcf. With any
                                                                // other format checked, they are converted but not
                                                                // saved.
                                                                if(exportmsg.Checked==true)
                                                                {
                                                                    message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".msg", Aspose.Email.Mapi.ContactSaveFormat.Msg);
                                                                    i++;
                                                                }
                                                                else if (exportvcf.Checked == true)
                                                                {
                                                                    message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".vcf", Aspose.Email.Mapi.ContactSaveFormat.VCard);
                                                                    i++;
                                                                }


                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    try
                                                                    {
                                                                        progressBar1.Value = i;
                                                                        label2.Text = "Processing " + i.ToString() + ": " + message.Subject.ToString() + "..";
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                });

                                                            }
                                                        }

                                                    }


                                                    else if (tempMessage.messagetype == "appointment")
                                                    {

                                                        if (tempMessage.appointmentList != null)
                                                        {

                                                            foreach (AppointmentInfoData appointment in tempMessage.appointmentList)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }
                                                                var message = olmReader.ConvertAppointment(appointment);

                                                                // Appointments are written only as msg or ics. Tasks
                                                                // and notes only as msg.
                                                                if (exportmsg.Checked == true)
                                                                {
                                                                    message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".msg", AppointmentSaveFormat.Msg);
                                                                    i++;
                                                                }
                                                                else if (exportics.Checked == true)
                                                                {

                                                                    message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".ics", AppointmentSaveFormat.Ics);
                                                                    i++;
                                                                }


                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    try
                                                                    {
                                                                        progressBar1.Value = i;
                                                                        label2.Text = "Processing " + i.ToString() + ": " + message.Subject.ToString() + "..";
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                });

                                                            }
                                                        }

                                                    }

                                                    else if (tempMessage.messagetype == "task")
                                                    {
                                                        if (tempMessage.taskList != null)
                                                        {
                                                            foreach (TaskInfoData task in tempMessage.taskList)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }

                                                                var message = olmReader.ConvertTask(task);

                                                                if (exportmsg.Checked == true)
                                                                {

                                                                    message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".msg", Aspose.Email.Mapi.TaskSaveFormat.Msg);
                                                                    i++;
                                                                }


                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    try
                                                                    {
                                                                        progressBar1.Value = i;
                                                                        label2.Text = "Processing " + i.ToString();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                });
                                                            }
                                                        }
                                                    }
                                                    else if (tempMessage.messagetype == "note")
                                                    {
                                                        if (tempMessage.noteList != null)
                                                        {
                                                            foreach (NoteInfoData note in tempMessage.noteList)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }

                                                                var message = olmReader.ConvertNote(note);
                                                                
                                                                if (exportmsg.Checked == true)
                                                                {

                                                                    message.Save(exportFolder + Path.DirectorySeparatorChar + (fileNumber++).ToString() + ".msg", Aspose.Email.Mapi.NoteSaveFormat.Msg);
                                                                    i++;
                                                                }


                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    try
                                                                    {
                                                                        progressBar1.Value = i;
                                                                        label2.Text = "Processing " + i.ToString();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                });

                                                            }
                                                        }
                                                    }


                                                    tempMessage = null;

                                                }

                                                try
                                                {
                                                    // GetFiles throws if the folder is missing, and the
                                                    // empty catch absorbs that. An export folder that
                                                    // ended up with no files (all filtered, capped or
                                                    // unsupported) is removed.
                                                    var fileCount = System.IO.Directory.GetFiles(exportFolder, "*.*",
                                                                       SearchOption.AllDirectories).Length;

                                                    if(fileCount==0 && Directory.Exists(exportFolder))
                                                    {
                                                        // Directory.Delete without recursion only removes an
                                                        // empty directory, which the count above ensures.
                                                        System.IO.Directory.Delete(exportFolder);

                                                    }
                                                        
                                                }
                                                catch
                                                {
                                                }

                                            }

                                            catch (Exception ex)
                                            {
                                                this.Invoke((MethodInvoker)delegate
                                                {
                                                    MessageBox.Show(ex.Message, pd.pd_title);
                                                });
                                            }

                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                            }
                        }
                        else if (exportmbox.Checked == true)
                        {

                            // In single-mbox mode every folder writes into
                            // FilePath\Mbox\default.mbox. filename is reassigned per folder below,
                            // but that does not affect a writer already opened.
                            string filename = FilePath + Path.DirectorySeparatorChar + "Mbox" + Path.DirectorySeparatorChar + "default" + ".mbox";

                            var writer = null as MboxStorageWriter;

                            if (chkSingleMbox.Checked == true)
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(filename));
                                writer = new MboxrdStorageWriter(filename, false);
                            }


                            foreach (OLMFolderInfo folder in olmfolderInfo)
                            {

                                try
                                {
                                    folder.TreeNode.Checked = GetSomeCheckStatus(folder.TreeNode);

                                    EraseDirectory(tempPath, true);
                                    Directory.CreateDirectory(tempPath);

                                }
                                catch
                                {
                                }
                                if (folder.TreeNode.Checked == true)
                                {
                                    try
                                    {
                                        string path = folder.FolderTreePath;

                                        path = path.Replace(@"\Calendar", "");
                                        path = path.Replace(@"\Tasks", "");
                                        path = path.Replace(@"\Notes", "");
                                        path = path.Replace(@"\History", "");
                                        path = path.Replace(@"\Contacts", "");
                                        path = path.Replace(@"\Dirty Events", "");
                                        path = path.Replace(@"\LostFound", "");

                                        // Mbox output skips any folder whose raw FolderPath
                                        // contains "\Calendar". Inside a folder only "email"
                                        // entries are written; other item types are ignored. The
                                        // single & evaluates both conditions.
                                        if (!folder.FolderPath.Contains(@"\Calendar") & !String.IsNullOrEmpty(path))
                                        {

                                            // The archive path uses backslashes. They are mapped
                                            // to the platform separator to build a real directory
                                            // under FilePath.
                                            string foldermbox = FilePath + Path.DirectorySeparatorChar + path.Replace('\\', Path.DirectorySeparatorChar);

                                            // Folder tree paths come from the archive. A path that
                                            // resolves outside FilePath skips the folder before
                                            // any directory or mbox writer is created for it.
                                            if (!IsInsideFolder(FilePath, foldermbox))
                                            {
                                                continue;
                                            }

                                            Directory.CreateDirectory(foldermbox);

                                            var folderName = new DirectoryInfo(foldermbox).Name;

                                            // Per-folder mode writes one file named after the last
                                            // directory segment. For example, "\Inbox\Work" gives
                                            // FilePath\Inbox\Work\Work.mbox.
                                            filename = foldermbox + Path.DirectorySeparatorChar + folderName + ".mbox";

                                            if(chkSingleMbox.Checked==false)
                                            { 
                                                writer = new MboxrdStorageWriter(filename, false);
                                            }


                                            try
                                            {

                                                this.Invoke((MethodInvoker)delegate
                                                {
                                                    label1.Text = "Processing..";
                                                    label1.Text = "Processing " + path + "..";

                                                    label1.Refresh();
                                                });


                                                List<ArchiveFileInfo> FileList = new List<ArchiveFileInfo>();

                                                currentFolderPath = folder.FolderPath;
                                                FileList = GetFilesFromOLM(currentFolderPath);


                                                int i = 0;

                                                this.Invoke((MethodInvoker)delegate
                                                {
                                                    progressBar1.Maximum = FileList.Count + 2;
                                                });



                                                foreach (ArchiveFileInfo file in FileList)
                                                {

                                                    OLMMessageInfo tempMessage = olmReader.LoadMessage(file, file.FileName);


                                                    if (tempMessage.messagetype == "email")
                                                    {

                                                        if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                        {
                                                            break;
                                                        }

                                                        // A failure on one email is swallowed here, so the
                                                        // rest of the folder continues. i then does not rise
                                                        // for that message.
                                                        try
                                                        {

                                                            var message = olmReader.ConvertMessage(tempMessage);


                                                            var isfilter = false;

                                                            if (chkDateFilter.Checked == true)
                                                            {
                                                                if (CompareDateTime(message.DeliveryTime, dtpFrom.Value, dtpTo.Value) == true)
                                                                {
                                                                    isfilter = false;

                                                                }
                                                                else
                                                                {
                                                                    isfilter = true;
                                                                }
                                                            }

                                                            if (isfilter == false)
                                                            {
                                                                // Each message is saved as EML to a temp file and
                                                                // reloaded as a MailMessage for the mbox writer.
                                                                // Temp names use i, which is unique within the
                                                                // folder, and the folder's temp directory was
                                                                // emptied beforehand.
                                                                var tempFile = tempPath + Path.DirectorySeparatorChar + i.ToString() + ".eml";

                                                                message.Save(tempFile, SaveOptions.DefaultEml);
                                                                writer.WriteMessage(MailMessage.Load(tempFile));

                                                                File.Delete(tempFile);

                                                            }

                                                            i++;
                                                            this.Invoke((MethodInvoker)delegate
                                                            {
                                                                if (message.Subject != null)
                                                                    label2.Text = "Processing " + i.ToString() + ": " + message.Subject + "..";
                                                            });
                                                        }


                                                        catch
                                                        {
                                                        }

                                                    }


                                                    tempMessage = null;

                                                }

                                            }

                                            catch
                                            {

                                            }


                                            // In per-folder mode the writer is closed after each
                                            // folder, even when processing inside it failed. In
                                            // single mode it stays open until all folders are
                                            // done.
                                            if (chkSingleMbox.Checked == false)
                                            {
                                                writer.Dispose();
                                            }


                                        }
                                    }
                                    catch
                                    {
                                    }
                                }

                            }

                            // The single shared mbox file is closed once, after every source
                            // folder has been written.
                            if (chkSingleMbox.Checked == true)
                            {
                                writer.Dispose();

                            }

                        }



                        // The store is released after each source, whatever the export mode.
                        // ReleaseStore absorbs the error from a store that was never opened.
                        ReleaseStore();
                    }


                    this.Invoke((MethodInvoker)delegate
                    {
                        btnCancel.Enabled = true;
                        btnBrowse.Enabled = true;
                        btnClose.Enabled = true;
                        btnStart.Enabled = true;
                        progressBar1.Value = 0;
                        label1.Text = "";
                        pnlProgress.Visible = false;
                        circularProgress1.Active = false;

                        label2.Text = "Process Completed";

                        MessageBox.Show("Process Completed", pd.pd_title);
                        // Opens the output folder in the shell. A failure there is ignored after
                        // completion has already been reported.
                        try { Process.Start(FilePath); } catch { }

                    });

                }
                catch (Exception ex)
                {
                    // The store is released before the error is shown. A PST left half-written by
                    // the failure is closed.
                    ReleaseStore();
                    this.Invoke((MethodInvoker)delegate
                    {
                        btnCancel.Enabled = true;
                        btnBrowse.Enabled = true;
                        btnClose.Enabled = true;
                        btnStart.Enabled = true;
                        progressBar1.Value = 0;
                        label1.Text = "";
                        pnlProgress.Visible = false;
                        circularProgress1.Active = false;

                        MessageBox.Show(ex.Message, pd.pd_title);
                    });
                }

            }


        }

        private static bool IsInsideFolder(string basePath, string candidate)
        {
            // The base gets a trailing separator before comparing, so a sibling sharing its prefix
            // is rejected. For example, base "C:\Out" becomes "C:\Out\", and "C:\Outside\x" does
            // not start with it. Path.GetFullPath resolves ".." first, so "C:\Out\..\Other"
            // becomes "C:\Other\" and fails the test.
            string baseFull = Path.GetFullPath(basePath + Path.DirectorySeparatorChar);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            // Trailing separators are trimmed and one is added back, so the candidate always ends
            // in exactly one separator. A candidate equal to the base therefore counts as inside.
            // The match ignores case.
            string full = Path.GetFullPath(candidate).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetSomeCheckStatus(TreeNode node)
        {
            // Matches by FullPath among nodes still attached to a TreeView, and the first match
            // wins. No match returns false, so that folder is not exported.
            foreach (TreeNode checkNode in folderNodes)
            {
                if (checkNode.TreeView != null && checkNode.FullPath == node.FullPath)
                {
                    return checkNode.Checked;
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<ArchiveFileInfo> GetFilesFromOLM(string path)
        {
            List<ArchiveFileInfo> entrys = new List<ArchiveFileInfo>();
            foreach (OLMFileInfo temp in olmfileInfo)
            {
                // Folder paths are compared exactly and case-sensitively. Only entries whose name
                // contains ".xml" in any case are treated as items; other archive entries are
                // ignored.
                if (path == temp.FolderPath)
                {
                    if (temp.FileName.ToLower().Contains(".xml"))
                    {
                        entrys.Add(temp.entry);
                    }
                }
            }
            return entrys;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CompareDateTime(DateTime value, DateTime begin, DateTime end)
        {
            // Both ends are inclusive, and the full DateTime including time of day is compared. A
            // value equal to begin or to end passes.
            return begin <= value && value <= end;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ToBase64(string path)
        {
            // Encodes the whole tree path as one flat directory name, so nested folders never
            // create nested export directories. '/' is a Base64 character and also a path
            // separator, so it becomes '_'. For example, "ab" has UTF-8 bytes 0x61 0x62 and
            // encodes to "YWI=". '+' and '=' are left as they are.
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(path)).Replace('/', '_');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool EraseDirectory(string folderPath, bool recursive)
        {
            // Delegates to the shared helper in Form1. The bool result is ignored by callers in
            // this file.
            return Form1.EraseDirectory(folderPath, recursive);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreatePST(string Path, string PSTStoreName)
        {
            // A missing file gets a new Unicode-format PST. An existing file is opened, and items
            // are added to its contents.
            if (!File.Exists(Path))
            {
                pstStorage = PersonalStorage.Create(Path, FileFormatVersion.Unicode);
            }
            else
            {
                pstStorage = PersonalStorage.FromFile(Path, true);
            }
            // The display name and predefined folders are set only for a non-empty store name. The
            // shared catch means the first CreatePredefinedFolder failure skips all the ones after
            // it.
            if (PSTStoreName != "")
            {
                pstStorage.Store.ChangeDisplayName(PSTStoreName);
                try
                {
                    pstStorage.CreatePredefinedFolder("Deleted Items", StandardIpmFolder.DeletedItems);
                    pstStorage.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                    pstStorage.CreatePredefinedFolder("Calendar", StandardIpmFolder.Appointment);
                    pstStorage.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                    pstStorage.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems);
                    pstStorage.CreatePredefinedFolder("Journal", StandardIpmFolder.Journal);
                    pstStorage.CreatePredefinedFolder("Note", StandardIpmFolder.Notes);
                }
                catch { }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReleaseStore()
        {
            try
            {
                pstStorage.Dispose();
            }
            catch { }
            // The field is cleared, so the next CreatePST starts fresh. A repeated release only
            // hits the swallowed exception.
            pstStorage = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string AddFolder(string folderPath, string FolderType)
        {
            if (FolderType == "appointment")
            {
                FolderType = Constant.FolderTypes.APPOINTMENT;
            }
            else if (FolderType == "contact")
            {
                FolderType = Constant.FolderTypes.CONTACT;
            }
            // Walks the backslash-separated path from the root and creates only the segments that
            // are missing. Empty segments from a leading or doubled "\" are skipped. Existing
            // folders are reused by display name and keep their class.
            FolderInfo folderInfo = pstStorage.RootFolder;
            foreach (string folderName in folderPath.Split('\\'))
            {
                if (folderName == "")
                {
                    continue;
                }
                FolderInfo innerFolder = FindSubFolder(folderInfo, folderName);
                if (innerFolder == null)
                {
                    string type = FolderType;
                    // With no explicit type, a new folder's class is guessed from its own name.
                    // Contacts, Calendar, Notes and Tasks get their classes; any other name gets
                    // ANY_TYPE. An explicit type applies to every new segment, including parents.
                    if (type == "")
                    {
                        type = folderName == "Contacts" ? Constant.FolderTypes.CONTACT : folderName == "Calendar" ? Constant.FolderTypes.APPOINTMENT : folderName == "Notes" ? Constant.FolderTypes.NOTE : folderName == "Tasks" ? Constant.FolderTypes.TASK : Constant.FolderTypes.ANY_TYPE;
                    }
                    innerFolder = folderInfo.AddSubFolder(folderName, type);
                }
                folderInfo = innerFolder;
            }
            // Returns the root folder's path, not the folder just created. Callers look that up
            // with GetPstFolder.
            return pstStorage.RootFolder.RetrieveFullPath();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FolderInfo GetPstFolder(string folderPath)
        {
            FolderInfo folderInfo = pstStorage.RootFolder;
            foreach (string folderName in folderPath.Split('\\'))
            {
                if (folderName != "")
                {
                    // Resolves the path created by AddFolder. Any missing segment is added without
                    // a class, so this never returns null.
                    folderInfo = FindSubFolder(folderInfo, folderName) ?? folderInfo.AddSubFolder(folderName);
                }
            }
            return folderInfo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private FolderInfo FindSubFolder(FolderInfo parent, string name)
        {
            // Matches the display name exactly and case-sensitively, and returns the first match.
            // Null means no child has that name.
            foreach (FolderInfo innerFolder in parent.EnumerateFolders())
            {
                if (innerFolder.DisplayName == name)
                {
                    return innerFolder;
                }
            }
            return null;
        }
        
	}
}
