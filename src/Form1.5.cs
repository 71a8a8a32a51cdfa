using SevenZip;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using tXg2sLUerb5tjrXGra;

namespace GardaBex
{
    public partial class Form1 : Form
    {
        void NfHYmWWcW1(clsMessageHeader header)
        {
            ArchiveFileInfo entry = header.entry;
            yUclOrqgqh.jbeWlRIVpJ(olmfileInfo);
            OLMMessageInfo message = yUclOrqgqh.ElOW9ePvhV(entry, entry.FileName);
            OEc0jLQ5Eh.Items.Clear();
            string folderPath = hUMl6ToSAZ + XWkicgCLHX8VS8YdrI.IK9kX3wMML(30);
            EraseDirectory(folderPath, true);
            if (message.messagetype == XWkicgCLHX8VS8YdrI.IK9kX3wMML(9650))
            {
                FYp0A0Bp0S.Text = yUclOrqgqh.bJGTzFU9Nt(message.MessageInfo.FromEmailAddress);
                j1k01Pl7KT.Text = yUclOrqgqh.AMyTqL6GvL(message.MessageInfo.Subject);
                qvg0yJTf16.Text = yUclOrqgqh.bJGTzFU9Nt(message.MessageInfo.ToEmailAddress);
                vPR0NqPOaY.Text = yUclOrqgqh.bJGTzFU9Nt(message.MessageInfo.CcEmailAddress);
                mnh0sgB2fa.Text = yUclOrqgqh.HofTshS1Q7(message.MessageInfo.ReceivedTime).ToString();
                if (header.Att)
                {
                    try
                    {
                        if (message.MessageInfo.EmailAttachments.Count > 0)
                        {
                            foreach (Attachments attach in message.MessageInfo.EmailAttachments)
                            {
                                MethodInvoker invoker = null;
                                bm bdm = new bm();
                                bdm.jd = this;
                                bdm.attachmentName = "";
                                foreach (NodeAttibute NetAttibute in attach.Attachment)
                                {
                                    if (NetAttibute.Name.ToLower().ToString() == XWkicgCLHX8VS8YdrI.IK9kX3wMML(70))
                                    {
                                        bdm.attachmentName = NetAttibute.Value.ToString();
                                    }
                                    else if (NetAttibute.Name.ToLower().ToString() == XWkicgCLHX8VS8YdrI.IK9kX3wMML(108))
                                    {
                                        yUclOrqgqh.AMyTqL6GvL(NetAttibute.Value.ToString());
                                    }
                                }
                                bdm.destinationPath = hUMl6ToSAZ + XWkicgCLHX8VS8YdrI.IK9kX3wMML(12) + Path.GetFileName(bdm.attachmentName);
                                bdm.destinationPath = yUclOrqgqh.uAaTebCI9V(attach.FullPath, bdm.destinationPath);
                                if (yHc0chUlDS.InvokeRequired)
                                {
                                    yHc0chUlDS.Invoke(invoker = invoker ?? new MethodInvoker(bdm.je));
                                }
                                else
                                {
                                    OEc0jLQ5Eh.Items.Add(bdm.attachmentName, PHJl5QAsqc.AddFileIcon(bdm.destinationPath));
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                if (message.MessageInfo.HasHTML == XWkicgCLHX8VS8YdrI.IK9kX3wMML(0))
                {
                    string path = hUMl6ToSAZ + XWkicgCLHX8VS8YdrI.IK9kX3wMML(33028);
                    StreamWriter STRbody = new StreamWriter(path, false, Encoding.UTF8);
                    STRbody.Write(yUclOrqgqh.AMyTqL6GvL(message.MessageInfo.HTMLBody));
                    STRbody.Close();
                    if (File.Exists(path))
                    {
                        ycC02rXJB1.Url = new Uri(path);
                    }
                }
                else if (message.MessageInfo.HasRichText == XWkicgCLHX8VS8YdrI.IK9kX3wMML(0))
                {
                    string path = hUMl6ToSAZ + XWkicgCLHX8VS8YdrI.IK9kX3wMML(36760);
                    StreamWriter STRbody = new StreamWriter(path);
                    STRbody.Write(yUclOrqgqh.AMyTqL6GvL(message.MessageInfo.TextBody));
                    STRbody.Close();
                    if (File.Exists(path))
                    {
                        ycC02rXJB1.Url = new Uri(path);
                    }
                }
                else
                {
                    string path = hUMl6ToSAZ + XWkicgCLHX8VS8YdrI.IK9kX3wMML(36760);
                    StreamWriter STRbody = new StreamWriter(path);
                    STRbody.Write(yUclOrqgqh.AMyTqL6GvL(message.MessageInfo.TextBody));
                    STRbody.Close();
                    if (File.Exists(path))
                    {
                        ycC02rXJB1.Url = new Uri(path);
                    }
                }
            }
        }

        void bP3YdSPswN(object sender, EventArgs e)
        {
            Process.Start(pd.pd_about_url);
        }

        void X7TYMLZWSQ(object sender, EventArgs e)
        {
            SaveData MainDC = new SaveData();
            MainDC.Owner = (Form)this;
            MainDC.tempPath = hUMl6ToSAZ;
            MainDC.treeView = yHc0chUlDS;
            MainDC.SoftwareAs = SMdlSY6ndZ;
            MainDC.SourceOLMPath = B4glg7bZp3;
            MainDC.FolderList = E9DlB85qjw;
            MainDC.pd = pd;
            MainDC.olmfolderInfo = olmfolderInfo;
            MainDC.olmfileInfo = olmfileInfo;
            MainDC.zipfile = opxlHpOZhD;
            MainDC.sourceFileListData = sourceFileListData;
            MainDC.DestinationStoreName = csylEaLNNv;
            MainDC.FormClosed += new FormClosedEventHandler(Lrr07E7a02);
            MainDC.StartPosition = FormStartPosition.CenterParent;
            MainDC.ShowDialog();
        }

        void sfxYgKTgvj(object sender, EventArgs e)
        {
            Process.Start(pd.pd_buyurl);
        }

        void MypYVoyfWT(object sender, EventArgs e)
        {
            Process.Start(pd.pd_support_url);
        }

        void bIVYJwgriy(object sender, EventArgs e)
        {
            E62YkyJ1JW(null, null);
        }

        void qg1YHxaACc(object sender, EventArgs e)
        {
            X7TYMLZWSQ(null, null);
        }

        void adRY8NTEPW(object sender, EventArgs e)
        {
            Close();
        }

        void uMnYOOSWPA(object sender, EventArgs e)
        {
            Process.Start(pd.pd_about_url);
        }

        void bSNY2kCj6s(object sender, EventArgs e)
        {
            Process.Start(pd.pd_buyurl);
        }

        void z8jYXSey3p(object sender, EventArgs e)
        {
            Process.Start(pd.pd_helpurl);
        }

        void qkAYj93qel(object sender, EventArgs e)
        {
            if (yHc0chUlDS.Nodes.Count == 0)
            {
                return;
            }
            Office365 MainDC = new Office365();
            MainDC.Owner = (Form)this;
            MainDC.tempPath = hUMl6ToSAZ;
            MainDC.treeView = yHc0chUlDS;
            MainDC.SoftwareAs = SMdlSY6ndZ;
            MainDC.SourceOLMPath = B4glg7bZp3;
            MainDC.FolderList = E9DlB85qjw;
            MainDC.pd = pd;
            MainDC.Plan = lc.Plan;
            MainDC.olmfolderInfo = olmfolderInfo;
            MainDC.olmfileInfo = olmfileInfo;
            MainDC.zipfile = opxlHpOZhD;
            MainDC.sourceFileListData = sourceFileListData;
            MainDC.DestinationStoreName = csylEaLNNv;
            MainDC.FormClosed += new FormClosedEventHandler(huM0rEGf7e);
            MainDC.StartPosition = FormStartPosition.CenterParent;
            MainDC.ShowDialog();
        }

        void xbVYh6Sxqr(object sender, EventArgs e)
        {
            e5NlM5ofBm = true;
        }

        void YRSYnTbnN2(object sender, FormClosingEventArgs e)
        {
            if (MessageBox.Show(XWkicgCLHX8VS8YdrI.IK9kX3wMML(36788), pd.pd_title, MessageBoxButtons.YesNo) == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        void rK3YIqbpWq(object sender, EventArgs e)
        {
        }

        void ztJYcrBcar(object sender, EventArgs e)
        {
            if (this.FU20MsvF61.Items.Count == 0)
            {
                return;
            }
            RightExportItems MainDC = new RightExportItems();
            MainDC.Owner = (Form)this;
            MainDC.tempPath = hUMl6ToSAZ;
            MainDC.folderClass = jLBlUUhcjD;
            MainDC.SoftwareAs = SMdlSY6ndZ;
            MainDC.OLMFilePath = B4glg7bZp3;
            MainDC.objectListView1 = this.FU20MsvF61;
            MainDC.FileList = giflZGPekX;
            MainDC.pd = pd;
            MainDC.SelectedFolder = kLflkInpWA;
            MainDC.DestinationStoreName = csylEaLNNv;
            MainDC.FormClosed += new FormClosedEventHandler(fwy0TosXXW);
            MainDC.StartPosition = FormStartPosition.CenterScreen;
            MainDC.ShowDialog();
        }

        void HF0Yef1XXC(object sender, EventArgs e)
        {
            if (yHc0chUlDS.Nodes.Count == 0)
            {
                return;
            }
            GMailMigration MainDC = new GMailMigration();
            MainDC.Owner = (Form)this;
            MainDC.tempPath = hUMl6ToSAZ;
            MainDC.treeView = yHc0chUlDS;
            MainDC.SoftwareAs = SMdlSY6ndZ;
            MainDC.SourceOLMPath = B4glg7bZp3;
            MainDC.FolderList = E9DlB85qjw;
            MainDC.pd = pd;
            MainDC.Plan = lc.Plan;
            MainDC.olmfolderInfo = olmfolderInfo;
            MainDC.olmfileInfo = olmfileInfo;
            MainDC.zipfile = opxlHpOZhD;
            MainDC.sourceFileListData = sourceFileListData;
            MainDC.DestinationStoreName = csylEaLNNv;
            MainDC.FormClosed += new FormClosedEventHandler(MwT0WNmIw6);
            MainDC.StartPosition = FormStartPosition.CenterParent;
            MainDC.ShowDialog();
        }

        void vOFYGb9wR7()
        {
            if (software_activation())
            {
                try
                {
                    PdName = pd.pd_title;
                    this.SMdlSY6ndZ = XWkicgCLHX8VS8YdrI.IK9kX3wMML(14600);
                    this.Text = PdName + XWkicgCLHX8VS8YdrI.IK9kX3wMML(24490) + pd.pd_version;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, pd.pd_title);
                }
                return;
            }
            try
            {
                this.SMdlSY6ndZ = XWkicgCLHX8VS8YdrI.IK9kX3wMML(14160);
                PdName = pd.pd_title;
                this.Text = PdName + XWkicgCLHX8VS8YdrI.IK9kX3wMML(36868) + pd.pd_version;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, pd.pd_title);
            }
        }

        void MyeYsuvJr1()
        {
            yHc0chUlDS.ImageList = QlQ0IZ1HPQ;
        }

        static void tsjYttNAk4(object sender, FormClosedEventArgs e)
        {
        }

        void SjTYwxHClx()
        {
            this.aef0RTK7J1.Enabled = false;
            this.FJR0pEP5Cw.Enabled = false;
            this.hXqlLtKT8L.Enabled = false;
        }

        void pkoYaoLLRG()
        {
            this.xIS0eZQyB0.Value = 0;
            yHc0chUlDS.ExpandAll();
            this.YLf0G7iZE2.Visible = false;
            gCjl9cSXxN.Visible = false;
            eFslr91B6X.Active = false;
            YZslTkD5Dl.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(22774);
        }

        void FZsYfE70sZ()
        {
            this.aef0RTK7J1.Enabled = true;
            this.FJR0pEP5Cw.Enabled = true;
            this.hXqlLtKT8L.Enabled = true;
        }

        void PBaYKIUx5N()
        {
            yHc0chUlDS.BeginUpdate();
        }

        void YSFYNCFlMl()
        {
            yHc0chUlDS.EndUpdate();
        }

        void S3aYyAiS6Z()
        {
            yHc0chUlDS.Enabled = false;
            this.FU20MsvF61.ClearObjects();
            gCjl9cSXxN.Visible = true;
            eFslr91B6X.Active = true;
            kbSl7iLgrd.Visible = true;
        }

        void q6WY1ju84h()
        {
            this.Q2c0H6xyHW.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(32744);
            this.m1Z08h6Cfr.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(22494);
            this.Qbv0OFjQRo.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(22528);
        }

        void j4BYAtqv8X()
        {
            this.Q2c0H6xyHW.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(32772);
            this.m1Z08h6Cfr.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(32802);
            this.Qbv0OFjQRo.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(32826);
        }

        void IZiYqba5GC()
        {
            this.Q2c0H6xyHW.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(32848);
            this.m1Z08h6Cfr.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(32870);
            this.Qbv0OFjQRo.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(22528);
        }

        void xryYpF8Iv3()
        {
            this.Q2c0H6xyHW.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(32890);
            this.m1Z08h6Cfr.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(12524);
            this.Qbv0OFjQRo.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(22528);
        }

        void cmsYzEAHfc()
        {
            this.Q2c0H6xyHW.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(32902);
            this.m1Z08h6Cfr.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(32930);
            this.Qbv0OFjQRo.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(22528);
        }

        void U3U09Ic6U2()
        {
            yHc0chUlDS.Enabled = true;
            gCjl9cSXxN.Visible = false;
            eFslr91B6X.Active = false;
            kbSl7iLgrd.Visible = false;
        }

        static void Lrr07E7a02(object sender, FormClosedEventArgs e)
        {
        }

        static void huM0rEGf7e(object sender, FormClosedEventArgs e)
        {
        }

        static void fwy0TosXXW(object sender, FormClosedEventArgs e)
        {
        }

        static void MwT0WNmIw6(object sender, FormClosedEventArgs e)
        {
        }

        static Form1()
        {
            a13s9KusqPM9XPwISu.Dwrq6PXVOkdEcU4s8t.k6WXnLPzsipng();
            PdName = XWkicgCLHX8VS8YdrI.IK9kX3wMML(36904);
        }

        private sealed class bb
        {
            public TreeNode Node;
            public Form1 ie;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bb()
            {
                a13s9KusqPM9XPwISu.Dwrq6PXVOkdEcU4s8t.k6WXnLPzsipng();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ig()
            {
                Node.Checked = true;
            }
        }

        private sealed class bc
        {
            public bb ih;
            public int imageIndex;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bc()
            {
                a13s9KusqPM9XPwISu.Dwrq6PXVOkdEcU4s8t.k6WXnLPzsipng();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ii()
            {
                ih.ie.gCjl9cSXxN.Visible = true;
                ih.ie.eFslr91B6X.Active = true;
                ih.ie.YZslTkD5Dl.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(26772);
                ih.Node = ih.ie.yHc0chUlDS.Nodes.Add(ih.ie.B4glg7bZp3, ih.ie.B4glg7bZp3, imageIndex, imageIndex);
            }
        }

        private sealed class bd
        {
            public Exception ex;
            public Form1 ij;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bd()
            {
                a13s9KusqPM9XPwISu.Dwrq6PXVOkdEcU4s8t.k6WXnLPzsipng();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ik()
            {
                ij.YLf0G7iZE2.Text = ex.Message;
            }
        }

        private sealed class be
        {
            public ArchiveFileInfo entry;
            public Form1 il;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public be()
            {
                a13s9KusqPM9XPwISu.Dwrq6PXVOkdEcU4s8t.k6WXnLPzsipng();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void im()
            {
                ToolStripStatusLabel statusLabel = il.YLf0G7iZE2;
                ArchiveFileInfo archiveEntry = entry;
                statusLabel.Text = archiveEntry.FileName;
            }
        }

        private sealed class bf
        {
            public TreeNode lastNode;
            public string subPathAgg;
            public Form1 io;
            public TreeNode treeView;
            public string path;
            public char pathSeparator;
            public OLMFolderInfo tempFolder;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bf()
            {
                a13s9KusqPM9XPwISu.Dwrq6PXVOkdEcU4s8t.k6WXnLPzsipng();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ip()
            {
                io.YLf0G7iZE2.Text = path;
                foreach (string item in path.Split(new char[] { pathSeparator }))
                {
                    if (item != "")
                    {
                        try
                        {
                            subPathAgg = subPathAgg + item + pathSeparator;
                            TreeNode[] nodes = treeView.Nodes.Find(subPathAgg, true);
                            if (nodes.Length == 0)
                            {
                                clsFolderList folder = null;
                                if (lastNode == null)
                                {
                                    int imageIndex = io.xwyYl9alyr(item, item);
                                    lastNode = treeView.Nodes.Add(subPathAgg, item, imageIndex, imageIndex);
                                    folder = new clsFolderList();
                                    folder.FullPath = lastNode.FullPath;
                                    folder.type = io.NlCYoRZsy3(item);
                                    folder.TreeNode = lastNode;
                                    io.E9DlB85qjw.Add(folder);
                                }
                                else
                                {
                                    int imageIndex = io.xwyYl9alyr(item, item);
                                    lastNode = lastNode.Nodes.Add(subPathAgg, item, imageIndex, imageIndex);
                                    folder = new clsFolderList();
                                    folder.FullPath = lastNode.FullPath;
                                    folder.type = io.NlCYoRZsy3(item);
                                    folder.TreeNode = lastNode;
                                    io.E9DlB85qjw.Add(folder);
                                }
                            }
                            else
                            {
                                lastNode = nodes[0];
                            }
                        }
                        catch { }
                    }
                }
                tempFolder.TreeNode = lastNode;
            }
        }

        private sealed class bg
        {
            public BrowseLoadDialog frm;
            public Form1 iq;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bg()
            {
                a13s9KusqPM9XPwISu.Dwrq6PXVOkdEcU4s8t.k6WXnLPzsipng();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void ir(object sender, FormClosedEventArgs e)
            {
                if ((this.frm != null) && !this.frm.CancelProcess)
                {
                    this.iq.hUMl6ToSAZ = this.frm.tempPath;
                    this.iq.yeOlVhHxGu = false;
                    this.iq.sourceFileListData = this.frm.sourceFileListData;
                    this.iq.yHc0chUlDS.Nodes.Clear();
                    try
                    {
                        this.iq.UkKlQFUu6t = false;
                        try
                        {
                            BackgroundWorker worker = new BackgroundWorker();
                            worker.DoWork += new DoWorkEventHandler(this.iq.iQBY3ZJ3AE);
                            worker.RunWorkerAsync();
                        }
                        catch
                        {
                        }
                        this.iq.YLf0G7iZE2.Text = XWkicgCLHX8VS8YdrI.IK9kX3wMML(22220);
                        this.iq.YLf0G7iZE2.Visible = true;
                        this.frm = null;
                    }
                    catch
                    {
                    }
                }
            }
        }

        private sealed class bh
        {
            public clsMessageHeader msg;
            public Form1 it;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bh()
            {
                a13s9KusqPM9XPwISu.Dwrq6PXVOkdEcU4s8t.k6WXnLPzsipng();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void iu()
            {
                it.YLf0G7iZE2.Text = msg.szSubject;
            }
        }
    }
}
