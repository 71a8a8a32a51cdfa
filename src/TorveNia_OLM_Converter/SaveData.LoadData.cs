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
using Earlot;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using TorveNia_OLM_Converter;
using System.Runtime;

namespace GardaBex
{
	public partial class SaveData : Form
	{

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {

            if (sourceFileListData != null)
            {
                try
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        button4.Enabled = false;
                        button3.Enabled = false;
                        button2.Enabled = false;
                        button1.Enabled = false;

                    });


                    int textFileSize1 = 1;
                    this.Invoke((MethodInvoker)delegate
                    {
                        textFileSize1 = Convert.ToInt32(textFileSize.Text);

                        reset.Visible = true;
                        circularProgress1.Active = true;

                    });


                    foreach (sourceFileList p in sourceFileListData)
                    {
                        olmTaskHelper.SetTempPath(tempPath = p.tempPath);

                        olmTaskHelper.SetFolderInfo(olmfolderInfo = p.olmfolderInfo);
                        olmTaskHelper.SetFileInfo(olmfileInfo = p.olmfileInfo);
                        olmTaskHelper.SetZipFile(zipfile = p.zipfile);

                        DestinationStoreName = p.FileName;

                        FolderList = p.FolderList;
                        
                        if (radioButton1.Checked == true)
                        {
                            CreatePST(getPSTPath(FilePath), DestinationStoreName);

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

                                        if (!folder.FolderPath.Contains(@"\Calendar") & !String.IsNullOrEmpty(path))
                                        {

                                            AddFolder(path, "");

                                            pstFolder = getSqlitePath(path.ToString());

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

                                                    OLMMessageInfo tempMessage = olmTaskHelper.ParseMessageFromFile(file, file.FileName);


                                                    if (tempMessage.messagetype == "mail")
                                                    {

                                                        if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                        {
                                                            break;
                                                        }

                                                        var message = olmTaskHelper.parseEmail(tempMessage);


                                                        var isfilter = false;

                                                        if(checkBox1.Checked == true)
                                                        {
                                                            if(CompareDateTime(message.DeliveryTime, dateTimePicker1.Value, dateTimePicker2.Value) == true)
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

                                                        
                                                        i++;

                                                        
                                                        this.Invoke((MethodInvoker)delegate
                                                        {
                                                            
                                                            if (message.Subject != null)
                                                                label2.Text = "Processing " + i.ToString() + ": " + message.Subject.ToString() + "..";

                                                        });

                                                    }


                                                    else if (tempMessage.messagetype == "contact")
                                                    {
                                                        i = 0;
                                                        this.Invoke((MethodInvoker)delegate
                                                        {
                                                            progressBar1.Maximum = tempMessage.ContactInfo.Count;
                                                        });


                                                        if (tempMessage.ContactInfo != null)
                                                        {

                                                            if (pstFolder.ContainerClass != "IPF.Note")
                                                            {
                                                                path = path + @"\" + "Contacts";
                                                                AddFolder(path, "contact");
                                                                pstFolder = getSqlitePath(path.ToString());
                                                            }



                                                            foreach (ContactInfoData contacts in tempMessage.ContactInfo)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }

                                                                var message = olmTaskHelper.parseContact(contacts);
                                                                pstFolder.AddMapiMessageItem(message);

                                                                i++;

                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    progressBar1.Value = i;
                                                                    if (message.Subject != null)
                                                                        label2.Text = "Processing " + i.ToString() + ": " + message.Subject.ToString() + "..";
                                                                });



                                                            }
                                                        }
                                                    }


