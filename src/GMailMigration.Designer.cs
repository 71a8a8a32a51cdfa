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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.textBox9 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPasswords = new System.Windows.Forms.TextBox();
            this.txtEmailid = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnLogin = new System.Windows.Forms.Button();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chkdate = new System.Windows.Forms.CheckBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.endDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.btnMigrate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.lblMigrateStatus = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.loadingCircle2 = new MRG.Controls.UI.LoadingCircle();
            this.label15 = new System.Windows.Forms.Label();
            this.btnLoadPreview = new System.Windows.Forms.Button();
            this.lblMigrateMessage = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox2.SuspendLayout();
            this.groupBox.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.txtPort);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.comboBox2);
            this.groupBox2.Controls.Add(this.textBox9);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.txtPasswords);
            this.groupBox2.Controls.Add(this.txtEmailid);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.btnExit);
            this.groupBox2.Controls.Add(this.btnLogin);
            this.groupBox2.Location = new System.Drawing.Point(235, 108);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(487, 227);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Destination Mailbox Details";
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
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "SSL",
            "NONE",
            "SSLEXPLICIT",
            "STARTTLS",
            "STARTTLSIFAVAILABLE"});
            this.comboBox2.Location = new System.Drawing.Point(151, 160);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(314, 21);
            this.comboBox2.TabIndex = 11;
            // 
            // textBox9
            // 
            this.textBox9.Location = new System.Drawing.Point(151, 29);
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new System.Drawing.Size(314, 20);
            this.textBox9.TabIndex = 10;
            this.textBox9.Text = "imap.gmail.com";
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
            // groupBox
            // 
            this.groupBox.Controls.Add(this.groupBox5);
            this.groupBox.Controls.Add(this.btnMigrate);
            this.groupBox.Controls.Add(this.btnCancel);
            this.groupBox.Location = new System.Drawing.Point(231, 341);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(491, 162);
            this.groupBox.TabIndex = 1;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Select Filter Option";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chkdate);
            this.groupBox5.Controls.Add(this.label24);
            this.groupBox5.Controls.Add(this.label25);
            this.groupBox5.Controls.Add(this.endDateTimePicker);
            this.groupBox5.Controls.Add(this.startDateTimePicker);
            this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox5.Location = new System.Drawing.Point(6, 31);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(481, 86);
            this.groupBox5.TabIndex = 30;
            this.groupBox5.TabStop = false;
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
            // btnMigrate
            // 
            this.btnMigrate.Location = new System.Drawing.Point(267, 124);
            this.btnMigrate.Name = "btnMigrate";
            this.btnMigrate.Size = new System.Drawing.Size(110, 28);
            this.btnMigrate.TabIndex = 3;
            this.btnMigrate.Text = "Cancel";
            this.btnMigrate.UseVisualStyleBackColor = true;
            this.btnMigrate.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(109, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(152, 28);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Start Migration Process";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.Migrate_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.treeView1);
            this.groupBox1.Location = new System.Drawing.Point(2, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(227, 641);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Mail Data";
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.ImageList1;
            this.treeView1.Location = new System.Drawing.Point(3, 16);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(221, 622);
            this.treeView1.TabIndex = 21;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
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
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.panel2);
            this.groupBox9.Controls.Add(this.btnLoadPreview);
            this.groupBox9.Controls.Add(this.lblMigrateMessage);
            this.groupBox9.Controls.Add(this.progressBar1);
            this.groupBox9.Location = new System.Drawing.Point(231, 514);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(490, 132);
            this.groupBox9.TabIndex = 5;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Migration Status";
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.loadingCircle2);
            this.panel2.Controls.Add(this.label15);
            this.panel2.Location = new System.Drawing.Point(270, 78);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(214, 31);
            this.panel2.TabIndex = 23;
            this.panel2.Visible = false;
            // 
            // loadingCircle2
            // 
            this.loadingCircle2.Active = false;
            this.loadingCircle2.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircle2.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.loadingCircle2.InnerCircleRadius = 5;
            this.loadingCircle2.Location = new System.Drawing.Point(0, 3);
            this.loadingCircle2.Name = "loadingCircle2";
            this.loadingCircle2.NumberSpoke = 12;
            this.loadingCircle2.OuterCircleRadius = 11;
            this.loadingCircle2.RotationSpeed = 80;
            this.loadingCircle2.Size = new System.Drawing.Size(37, 24);
            this.loadingCircle2.SpokeThickness = 2;
            this.loadingCircle2.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle2.TabIndex = 15;
            this.loadingCircle2.Text = "loadingCircle2";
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
            // btnLoadPreview
            // 
            this.btnLoadPreview.Location = new System.Drawing.Point(155, 78);
            this.btnLoadPreview.Name = "btnLoadPreview";
            this.btnLoadPreview.Size = new System.Drawing.Size(101, 29);
            this.btnLoadPreview.TabIndex = 2;
            this.btnLoadPreview.Text = "Cancel";
            this.btnLoadPreview.UseVisualStyleBackColor = true;
            this.btnLoadPreview.Click += new System.EventHandler(this.cancelbtn_Click);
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
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.lblMigrateStatus);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GMailMigration";
            this.Text = "Command Writer";
            this.Load += new System.EventHandler(this.GMailMigration_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public System.Windows.Forms.TreeView treeView { get; set; }
        #endregion
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPasswords;
        private System.Windows.Forms.TextBox txtEmailid;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblMigrateStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnLoadPreview;
        private System.Windows.Forms.Button btnMigrate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ImageList ImageList1;
        private System.Windows.Forms.CheckBox chkdate;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.DateTimePicker endDateTimePicker;
        private System.Windows.Forms.DateTimePicker startDateTimePicker;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.TextBox textBox9;
        private System.Windows.Forms.Label lblMigrateMessage;
        private LoadingCircle loadingCircle2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
