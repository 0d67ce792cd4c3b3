namespace BririZo
{
    partial class FormMain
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

        private void InitializeComponent()
        {
            this.tb_Messages = new System.Windows.Forms.TextBox();
            this.pb_ExtractProgress = new System.Windows.Forms.ProgressBar();
            this.b_ExtractBrowseArchive = new System.Windows.Forms.Button();
            this.pb_ExtractWork = new System.Windows.Forms.ProgressBar();
            this.l_ExtractArchiveName = new System.Windows.Forms.Label();
            this.b_Extract = new System.Windows.Forms.Button();
            this.tb_ExtractArchive = new System.Windows.Forms.TextBox();
            this.l_ExtractProgress = new System.Windows.Forms.Label();
            this.tb_ExtractDirectory = new System.Windows.Forms.TextBox();
            this.b_ExtractBrowseDirectory = new System.Windows.Forms.Button();
            this.l_ExtractDirectory = new System.Windows.Forms.Label();
            this.sfd_Archive = new System.Windows.Forms.SaveFileDialog();
            this.fbd_Directory = new System.Windows.Forms.FolderBrowserDialog();
            this.ofd_Archive = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.l_Language = new System.Windows.Forms.Label();
            this.comboBox_Language = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tb_Messages
            // 
            this.tb_Messages.Location = new System.Drawing.Point(7, 154);
            this.tb_Messages.Multiline = true;
            this.tb_Messages.Name = "tb_Messages";
            this.tb_Messages.ReadOnly = true;
            this.tb_Messages.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tb_Messages.Size = new System.Drawing.Size(348, 168);
            this.tb_Messages.TabIndex = 21;
            this.tb_Messages.WordWrap = false;
            // 
            // pb_ExtractProgress
            // 
            this.pb_ExtractProgress.Location = new System.Drawing.Point(6, 32);
            this.pb_ExtractProgress.Name = "pb_ExtractProgress";
            this.pb_ExtractProgress.Size = new System.Drawing.Size(279, 15);
            this.pb_ExtractProgress.TabIndex = 11;
            // 
            // b_ExtractBrowseArchive
            // 
            this.b_ExtractBrowseArchive.Location = new System.Drawing.Point(291, 86);
            this.b_ExtractBrowseArchive.Name = "b_ExtractBrowseArchive";
            this.b_ExtractBrowseArchive.Size = new System.Drawing.Size(66, 21);
            this.b_ExtractBrowseArchive.TabIndex = 20;
            this.b_ExtractBrowseArchive.Text = "Browse";
            this.b_ExtractBrowseArchive.UseVisualStyleBackColor = true;
            this.b_ExtractBrowseArchive.Click += new System.EventHandler(this.b_ExtractBrowseArchive_Click);
            // 
            // pb_ExtractWork
            // 
            this.pb_ExtractWork.Location = new System.Drawing.Point(6, 52);
            this.pb_ExtractWork.MarqueeAnimationSpeed = 25;
            this.pb_ExtractWork.Name = "pb_ExtractWork";
            this.pb_ExtractWork.Size = new System.Drawing.Size(279, 15);
            this.pb_ExtractWork.TabIndex = 12;
            // 
            // l_ExtractArchiveName
            // 
            this.l_ExtractArchiveName.AutoSize = true;
            this.l_ExtractArchiveName.Location = new System.Drawing.Point(6, 71);
            this.l_ExtractArchiveName.Name = "l_ExtractArchiveName";
            this.l_ExtractArchiveName.Size = new System.Drawing.Size(107, 12);
            this.l_ExtractArchiveName.TabIndex = 19;
            this.l_ExtractArchiveName.Text = "Archive file name";
            // 
            // b_Extract
            // 
            this.b_Extract.Location = new System.Drawing.Point(291, 32);
            this.b_Extract.Name = "b_Extract";
            this.b_Extract.Size = new System.Drawing.Size(66, 35);
            this.b_Extract.TabIndex = 13;
            this.b_Extract.Text = "Extract";
            this.b_Extract.UseVisualStyleBackColor = true;
            this.b_Extract.Click += new System.EventHandler(this.b_Extract_Click);
            // 
            // tb_ExtractArchive
            // 
            this.tb_ExtractArchive.Location = new System.Drawing.Point(6, 86);
            this.tb_ExtractArchive.Name = "tb_ExtractArchive";
            this.tb_ExtractArchive.Size = new System.Drawing.Size(279, 21);
            this.tb_ExtractArchive.TabIndex = 18;
            // 
            // l_ExtractProgress
            // 
            this.l_ExtractProgress.AutoSize = true;
            this.l_ExtractProgress.Location = new System.Drawing.Point(6, 17);
            this.l_ExtractProgress.Name = "l_ExtractProgress";
            this.l_ExtractProgress.Size = new System.Drawing.Size(53, 12);
            this.l_ExtractProgress.TabIndex = 14;
            this.l_ExtractProgress.Text = "Progress";
            // 
            // tb_ExtractDirectory
            // 
            this.tb_ExtractDirectory.Location = new System.Drawing.Point(6, 130);
            this.tb_ExtractDirectory.Name = "tb_ExtractDirectory";
            this.tb_ExtractDirectory.Size = new System.Drawing.Size(279, 21);
            this.tb_ExtractDirectory.TabIndex = 15;
            // 
            // b_ExtractBrowseDirectory
            // 
            this.b_ExtractBrowseDirectory.Location = new System.Drawing.Point(291, 130);
            this.b_ExtractBrowseDirectory.Name = "b_ExtractBrowseDirectory";
            this.b_ExtractBrowseDirectory.Size = new System.Drawing.Size(66, 21);
            this.b_ExtractBrowseDirectory.TabIndex = 17;
            this.b_ExtractBrowseDirectory.Text = "Browse";
            this.b_ExtractBrowseDirectory.UseVisualStyleBackColor = true;
            this.b_ExtractBrowseDirectory.Click += new System.EventHandler(this.b_ExtractBrowseDirectory_Click);
            // 
            // l_ExtractDirectory
            // 
            this.l_ExtractDirectory.AutoSize = true;
            this.l_ExtractDirectory.Location = new System.Drawing.Point(6, 116);
            this.l_ExtractDirectory.Name = "l_ExtractDirectory";
            this.l_ExtractDirectory.Size = new System.Drawing.Size(101, 12);
            this.l_ExtractDirectory.TabIndex = 16;
            this.l_ExtractDirectory.Text = "Output directory";
            // 
            // sfd_Archive
            // 
            this.sfd_Archive.AddExtension = false;
            this.sfd_Archive.CheckFileExists = true;
            this.sfd_Archive.Filter = "BririZoFile(*.odp,*.odp.001)|*.odp;*.odp.001";
            this.sfd_Archive.Title = "Save the archive to...";
            // 
            // ofd_Archive
            // 
            this.ofd_Archive.Title = "Open an archive...";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tb_Messages);
            this.groupBox1.Controls.Add(this.pb_ExtractProgress);
            this.groupBox1.Controls.Add(this.l_ExtractDirectory);
            this.groupBox1.Controls.Add(this.b_ExtractBrowseArchive);
            this.groupBox1.Controls.Add(this.b_ExtractBrowseDirectory);
            this.groupBox1.Controls.Add(this.pb_ExtractWork);
            this.groupBox1.Controls.Add(this.tb_ExtractDirectory);
            this.groupBox1.Controls.Add(this.l_ExtractArchiveName);
            this.groupBox1.Controls.Add(this.l_ExtractProgress);
            this.groupBox1.Controls.Add(this.b_Extract);
            this.groupBox1.Controls.Add(this.tb_ExtractArchive);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(363, 328);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "un pack";
            // 
            // l_Language
            // 
            this.l_Language.AutoSize = true;
            this.l_Language.Location = new System.Drawing.Point(12, 349);
            this.l_Language.Name = "l_Language";
            this.l_Language.Size = new System.Drawing.Size(53, 12);
            this.l_Language.TabIndex = 10;
            this.l_Language.Text = "Language";
            // 
            // comboBox_Language
            // 
            this.comboBox_Language.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Language.FormattingEnabled = true;
            this.comboBox_Language.Location = new System.Drawing.Point(71, 346);
            this.comboBox_Language.Name = "comboBox_Language";
            this.comboBox_Language.Size = new System.Drawing.Size(108, 20);
            this.comboBox_Language.TabIndex = 11;
            this.comboBox_Language.SelectedIndexChanged += new System.EventHandler(this.comboBox_Language_SelectedIndexChanged);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 391);
            this.Controls.Add(this.comboBox_Language);
            this.Controls.Add(this.l_Language);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormMain";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tb_Messages;
        private System.Windows.Forms.ProgressBar pb_ExtractProgress;
        private System.Windows.Forms.Button b_ExtractBrowseArchive;
        private System.Windows.Forms.ProgressBar pb_ExtractWork;
        private System.Windows.Forms.Label l_ExtractArchiveName;
        private System.Windows.Forms.Button b_Extract;
        private System.Windows.Forms.TextBox tb_ExtractArchive;
        private System.Windows.Forms.Label l_ExtractProgress;
        private System.Windows.Forms.TextBox tb_ExtractDirectory;
        private System.Windows.Forms.Button b_ExtractBrowseDirectory;
        private System.Windows.Forms.Label l_ExtractDirectory;
        private System.Windows.Forms.SaveFileDialog sfd_Archive;
        private System.Windows.Forms.FolderBrowserDialog fbd_Directory;
        private System.Windows.Forms.OpenFileDialog ofd_Archive;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label l_Language;
        private System.Windows.Forms.ComboBox comboBox_Language;
    }
}
