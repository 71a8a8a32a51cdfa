using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using SevenZip;

namespace GardaBex
{
    partial class SaveData
    {
        public string tempPath { get; set; }
        public TreeView treeView { get; set; }
        public string SoftwareAs { get; set; }
        public string SourceOLMPath { get; set; }
        public List<clsFolderList> FolderList { get; set; }
        public Product pd { get; set; }
        public List<OLMFolderInfo> olmfolderInfo { get; set; }
        public List<OLMFileInfo> olmfileInfo { get; set; }
        public SevenZipExtractor zipfile { get; set; }
        public List<sourceFileList> sourceFileListData { get; set; }
        public string DestinationStoreName { get; set; }
        public string FilePath { get; set; }

        private string pstFileName;
        private int pstFileNumber;
        private string pstFilePath;
        private Thread exportThread;
        private ThreadStart exportThreadStart;
        private int terminateProcess;
        private List<TreeNode> folderNodes = new List<TreeNode>();
        private string ExportAs;
        private List<ExportDataOption> exportOptions = new List<ExportDataOption>();
        private OLMParsing.OLMItemReader olmReader;
        private string currentFolderPath;
        private FolderInfo pstFolder;
        private PersonalStorage pstStorage;

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.treeData = new System.Windows.Forms.TreeView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.exportpst = new System.Windows.Forms.RadioButton();
            this.exportmsg = new System.Windows.Forms.RadioButton();
            this.exporteml = new System.Windows.Forms.RadioButton();
            this.exportemlx = new System.Windows.Forms.RadioButton();
            this.exporthtml = new System.Windows.Forms.RadioButton();
            this.exportmhtml = new System.Windows.Forms.RadioButton();
            this.exportvcf = new System.Windows.Forms.RadioButton();
            this.exportics = new System.Windows.Forms.RadioButton();
            this.exportmbox = new System.Windows.Forms.RadioButton();
            this.chkSingleMbox = new System.Windows.Forms.CheckBox();
            this.grpPstOptions = new System.Windows.Forms.GroupBox();
            this.lblSplitSize = new System.Windows.Forms.Label();
            this.textFileSize = new System.Windows.Forms.ComboBox();
            this.ckbFileName = new System.Windows.Forms.CheckBox();
            this.chkDateFilter = new System.Windows.Forms.CheckBox();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.lblDestination = new System.Windows.Forms.Label();
            this.txtDestination = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.circularProgress1 = new MRG.Controls.UI.LoadingCircle();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.ExportOptionList = new Paravit.ObjectListView();
            this.chkFormatOption = new System.Windows.Forms.CheckBox();
            this.pnlFormatOption = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.grpPstOptions.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeData
            // 
            this.treeData.CheckBoxes = true;
            this.treeData.Location = new System.Drawing.Point(12, 12);
            this.treeData.Name = "treeData";
            this.treeData.Size = new System.Drawing.Size(300, 440);
            this.treeData.TabIndex = 0;
            this.treeData.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeData_AfterCheck);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.exportpst);
            this.groupBox1.Controls.Add(this.exportmsg);
            this.groupBox1.Controls.Add(this.exporteml);
            this.groupBox1.Controls.Add(this.exportemlx);
            this.groupBox1.Controls.Add(this.exporthtml);
            this.groupBox1.Controls.Add(this.exportmhtml);
            this.groupBox1.Controls.Add(this.exportvcf);
            this.groupBox1.Controls.Add(this.exportics);
            this.groupBox1.Controls.Add(this.exportmbox);
            this.groupBox1.Controls.Add(this.chkSingleMbox);
            this.groupBox1.Location = new System.Drawing.Point(324, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 124);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Export as";
            // 
            // radio buttons (format)
            // 
            this.exportpst.Checked = true;
            this.exportpst.Location = new System.Drawing.Point(12, 20);
            this.exportpst.Name = "exportpst";
            this.exportpst.Size = new System.Drawing.Size(120, 20);
            this.exportpst.TabStop = true;
            this.exportpst.Text = "PST (Outlook)";
            this.exportmsg.Location = new System.Drawing.Point(132, 20);
            this.exportmsg.Name = "exportmsg";
            this.exportmsg.Size = new System.Drawing.Size(120, 20);
            this.exportmsg.Text = "MSG (Outlook)";
            this.exporteml.Location = new System.Drawing.Point(252, 20);
            this.exporteml.Name = "exporteml";
            this.exporteml.Size = new System.Drawing.Size(120, 20);
            this.exporteml.Text = "EML";
            this.exportemlx.Location = new System.Drawing.Point(12, 44);
            this.exportemlx.Name = "exportemlx";
            this.exportemlx.Size = new System.Drawing.Size(120, 20);
            this.exportemlx.Text = "EMLX";
            this.exporthtml.Location = new System.Drawing.Point(132, 44);
            this.exporthtml.Name = "exporthtml";
            this.exporthtml.Size = new System.Drawing.Size(120, 20);
            this.exporthtml.Text = "HTML";
            this.exportmhtml.Location = new System.Drawing.Point(252, 44);
            this.exportmhtml.Name = "exportmhtml";
            this.exportmhtml.Size = new System.Drawing.Size(120, 20);
            this.exportmhtml.Text = "MHTML";
            this.exportvcf.Location = new System.Drawing.Point(12, 68);
            this.exportvcf.Name = "exportvcf";
            this.exportvcf.Size = new System.Drawing.Size(120, 20);
            this.exportvcf.Text = "vCard (contacts)";
            this.exportics.Location = new System.Drawing.Point(132, 68);
            this.exportics.Name = "exportics";
            this.exportics.Size = new System.Drawing.Size(120, 20);
            this.exportics.Text = "ICS (calendar)";
            this.exportmbox.Location = new System.Drawing.Point(252, 68);
            this.exportmbox.Name = "exportmbox";
            this.exportmbox.Size = new System.Drawing.Size(120, 20);
            this.exportmbox.Text = "MBOX";
            // 
            // chkSingleMbox
            // 
            this.chkSingleMbox.Location = new System.Drawing.Point(12, 94);
            this.chkSingleMbox.Name = "chkSingleMbox";
            this.chkSingleMbox.Size = new System.Drawing.Size(360, 20);
            this.chkSingleMbox.Text = "One MBOX file for all folders";
            // 
            // grpPstOptions
            // 
            this.grpPstOptions.Controls.Add(this.lblSplitSize);
            this.grpPstOptions.Controls.Add(this.textFileSize);
            this.grpPstOptions.Controls.Add(this.ckbFileName);
            this.grpPstOptions.Location = new System.Drawing.Point(324, 142);
            this.grpPstOptions.Name = "grpPstOptions";
            this.grpPstOptions.Size = new System.Drawing.Size(384, 76);
            this.grpPstOptions.TabIndex = 2;
            this.grpPstOptions.TabStop = false;
            this.grpPstOptions.Text = "PST options";
            this.lblSplitSize.Location = new System.Drawing.Point(12, 22);
            this.lblSplitSize.Name = "lblSplitSize";
            this.lblSplitSize.Size = new System.Drawing.Size(120, 20);
            this.lblSplitSize.Text = "Split PST size (GB)";
            this.textFileSize.Items.AddRange(new object[] { "1", "2", "5", "10", "20" });
            this.textFileSize.Location = new System.Drawing.Point(132, 20);
            this.textFileSize.Name = "textFileSize";
            this.textFileSize.Size = new System.Drawing.Size(80, 21);
            this.textFileSize.Leave += new System.EventHandler(this.SplitSizeCombo_Leave);
            this.ckbFileName.Location = new System.Drawing.Point(12, 48);
            this.ckbFileName.Name = "ckbFileName";
            this.ckbFileName.Size = new System.Drawing.Size(360, 20);
            this.ckbFileName.Text = "Number the PST file name";
            // 
            // date filter
            // 
            this.chkDateFilter.Location = new System.Drawing.Point(324, 228);
            this.chkDateFilter.Name = "chkDateFilter";
            this.chkDateFilter.Size = new System.Drawing.Size(384, 20);
            this.chkDateFilter.TabIndex = 3;
            this.chkDateFilter.Text = "Only mails dated between";
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFrom.Location = new System.Drawing.Point(324, 252);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(188, 20);
            this.dtpFrom.TabIndex = 4;
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpTo.Location = new System.Drawing.Point(520, 252);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(188, 20);
            this.dtpTo.TabIndex = 5;
            // 
            // destination
            // 
            this.lblDestination.Location = new System.Drawing.Point(324, 284);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Size = new System.Drawing.Size(384, 18);
            this.lblDestination.Text = "Destination folder";
            this.txtDestination.Location = new System.Drawing.Point(324, 304);
            this.txtDestination.Name = "txtDestination";
            this.txtDestination.ReadOnly = true;
            this.txtDestination.Size = new System.Drawing.Size(290, 20);
            this.txtDestination.TabIndex = 6;
            this.btnBrowse.Location = new System.Drawing.Point(620, 302);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(88, 24);
            this.btnBrowse.TabIndex = 7;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // progress
            // 
            this.label1.Location = new System.Drawing.Point(324, 336);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(384, 18);
            this.label1.Click += new System.EventHandler(this.Label1_Click);
            this.label2.Location = new System.Drawing.Point(324, 356);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(384, 18);
            this.label2.Click += new System.EventHandler(this.Label2_Click);
            this.progressBar1.Location = new System.Drawing.Point(324, 378);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(384, 18);
            this.pnlProgress.Controls.Add(this.circularProgress1);
            this.pnlProgress.Location = new System.Drawing.Point(324, 404);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(48, 48);
            this.pnlProgress.Visible = false;
            this.circularProgress1.Active = false;
            this.circularProgress1.Location = new System.Drawing.Point(0, 0);
            this.circularProgress1.Name = "circularProgress1";
            this.circularProgress1.Size = new System.Drawing.Size(48, 48);
            // 
            // buttons
            // 
            this.btnStart.Location = new System.Drawing.Point(428, 424);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(88, 28);
            this.btnStart.TabIndex = 8;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            this.btnCancel.Location = new System.Drawing.Point(524, 424);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 28);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnClose.Location = new System.Drawing.Point(620, 424);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 28);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // export option list and format option (hidden)
            // 
            this.ExportOptionList.CheckBoxes = true;
            this.ExportOptionList.Name = "ExportOptionList";
            this.ExportOptionList.Visible = false;
            this.ExportOptionList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ExportOptionList_ItemChecked);
            this.ExportOptionList.SelectedIndexChanged += new System.EventHandler(this.ExportOptionList_SelectedIndexChanged);
            this.chkFormatOption.Name = "chkFormatOption";
            this.chkFormatOption.Visible = false;
            this.pnlFormatOption.Name = "pnlFormatOption";
            this.pnlFormatOption.Visible = false;
            // 
            // SaveData
            // 
            this.ClientSize = new System.Drawing.Size(720, 464);
            this.Controls.Add(this.treeData);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpPstOptions);
            this.Controls.Add(this.chkDateFilter);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.dtpTo);
            this.Controls.Add(this.lblDestination);
            this.Controls.Add(this.txtDestination);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.ExportOptionList);
            this.Controls.Add(this.chkFormatOption);
            this.Controls.Add(this.pnlFormatOption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveData";
            this.Text = "Convert";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveForm_FormClosing);
            this.Load += new System.EventHandler(this.SaveForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.grpPstOptions.ResumeLayout(false);
            this.pnlProgress.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TreeView treeData;
        private GroupBox groupBox1;
        private RadioButton exportpst;
        private RadioButton exportmsg;
        private RadioButton exporteml;
        private RadioButton exportemlx;
        private RadioButton exporthtml;
        private RadioButton exportmhtml;
        private RadioButton exportvcf;
        private RadioButton exportics;
        private RadioButton exportmbox;
        private CheckBox chkSingleMbox;
        private GroupBox grpPstOptions;
        private Label lblSplitSize;
        private ComboBox textFileSize;
        private CheckBox ckbFileName;
        private CheckBox chkDateFilter;
        private DateTimePicker dtpFrom;
        private DateTimePicker dtpTo;
        private Label lblDestination;
        private TextBox txtDestination;
        private Button btnBrowse;
        private Label label1;
        private Label label2;
        private ProgressBar progressBar1;
        private Panel pnlProgress;
        private MRG.Controls.UI.LoadingCircle circularProgress1;
        private Button btnStart;
        private Button btnCancel;
        private Button btnClose;
        private Paravit.ObjectListView ExportOptionList;
        private CheckBox chkFormatOption;
        private Panel pnlFormatOption;
    }
}
