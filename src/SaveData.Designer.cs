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
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton9 = new System.Windows.Forms.RadioButton();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.radioButton10 = new System.Windows.Forms.RadioButton();
            this.radioButton11 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.chmPST = new System.Windows.Forms.GroupBox();
            this.lblSplitSize = new System.Windows.Forms.Label();
            this.textFileSize = new System.Windows.Forms.ComboBox();
            this.ckbFileName = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.lblDestination = new System.Windows.Forms.Label();
            this.txtDestination = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.reset = new System.Windows.Forms.Panel();
            this.circularProgress1 = new MRG.Controls.UI.LoadingCircle();
            this.button2 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.ME8bfkwgsM = new Paravit.ObjectListView();
            this.qxybihaRLA = new System.Windows.Forms.CheckBox();
            this.arVbXDhb9J = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.chmPST.SuspendLayout();
            this.reset.SuspendLayout();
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
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.radioButton9);
            this.groupBox1.Controls.Add(this.radioButton6);
            this.groupBox1.Controls.Add(this.radioButton7);
            this.groupBox1.Controls.Add(this.radioButton10);
            this.groupBox1.Controls.Add(this.radioButton11);
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Controls.Add(this.radioButton5);
            this.groupBox1.Controls.Add(this.radioButton8);
            this.groupBox1.Controls.Add(this.checkBox2);
            this.groupBox1.Location = new System.Drawing.Point(324, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 124);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Export as";
            // 
            // radio buttons (format)
            // 
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(12, 20);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(120, 20);
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "PST (Outlook)";
            this.radioButton9.Location = new System.Drawing.Point(132, 20);
            this.radioButton9.Name = "radioButton9";
            this.radioButton9.Size = new System.Drawing.Size(120, 20);
            this.radioButton9.Text = "MSG (Outlook)";
            this.radioButton6.Location = new System.Drawing.Point(252, 20);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(120, 20);
            this.radioButton6.Text = "EML";
            this.radioButton7.Location = new System.Drawing.Point(12, 44);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(120, 20);
            this.radioButton7.Text = "EMLX";
            this.radioButton10.Location = new System.Drawing.Point(132, 44);
            this.radioButton10.Name = "radioButton10";
            this.radioButton10.Size = new System.Drawing.Size(120, 20);
            this.radioButton10.Text = "HTML";
            this.radioButton11.Location = new System.Drawing.Point(252, 44);
            this.radioButton11.Name = "radioButton11";
            this.radioButton11.Size = new System.Drawing.Size(120, 20);
            this.radioButton11.Text = "MHTML";
            this.radioButton3.Location = new System.Drawing.Point(12, 68);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(120, 20);
            this.radioButton3.Text = "vCard (contacts)";
            this.radioButton5.Location = new System.Drawing.Point(132, 68);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(120, 20);
            this.radioButton5.Text = "ICS (calendar)";
            this.radioButton8.Location = new System.Drawing.Point(252, 68);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(120, 20);
            this.radioButton8.Text = "MBOX";
            // 
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(12, 94);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(360, 20);
            this.checkBox2.Text = "One MBOX file for all folders";
            // 
            // chmPST
            // 
            this.chmPST.Controls.Add(this.lblSplitSize);
            this.chmPST.Controls.Add(this.textFileSize);
            this.chmPST.Controls.Add(this.ckbFileName);
            this.chmPST.Location = new System.Drawing.Point(324, 142);
            this.chmPST.Name = "chmPST";
            this.chmPST.Size = new System.Drawing.Size(384, 76);
            this.chmPST.TabIndex = 2;
            this.chmPST.TabStop = false;
            this.chmPST.Text = "PST options";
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
            this.checkBox1.Location = new System.Drawing.Point(324, 228);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(384, 20);
            this.checkBox1.TabIndex = 3;
            this.checkBox1.Text = "Only mails dated between";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(324, 252);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(188, 20);
            this.dateTimePicker1.TabIndex = 4;
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new System.Drawing.Point(520, 252);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(188, 20);
            this.dateTimePicker2.TabIndex = 5;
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
            this.button1.Location = new System.Drawing.Point(620, 302);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(88, 24);
            this.button1.TabIndex = 7;
            this.button1.Text = "Browse...";
            this.button1.Click += new System.EventHandler(this.button1_Click);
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
            this.reset.Controls.Add(this.circularProgress1);
            this.reset.Location = new System.Drawing.Point(324, 404);
            this.reset.Name = "reset";
            this.reset.Size = new System.Drawing.Size(48, 48);
            this.reset.Visible = false;
            this.circularProgress1.Active = false;
            this.circularProgress1.Location = new System.Drawing.Point(0, 0);
            this.circularProgress1.Name = "circularProgress1";
            this.circularProgress1.Size = new System.Drawing.Size(48, 48);
            // 
            // buttons
            // 
            this.button2.Location = new System.Drawing.Point(428, 424);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(88, 28);
            this.button2.TabIndex = 8;
            this.button2.Text = "Start";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button4.Location = new System.Drawing.Point(524, 424);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(88, 28);
            this.button4.TabIndex = 9;
            this.button4.Text = "Cancel";
            this.button4.Click += new System.EventHandler(this.SaveForm_Shown);
            this.button3.Location = new System.Drawing.Point(620, 424);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(88, 28);
            this.button3.TabIndex = 10;
            this.button3.Text = "Close";
            this.button3.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // export option list, attachment option (the earlier layout's, kept hidden)
            // 
            this.ME8bfkwgsM.CheckBoxes = true;
            this.ME8bfkwgsM.Name = "ME8bfkwgsM";
            this.ME8bfkwgsM.Visible = false;
            this.ME8bfkwgsM.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ExportOptionList_ItemChecked);
            this.ME8bfkwgsM.SelectedIndexChanged += new System.EventHandler(this.ExportOptionList_SelectedIndexChanged);
            this.qxybihaRLA.Name = "qxybihaRLA";
            this.qxybihaRLA.Visible = false;
            this.arVbXDhb9J.Name = "arVbXDhb9J";
            this.arVbXDhb9J.Visible = false;
            // 
            // SaveData
            // 
            this.ClientSize = new System.Drawing.Size(720, 464);
            this.Controls.Add(this.treeData);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.chmPST);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.lblDestination);
            this.Controls.Add(this.txtDestination);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.reset);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.ME8bfkwgsM);
            this.Controls.Add(this.qxybihaRLA);
            this.Controls.Add(this.arVbXDhb9J);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveData";
            this.Text = "Convert";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveForm_FormClosing);
            this.Load += new System.EventHandler(this.SaveForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.chmPST.ResumeLayout(false);
            this.reset.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TreeView treeData;
        private GroupBox groupBox1;
        private RadioButton radioButton1;
        private RadioButton radioButton9;
        private RadioButton radioButton6;
        private RadioButton radioButton7;
        private RadioButton radioButton10;
        private RadioButton radioButton11;
        private RadioButton radioButton3;
        private RadioButton radioButton5;
        private RadioButton radioButton8;
        private CheckBox checkBox2;
        private GroupBox chmPST;
        private Label lblSplitSize;
        private ComboBox textFileSize;
        private CheckBox ckbFileName;
        private CheckBox checkBox1;
        private DateTimePicker dateTimePicker1;
        private DateTimePicker dateTimePicker2;
        private Label lblDestination;
        private TextBox txtDestination;
        private Button button1;
        private Label label1;
        private Label label2;
        private ProgressBar progressBar1;
        private Panel reset;
        private MRG.Controls.UI.LoadingCircle circularProgress1;
        private Button button2;
        private Button button4;
        private Button button3;
        private Paravit.ObjectListView ME8bfkwgsM;
        private CheckBox qxybihaRLA;
        private Panel arVbXDhb9J;
    }
}
