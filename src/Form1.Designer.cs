using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GardaBex
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.browserOLMoutlookFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buyNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSource = new System.Windows.Forms.ToolStripButton();
            this.btnConvert = new System.Windows.Forms.ToolStripButton();
            this.btnTarget = new System.Windows.Forms.ToolStripButton();
            this.btnGmail = new System.Windows.Forms.ToolStripButton();
            this.btnAbout = new System.Windows.Forms.ToolStripButton();
            this.btnBuy = new System.Windows.Forms.ToolStripButton();
            this.btnSupport = new System.Windows.Forms.ToolStripButton();
            this.btnExit = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.labelStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelStatusDetail = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewFolder = new System.Windows.Forms.TreeView();
            this.labelCategory = new System.Windows.Forms.Label();
            this.outlookBar1 = new OutlookStyleControls.OutlookBar();
            this.imageListFolders = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.messageListView = new Paravit.FastObjectListView();
            this.olvColumnStatus = new Paravit.OLVColumn();
            this.olvColumnAttachment = new Paravit.OLVColumn();
            this.olvColumnSubject = new Paravit.OLVColumn();
            this.olvColumnFrom = new Paravit.OLVColumn();
            this.olvColumnDate = new Paravit.OLVColumn();
            this.imageListStatus = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.exportItemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panelProgress = new System.Windows.Forms.Panel();
            this.loadingCircle = new MRG.Controls.UI.LoadingCircle();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnStop = new System.Windows.Forms.Button();
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.fileListView = new System.Windows.Forms.ListView();
            this.tableHeader = new System.Windows.Forms.TableLayoutPanel();
            this.labelFrom = new System.Windows.Forms.Label();
            this.labelSubject = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelCc = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panelProgress.SuspendLayout();
            this.tableHeader.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip1
            //
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileToolStripMenuItem, this.helpToolStripMenuItem });
            this.menuStrip1.Name = "menuStrip1";
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.browserOLMoutlookFormToolStripMenuItem, this.convertToolStripMenuItem, this.exitToolStripMenuItem });
            this.fileToolStripMenuItem.Text = "&File";
            this.browserOLMoutlookFormToolStripMenuItem.Text = "&Add OLM Files...";
            this.browserOLMoutlookFormToolStripMenuItem.Click += new System.EventHandler(this.BrowserOLMoutlookFormToolStripMenuItem_Click);
            this.convertToolStripMenuItem.Text = "&Convert...";
            this.convertToolStripMenuItem.Click += new System.EventHandler(this.convertToolStripMenuItem_Click);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.helpContentsToolStripMenuItem, this.buyNowToolStripMenuItem, this.aboutToolStripMenuItem });
            this.helpToolStripMenuItem.Text = "&Help";
            this.helpContentsToolStripMenuItem.Text = "&Help";
            this.helpContentsToolStripMenuItem.Click += new System.EventHandler(this.helpContentsToolStripMenuItem_Click);
            this.buyNowToolStripMenuItem.Text = "&Buy Now";
            this.buyNowToolStripMenuItem.Click += new System.EventHandler(this.buyNowToolStripMenuItem_Click);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            //
            // toolStrip1
            //
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.btnSource, this.btnConvert, this.btnTarget, this.btnGmail, this.btnAbout, this.btnBuy, this.btnSupport, this.btnExit });
            this.toolStrip1.Name = "toolStrip1";
            this.btnSource.Text = "Add OLM";
            this.btnSource.Click += new System.EventHandler(this.btnSource_Click);
            this.btnConvert.Text = "Convert";
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            this.btnTarget.Text = "Office 365";
            this.btnTarget.Click += new System.EventHandler(this.btnTarget_Click);
            this.btnGmail.Text = "Gmail / IMAP";
            this.btnGmail.Click += new System.EventHandler(this.btnGmail_Click);
            this.btnAbout.Text = "About";
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            this.btnBuy.Text = "Buy Now";
            this.btnBuy.Click += new System.EventHandler(this.btnBuy_Click);
            this.btnSupport.Text = "Support";
            this.btnSupport.Click += new System.EventHandler(this.btnSupport_Click);
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            //
            // statusStrip1
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.labelStatus, this.labelStatusDetail });
            this.statusStrip1.Name = "statusStrip1";
            this.labelStatus.Name = "labelStatus";
            this.labelStatusDetail.Name = "labelStatusDetail";
            this.labelStatusDetail.Spring = true;
            this.labelStatusDetail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // splitContainer1: folders | items and preview
            //
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeViewFolder);
            this.splitContainer1.Panel1.Controls.Add(this.labelCategory);
            this.splitContainer1.Panel1.Controls.Add(this.outlookBar1);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.panelProgress);
            this.splitContainer1.Size = new System.Drawing.Size(1000, 590);
            this.splitContainer1.SplitterDistance = 260;
            this.labelCategory.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCategory.Name = "labelCategory";
            this.labelCategory.Size = new System.Drawing.Size(260, 24);
            this.labelCategory.Text = "Folders";
            this.labelCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.treeViewFolder.CheckBoxes = true;
            this.treeViewFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewFolder.HideSelection = false;
            this.treeViewFolder.Name = "treeViewFolder";
            this.treeViewFolder.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFolder_AfterCheck);
            this.treeViewFolder.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.FolderTree_AfterSelect);
            this.outlookBar1.Buttons.Add(new OutlookStyleControls.OutlookBarButton("Contacts", null));
            this.outlookBar1.Buttons.Add(new OutlookStyleControls.OutlookBarButton("Mail", null));
            this.outlookBar1.Buttons.Add(new OutlookStyleControls.OutlookBarButton("Calendar", null));
            this.outlookBar1.Buttons.Add(new OutlookStyleControls.OutlookBarButton("Notes", null));
            this.outlookBar1.Buttons.Add(new OutlookStyleControls.OutlookBarButton("Journal", null));
            this.outlookBar1.Buttons.Add(new OutlookStyleControls.OutlookBarButton("Tasks", null));
            this.outlookBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.outlookBar1.Name = "outlookBar1";
            this.outlookBar1.Size = new System.Drawing.Size(260, 192);
            this.outlookBar1.ButtonClick += new OutlookStyleControls.OutlookBar.ButtonClickEventHandler(this.OutlookBar1_ButtonClick);
            // folder icons (blank placeholders), indices 0-12 of GetFolderImageIndex
            this.imageListFolders.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListFolders.ImageSize = new System.Drawing.Size(16, 16);
            for (int i = 0; i < 13; i++)
            {
                this.imageListFolders.Images.Add(new System.Drawing.Bitmap(16, 16));
            }
            //
            // splitContainer2: item list | preview
            //
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Panel1.Controls.Add(this.messageListView);
            this.splitContainer2.Panel2.Controls.Add(this.webBrowser2);
            this.splitContainer2.Panel2.Controls.Add(this.fileListView);
            this.splitContainer2.Panel2.Controls.Add(this.tableHeader);
            this.splitContainer2.Size = new System.Drawing.Size(736, 590);
            this.splitContainer2.SplitterDistance = 250;
            //
            // messageListView
            //
            this.messageListView.AllColumns.Add(this.olvColumnStatus);
            this.messageListView.AllColumns.Add(this.olvColumnAttachment);
            this.messageListView.AllColumns.Add(this.olvColumnSubject);
            this.messageListView.AllColumns.Add(this.olvColumnFrom);
            this.messageListView.AllColumns.Add(this.olvColumnDate);
            this.messageListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.olvColumnStatus, this.olvColumnAttachment, this.olvColumnSubject, this.olvColumnFrom, this.olvColumnDate });
            this.messageListView.CheckBoxes = true;
            this.messageListView.ContextMenuStrip = this.contextMenuStrip1;
            this.messageListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageListView.FullRowSelect = true;
            this.messageListView.HideSelection = false;
            this.messageListView.Name = "messageListView";
            this.messageListView.ShowImagesOnSubItems = true;
            this.messageListView.SmallImageList = this.imageListStatus;
            this.messageListView.View = System.Windows.Forms.View.Details;
            this.messageListView.SelectionChanged += new System.EventHandler(this.ItemList_SelectionChanged);
            this.olvColumnStatus.Width = 24;
            this.olvColumnAttachment.Width = 24;
            this.olvColumnSubject.AspectName = "szSubject";
            this.olvColumnSubject.Text = "Subject";
            this.olvColumnSubject.Width = 300;
            this.olvColumnFrom.AspectName = "szFrom";
            this.olvColumnFrom.Text = "From";
            this.olvColumnFrom.Width = 200;
            this.olvColumnDate.AspectName = "szDate";
            this.olvColumnDate.Text = "Date";
            this.olvColumnDate.Width = 140;
            // status and attachment images of the item list (blank placeholders)
            foreach (string key in new string[] { "6", "8", "10", StringTable.Get(22404), StringTable.Get(22428), StringTable.Get(22616), StringTable.Get(9708) })
            {
                this.imageListStatus.Images.Add(key, new System.Drawing.Bitmap(16, 16));
            }
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.exportItemsToolStripMenuItem });
            this.exportItemsToolStripMenuItem.Text = "Export Items...";
            this.exportItemsToolStripMenuItem.Click += new System.EventHandler(this.exportItemsToolStripMenuItem_Click);
            //
            // panelProgress
            //
            this.panelProgress.Controls.Add(this.loadingCircle);
            this.panelProgress.Controls.Add(this.progressBar);
            this.panelProgress.Controls.Add(this.btnStop);
            this.panelProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProgress.Name = "panelProgress";
            this.panelProgress.Size = new System.Drawing.Size(700, 36);
            this.panelProgress.Visible = false;
            this.loadingCircle.Location = new System.Drawing.Point(4, 2);
            this.loadingCircle.Name = "loadingCircle";
            this.loadingCircle.Size = new System.Drawing.Size(32, 32);
            this.progressBar.Location = new System.Drawing.Point(44, 8);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(300, 20);
            this.btnStop.Location = new System.Drawing.Point(352, 6);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 24);
            this.btnStop.Text = "Stop";
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            //
            // mail header: From, Subject, To, Cc, Date
            //
            this.tableHeader.ColumnCount = 2;
            this.tableHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableHeader.Name = "tableHeader";
            this.tableHeader.Size = new System.Drawing.Size(700, 100);
            Label[] values = new Label[] { this.labelFrom, this.labelSubject, this.labelTo, this.labelCc, this.labelDate };
            string[] captions = new string[] { "From:", "Subject:", "To:", "Cc:", "Date:" };
            for (int i = 0; i < values.Length; i++)
            {
                values[i].AutoSize = true;
                values[i].UseMnemonic = false;
                this.tableHeader.Controls.Add(new Label { Text = captions[i], AutoSize = true }, 0, i);
                this.tableHeader.Controls.Add(values[i], 1, i);
            }
            //
            // fileListView (attachments), webBrowser2 (preview)
            //
            this.fileListView.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fileListView.Name = "fileListView";
            this.fileListView.Size = new System.Drawing.Size(700, 48);
            this.fileListView.View = System.Windows.Forms.View.List;
            this.webBrowser2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser2.Name = "webBrowser2";
            //
            // Form1
            //
            this.ClientSize = new System.Drawing.Size(1000, 660);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.statusStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OLM Converter";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panelProgress.ResumeLayout(false);
            this.tableHeader.ResumeLayout(false);
            this.tableHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem browserOLMoutlookFormToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buyNowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnSource;
        private System.Windows.Forms.ToolStripButton btnConvert;
        private System.Windows.Forms.ToolStripButton btnTarget;
        private System.Windows.Forms.ToolStripButton btnGmail;
        private System.Windows.Forms.ToolStripButton btnAbout;
        private System.Windows.Forms.ToolStripButton btnBuy;
        private System.Windows.Forms.ToolStripButton btnSupport;
        private System.Windows.Forms.ToolStripButton btnExit;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel labelStatus;
        private System.Windows.Forms.ToolStripStatusLabel labelStatusDetail;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeViewFolder;
        private System.Windows.Forms.Label labelCategory;
        private OutlookStyleControls.OutlookBar outlookBar1;
        private System.Windows.Forms.ImageList imageListFolders;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private Paravit.FastObjectListView messageListView;
        private Paravit.OLVColumn olvColumnStatus;
        private Paravit.OLVColumn olvColumnAttachment;
        private Paravit.OLVColumn olvColumnSubject;
        private Paravit.OLVColumn olvColumnFrom;
        private Paravit.OLVColumn olvColumnDate;
        private System.Windows.Forms.ImageList imageListStatus;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem exportItemsToolStripMenuItem;
        private System.Windows.Forms.Panel panelProgress;
        private MRG.Controls.UI.LoadingCircle loadingCircle;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.WebBrowser webBrowser2;
        private System.Windows.Forms.ListView fileListView;
        private System.Windows.Forms.TableLayoutPanel tableHeader;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.Label labelSubject;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.Label labelCc;
        private System.Windows.Forms.Label labelDate;

        // state of the window (licence, product, loaded archives, selected folder)
        private string userName, registeredName, productCode, serialNumber, activationCode, registeredEmail, expireDate, registerDate, licenseMessage;
        private string licenseType, programKey, registryKeyPath, tempPath, sourceFilePath;
        private ImageList smallImageList, largeImageList;
        private IconListManager iconListManager;
        private sourceFileList currentSourceFile;
        private List<sourceFileList> sourceFileListData;
        private List<clsFolderList> folderList;
        private Point lastLocation;
        private FormWindowState lastWindowState;
        private Lisense lc;
        private Product pd;
        private static string PdName;
        private List<OLMFolderInfo> olmfolderInfo;
        private List<OLMFileInfo> olmfileInfo;
        private FolderDataProcessor folderProcessor;
        private bool isLoaded;
        private OLMParsing.OLMItemReader itemReader = new OLMParsing.OLMItemReader();
        private SevenZip.SevenZipExtractor zipfile;
        private string selectedFolderPath, listedFolderPath, destinationStoreName, folderClass;
        private List<SevenZip.ArchiveFileInfo> fileList;
        private List<clsMessageHeader> messageHeaderList;
        private bool stopListing, itemsLoaded, foldersLoaded;
    }
}
