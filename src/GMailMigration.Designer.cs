using MRG.Controls.UI;
namespace GardaBex
{
    partial class GMailMigration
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GMailMigration));
            this.grpLogin = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbSecurity = new System.Windows.Forms.ComboBox();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPasswords = new System.Windows.Forms.TextBox();
            this.txtEmailid = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.grpFilter = new System.Windows.Forms.GroupBox();
            this.grpDateFilter = new System.Windows.Forms.GroupBox();
            this.chkdate = new System.Windows.Forms.CheckBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnStartMigration = new System.Windows.Forms.Button();
            this.grpFolders = new System.Windows.Forms.GroupBox();
            this.tvFolders = new System.Windows.Forms.TreeView();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.lblMigrateStatus = new System.Windows.Forms.Label();
            this.grpProgress = new System.Windows.Forms.GroupBox();
            this.pnlLoading = new System.Windows.Forms.Panel();
            this.loadingCircle = new MRG.Controls.UI.LoadingCircle();
            this.label15 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblMigrateMessage = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grpLogin.SuspendLayout();
            this.grpFilter.SuspendLayout();
            this.grpDateFilter.SuspendLayout();
            this.grpFolders.SuspendLayout();
            this.grpProgress.SuspendLayout();
            this.pnlLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpLogin
            // 
            this.grpLogin.Controls.Add(this.label13);
            this.grpLogin.Controls.Add(this.txtPort);
            this.grpLogin.Controls.Add(this.label12);
            this.grpLogin.Controls.Add(this.cmbSecurity);
            this.grpLogin.Controls.Add(this.txtHost);
            this.grpLogin.Controls.Add(this.label3);
            this.grpLogin.Controls.Add(this.txtPasswords);
            this.grpLogin.Controls.Add(this.txtEmailid);
            this.grpLogin.Controls.Add(this.label2);
            this.grpLogin.Controls.Add(this.label1);
            this.grpLogin.Controls.Add(this.btnExit);
            this.grpLogin.Controls.Add(this.btnLogin);
            this.grpLogin.Location = new System.Drawing.Point(235, 108);
            this.grpLogin.Name = "grpLogin";
            this.grpLogin.Size = new System.Drawing.Size(487, 227);
            this.grpLogin.TabIndex = 0;
            this.grpLogin.TabStop = false;
            this.grpLogin.Text = "Destination Mailbox Details";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(21, 138);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(35, 13);
            this.label13.TabIndex = 14;
            this.label13.Text = "Host";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(151, 131);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(314, 20);
            this.txtPort.TabIndex = 13;
            this.txtPort.Text = "993";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(20, 168);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(85, 13);
            this.label12.TabIndex = 12;
            this.label12.Text = "Security Mode";
            // 
            // cmbSecurity
            // 
            this.cmbSecurity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSecurity.FormattingEnabled = true;
            this.cmbSecurity.Items.AddRange(new object[] {
            "SSL",
            "NONE",
            "SSLEXPLICIT",
            "STARTTLS",
            "STARTTLSIFAVAILABLE"});
            this.cmbSecurity.Location = new System.Drawing.Point(151, 160);
            this.cmbSecurity.Name = "cmbSecurity";
            this.cmbSecurity.Size = new System.Drawing.Size(314, 21);
            this.cmbSecurity.TabIndex = 11;
            // 
            // txtHost
            // 
            this.txtHost.Location = new System.Drawing.Point(151, 29);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(314, 20);
            this.txtHost.TabIndex = 10;
            this.txtHost.Text = "imap.gmail.com";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "IMAP Host";
            // 
            // txtPasswords
            // 
            this.txtPasswords.Location = new System.Drawing.Point(151, 98);
            this.txtPasswords.Name = "txtPasswords";
            this.txtPasswords.Size = new System.Drawing.Size(314, 20);
            this.txtPasswords.TabIndex = 5;
            this.txtPasswords.UseSystemPasswordChar = true;
            // 
            // txtEmailid
            // 
            this.txtEmailid.Location = new System.Drawing.Point(151, 65);
            this.txtEmailid.Name = "txtEmailid";
            this.txtEmailid.Size = new System.Drawing.Size(314, 20);
            this.txtEmailid.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Password";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "G-Mail Email Address";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(308, 187);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(84, 32);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "Cancel";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_click);
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(176, 187);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(126, 32);
            this.btnLogin.TabIndex = 0;
            this.btnLogin.Text = "Test Authentication";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // grpFilter
            // 
            this.grpFilter.Controls.Add(this.grpDateFilter);
            this.grpFilter.Controls.Add(this.btnCancel);
            this.grpFilter.Controls.Add(this.btnStartMigration);
            this.grpFilter.Location = new System.Drawing.Point(231, 341);
            this.grpFilter.Name = "grpFilter";
            this.grpFilter.Size = new System.Drawing.Size(491, 162);
            this.grpFilter.TabIndex = 1;
            this.grpFilter.TabStop = false;
            this.grpFilter.Text = "Select Filter Option";
            // 
            // grpDateFilter
            // 
            this.grpDateFilter.Controls.Add(this.chkdate);
            this.grpDateFilter.Controls.Add(this.label24);
            this.grpDateFilter.Controls.Add(this.label25);
            this.grpDateFilter.Controls.Add(this.endDateTimePicker);
            this.grpDateFilter.Controls.Add(this.startDateTimePicker);
            this.grpDateFilter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.grpDateFilter.Location = new System.Drawing.Point(6, 31);
            this.grpDateFilter.Name = "grpDateFilter";
            this.grpDateFilter.Size = new System.Drawing.Size(481, 86);
            this.grpDateFilter.TabIndex = 30;
            this.grpDateFilter.TabStop = false;
            // 
            // chkdate
            // 
            this.chkdate.AutoSize = true;
            this.chkdate.Location = new System.Drawing.Point(7, 0);
            this.chkdate.Name = "chkdate";
            this.chkdate.Size = new System.Drawing.Size(108, 17);
            this.chkdate.TabIndex = 4;
            this.chkdate.Text = "Migrate by Date Filter";
            this.chkdate.UseVisualStyleBackColor = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(18, 60);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(52, 13);
            this.label24.TabIndex = 3;
            this.label24.Text = "End Date";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(19, 33);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(55, 13);
            this.label25.TabIndex = 2;
            this.label25.Text = "Start Date";
            // 
            // endDateTimePicker
            // 
            this.endDateTimePicker.Location = new System.Drawing.Point(76, 56);
            this.endDateTimePicker.Name = "endDateTimePicker";
            this.endDateTimePicker.Size = new System.Drawing.Size(392, 20);
            this.endDateTimePicker.TabIndex = 1;
            // 
            // startDateTimePicker
            // 
            this.startDateTimePicker.Location = new System.Drawing.Point(76, 29);
            this.startDateTimePicker.Name = "startDateTimePicker";
            this.startDateTimePicker.Size = new System.Drawing.Size(392, 20);
            this.startDateTimePicker.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(267, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(110, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnStartMigration
            // 
            this.btnStartMigration.Location = new System.Drawing.Point(109, 124);
            this.btnStartMigration.Name = "btnStartMigration";
            this.btnStartMigration.Size = new System.Drawing.Size(152, 28);
            this.btnStartMigration.TabIndex = 2;
            this.btnStartMigration.Text = "Start Migration Process";
            this.btnStartMigration.UseVisualStyleBackColor = true;
            this.btnStartMigration.Click += new System.EventHandler(this.Migrate_Click);
            // 
            // grpFolders
            // 
            this.grpFolders.Controls.Add(this.tvFolders);
            this.grpFolders.Location = new System.Drawing.Point(2, 12);
            this.grpFolders.Name = "grpFolders";
            this.grpFolders.Size = new System.Drawing.Size(227, 641);
            this.grpFolders.TabIndex = 2;
            this.grpFolders.TabStop = false;
            this.grpFolders.Text = "Mail Data";
            // 
            // tvFolders
            // 
            this.tvFolders.CheckBoxes = true;
            this.tvFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvFolders.FullRowSelect = true;
            this.tvFolders.HideSelection = false;
            this.tvFolders.ImageIndex = 0;
            this.tvFolders.ImageList = this.ImageList1;
            this.tvFolders.Location = new System.Drawing.Point(3, 16);
            this.tvFolders.Name = "tvFolders";
            this.tvFolders.SelectedImageIndex = 0;
            this.tvFolders.Size = new System.Drawing.Size(221, 622);
            this.tvFolders.TabIndex = 21;
            this.tvFolders.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvFolders_AfterCheck);
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList1.Images.SetKeyName(0, "Closedfolder.png");
            this.ImageList1.Images.SetKeyName(1, "Closedfolder.png");
            this.ImageList1.Images.SetKeyName(2, "mail.png");
            this.ImageList1.Images.SetKeyName(3, "calendar.png");
            this.ImageList1.Images.SetKeyName(4, "contact.ico");
            this.ImageList1.Images.SetKeyName(5, "task.png");
            this.ImageList1.Images.SetKeyName(6, "journal.png");
            this.ImageList1.Images.SetKeyName(7, "note.ico");
            this.ImageList1.Images.SetKeyName(8, "search (2).png");
            this.ImageList1.Images.SetKeyName(9, "original.png");
            this.ImageList1.Images.SetKeyName(10, "Closedfolder.png");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label4.Location = new System.Drawing.Point(533, 83);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(90, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Validating User...";
            // 
            // lblMigrateStatus
            // 
            this.lblMigrateStatus.AutoSize = true;
            this.lblMigrateStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMigrateStatus.ForeColor = System.Drawing.Color.Green;
            this.lblMigrateStatus.Location = new System.Drawing.Point(629, 83);
            this.lblMigrateStatus.Name = "lblMigrateStatus";
            this.lblMigrateStatus.Size = new System.Drawing.Size(92, 13);
            this.lblMigrateStatus.TabIndex = 4;
            this.lblMigrateStatus.Text = "Logged In";
            // 
            // grpProgress
            // 
            this.grpProgress.Controls.Add(this.pnlLoading);
            this.grpProgress.Controls.Add(this.btnClose);
            this.grpProgress.Controls.Add(this.lblMigrateMessage);
            this.grpProgress.Controls.Add(this.progressBar1);
            this.grpProgress.Location = new System.Drawing.Point(231, 514);
            this.grpProgress.Name = "grpProgress";
            this.grpProgress.Size = new System.Drawing.Size(490, 132);
            this.grpProgress.TabIndex = 5;
            this.grpProgress.TabStop = false;
            this.grpProgress.Text = "Migration Status";
            // 
            // pnlLoading
            // 
            this.pnlLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlLoading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlLoading.Controls.Add(this.loadingCircle);
            this.pnlLoading.Controls.Add(this.label15);
            this.pnlLoading.Location = new System.Drawing.Point(270, 78);
            this.pnlLoading.Name = "pnlLoading";
            this.pnlLoading.Size = new System.Drawing.Size(214, 31);
            this.pnlLoading.TabIndex = 23;
            this.pnlLoading.Visible = false;
            // 
            // loadingCircle
            // 
            this.loadingCircle.Active = false;
            this.loadingCircle.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircle.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.loadingCircle.InnerCircleRadius = 5;
            this.loadingCircle.Location = new System.Drawing.Point(0, 3);
            this.loadingCircle.Name = "loadingCircle";
            this.loadingCircle.NumberSpoke = 12;
            this.loadingCircle.OuterCircleRadius = 11;
            this.loadingCircle.RotationSpeed = 80;
            this.loadingCircle.Size = new System.Drawing.Size(37, 24);
            this.loadingCircle.SpokeThickness = 2;
            this.loadingCircle.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle.TabIndex = 15;
            this.loadingCircle.Text = "loadingCircle";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(38, 7);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(157, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "Migration prosess is running...";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(155, 78);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(101, 29);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblMigrateMessage
            // 
            this.lblMigrateMessage.AutoSize = true;
            this.lblMigrateMessage.Location = new System.Drawing.Point(6, 33);
            this.lblMigrateMessage.Name = "lblMigrateMessage";
            this.lblMigrateMessage.Size = new System.Drawing.Size(52, 13);
            this.lblMigrateMessage.TabIndex = 1;
            this.lblMigrateMessage.Text = "Please Wait!!";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(6, 49);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(478, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(233, 1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(490, 65);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // GMailMigration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 657);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.grpProgress);
            this.Controls.Add(this.lblMigrateStatus);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.grpFilter);
            this.Controls.Add(this.grpFolders);
            this.Controls.Add(this.grpLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GMailMigration";
            this.Text = "Command Writer";
            this.Load += new System.EventHandler(this.GMailMigration_Load);
            this.grpLogin.ResumeLayout(false);
            this.grpLogin.PerformLayout();
            this.grpFilter.ResumeLayout(false);
            this.grpDateFilter.ResumeLayout(false);
            this.grpDateFilter.PerformLayout();
            this.grpFolders.ResumeLayout(false);
            this.grpProgress.ResumeLayout(false);
            this.grpProgress.PerformLayout();
            this.pnlLoading.ResumeLayout(false);
            this.pnlLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public System.Windows.Forms.TreeView treeView { get; set; }
        #endregion
        private System.Windows.Forms.GroupBox grpLogin;
        private System.Windows.Forms.GroupBox grpFilter;
        private System.Windows.Forms.GroupBox grpDateFilter;
        private System.Windows.Forms.GroupBox grpFolders;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPasswords;
        private System.Windows.Forms.TextBox txtEmailid;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblMigrateStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnStartMigration;
        private System.Windows.Forms.TreeView tvFolders;
        private System.Windows.Forms.GroupBox grpProgress;
        private System.Windows.Forms.Panel pnlLoading;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ImageList ImageList1;
        private System.Windows.Forms.CheckBox chkdate;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.DateTimePicker endDateTimePicker;
        private System.Windows.Forms.DateTimePicker startDateTimePicker;
        private System.Windows.Forms.ComboBox cmbSecurity;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.Label lblMigrateMessage;
        private LoadingCircle loadingCircle;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