                                                    else if (tempMessage.messagetype == "calendar")
                                                    {
                                                        i = 0;
                                                        if (pstFolder.ContainerClass != "IPF.Note")
                                                        {
                                                            path = path + @"\" + "Calendar";
                                                            AddFolder(path, "calendar");
                                                            pstFolder = getSqlitePath(path.ToString());
                                                        }



                                                        if (tempMessage.appointmentList != null)
                                                        {


                                                            this.Invoke((MethodInvoker)delegate
                                                            {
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

                                                                var message = olmTaskHelper.parseAppointment(appointment);
                                                                pstFolder.AddMapiMessageItem(message);

                                                                
                                                                i++;

                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    try
                                                                    {
                                                                        progressBar1.Value = i;
                                                                        if (message.Subject != null)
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
                                                        i = 0;
                                                        if (tempMessage.taskList != null)
                                                        {
                                                            foreach (TaskInfoData task in tempMessage.taskList)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }

                                                                var message = olmTaskHelper.parseTask(task);
                                                                pstFolder.AddMapiMessageItem(message);

                                                                i++;


                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    progressBar1.Value = i;
                                                                    if (message.Subject != null)
                                                                        label2.Text = "Processing " + i.ToString() + ": " + message.Subject.ToString() + "..";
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

                                                                var message = olmTaskHelper.parseNote(note);
                                                                pstFolder.AddMapiMessageItem(message);

                                                                i++;

                                                                this.Invoke((MethodInvoker)delegate
                                                                {
                                                                    progressBar1.Value = i;
                                                                    if (message.Subject != null)
                                                                        label2.Text = "Processing " + i.ToString() + ": " + message.Subject.ToString() + "..";
                                                                });

                                                            }
                                                        }
                                                    }


                                                    tempMessage = null;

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


                        else if (radioButton9.Checked == true || radioButton3.Checked == true || radioButton5.Checked == true || radioButton6.Checked == true || radioButton7.Checked == true || radioButton10.Checked == true || radioButton11.Checked == true)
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

                                        if (!folder.FolderPath.Contains(@"\Calendar") & !String.IsNullOrEmpty(path))
                                        {

                                            string filename = FilePath + Convert.ToChar(92) + ToBase64(path);

                                            Directory.CreateDirectory(filename);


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

                                                    OLMMessageInfo tempMessage = olmTaskHelper.ParseMessageFromFile(file, file.FileName);


                                                    if (tempMessage.messagetype == "mail")
                                                    {

                                                        if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                        {
                                                            break;
                                                        }

                                                        var message = olmTaskHelper.parseEmail(tempMessage);


                                                        var isfilter = false;

                                                        if (checkBox1.Checked == true)
                                                        {
                                                            if (CompareDateTime(message.DeliveryTime, dateTimePicker1.Value, dateTimePicker2.Value) == true)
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

                                                            if (radioButton9.Checked == true)
                                                            {

                                                                message.Save(filename + Convert.ToChar(92) + i.ToString() + ".pdf");
                                                                i++;
                                                            }

                                                            else if (radioButton6.Checked == true)
                                                            {
                                                                message.Save(filename + Convert.ToChar(92) + i.ToString() + ".eml", SaveOptions.DefaultEml);
                                                                i++;
                                                            }

                                                            else if (radioButton7.Checked == true)
                                                            {
                                                                message.Save(filename + Convert.ToChar(92) + i.ToString() + ".emlx", SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                                                i++;
                                                            }
                                                            else if (radioButton10.Checked == true)
                                                            {
                                                                message.Save(filename + Convert.ToChar(92) + i.ToString() + ".html", SaveOptions.CreateSaveOptions(MailMessageSaveType.HtmlFormat));
                                                                i++;
                                                            }
                                                            else if (radioButton11.Checked == true)
                                                            {
                                                                message.Save(filename + Convert.ToChar(92) + i.ToString() + ".mhtml", SaveOptions.CreateSaveOptions(MailMessageSaveType.MHtmlFormat));
                                                                i++;
                                                            }

                                                        }


                                                        this.Invoke((MethodInvoker)delegate
                                                        {

                                                            if (message.Subject != null)
                                                                label2.Text = "Processing " + i.ToString() + ": " + message.Subject.ToString() + "..";

                                                        });

                                                    }


                                                    else if (tempMessage.messagetype == "contact")
                                                    {
                                                       
                                                        this.Invoke((MethodInvoker)delegate
                                                        {
                                                            progressBar1.Maximum = tempMessage.ContactInfo.Count;
                                                        });


                                                        if (tempMessage.ContactInfo != null)
                                                        {
                                                            i = 0;

                                                            foreach (ContactInfoData contacts in tempMessage.ContactInfo)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }
                                                                var message = olmTaskHelper.parseContact(contacts);

                                                                if(radioButton9.Checked==true)
                                                                {
                                                                    message.Save(filename + Convert.ToChar(92) + i.ToString() + ".vcard", Aspose.Email.Mapi.ContactSaveFormat.Msg);
                                                                    i++;
                                                                }
                                                                else if (radioButton3.Checked == true)
                                                                {
                                                                    message.Save(filename + Convert.ToChar(92) + i.ToString() + ".html", Aspose.Email.Mapi.ContactSaveFormat.VCard);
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


                                                    else if (tempMessage.messagetype == "calendar")
                                                    {

                                                        if (tempMessage.appointmentList != null)
                                                        {

                                                            foreach (AppointmentInfoData appointment in tempMessage.appointmentList)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }
                                                                var message = olmTaskHelper.parseAppointment(appointment);

                                                                if (radioButton9.Checked == true)
                                                                {
                                                                    message.Save(filename + Convert.ToChar(92) + i.ToString() + ".ics", AppointmentSaveFormat.Msg);
                                                                    i++;
                                                                }
                                                                else if (radioButton5.Checked == true)
                                                                {

                                                                    message.Save(filename + Convert.ToChar(92) + i.ToString() + ".html", AppointmentSaveFormat.Ics);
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

                                                                var message = olmTaskHelper.parseTask(task);

                                                                if (radioButton9.Checked == true)
                                                                {

                                                                    message.Save(filename + Convert.ToChar(92) + i.ToString() + ".ics", Aspose.Email.Mapi.TaskSaveFormat.Msg);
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
                                                            foreach (NoteInfoData task in tempMessage.noteList)
                                                            {
                                                                if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                                {
                                                                    break;
                                                                }

                                                                var message = olmTaskHelper.parseNote(task);
                                                                
                                                                if (radioButton9.Checked == true)
                                                                {

                                                                    message.Save(filename + Convert.ToChar(92) + i.ToString() + ".rtf", Aspose.Email.Mapi.NoteSaveFormat.Msg);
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
                                                    var files = System.IO.Directory.GetFiles(filename, "*.*",
                                                                       SearchOption.AllDirectories).Length;

                                                    if(files==0 && Directory.Exists(filename))
                                                    {
                                                        System.IO.Directory.Delete(filename);

                                                    }
                                                        
                                                }
                                                catch
                                                {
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
                        else if (radioButton8.Checked == true)
                        {

                            string filename = FilePath + Convert.ToChar(92) + "Mbox" + Convert.ToChar(92) + "default" + ".mbox";

                            var writer = null as MboxStorageWriter;

                            if (checkBox2.Checked == true)
                            {
                                writer = new MboxrdStorageWriter(filename, false);
                            }


                            foreach (OLMFolderInfo folder in olmfolderInfo)
                            {

                                try
                                {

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

                                        if (!folder.FolderPath.Contains(@"\Calendar") & !String.IsNullOrEmpty(path))
                                        {

                                            string foldermbox = FilePath + Convert.ToChar(92) + path;

                                            if (!IsInsideFolder(FilePath, foldermbox))
                                            {
                                                continue;
                                            }

                                            Directory.CreateDirectory(foldermbox);

                                            var folderName = new DirectoryInfo(foldermbox).Name;

                                            filename = foldermbox + Convert.ToChar(92) + folderName + ".mbox";

                                            if(checkBox2.Checked==false)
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

                                                    OLMMessageInfo tempMessage = olmTaskHelper.ParseMessageFromFile(file, file.FileName);


                                                    if (tempMessage.messagetype == "mail")
                                                    {

                                                        if (SoftwareAs.ToLower() != "premium" && i > 29)
                                                        {
                                                            break;
                                                        }

                                                        try
                                                        {

                                                            var message = olmTaskHelper.parseEmail(tempMessage);


                                                            var isfilter = false;

                                                            if (checkBox1.Checked == true)
                                                            {
                                                                if (CompareDateTime(message.DeliveryTime, dateTimePicker1.Value, dateTimePicker2.Value) == true)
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
                                                                var tempstring1 = tempPath + Convert.ToChar(92) + i.ToString() + ".eml";

                                                                message.Save(tempstring1, SaveOptions.DefaultEml);
                                                                writer.WriteMessage(MailMessage.Load(tempstring1));

                                                                File.Delete(tempstring1);

                                                            }

                                                            i++;
                                                            this.Invoke((MethodInvoker)delegate
                                                            {
                                                                if (message.Subject != null)
                                                                    label2.Text = "Processing " + i.ToString() + ": " + message.Subject.ToString() + "..";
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


                                            if (checkBox2.Checked == false)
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

                            if (checkBox2.Checked == true)
                            {
                                writer.Dispose();

                            }

                        }



                        ReleaseStore();
                    }


                    this.Invoke((MethodInvoker)delegate
                    {
                        button4.Enabled = true;
                        button1.Enabled = true;
                        button3.Enabled = true;
                        button2.Enabled = true;
                        progressBar1.Value = 0;
                        label1.Text = "";
                        reset.Visible = false;
                        circularProgress1.Active = false;

                        label2.Text = "Process Completed";

                        MessageBox.Show("Process Completed", pd.pd_title);
                        Process.Start(FilePath);

                    });

                }
                catch
                {
                }

            }


        }

        private static bool IsInsideFolder(string basePath, string candidate)
        {
            string baseFull = Path.GetFullPath(basePath + Path.DirectorySeparatorChar);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(candidate).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
        
	}
}
