namespace SPOnlineDownloader
{
    partial class Downloader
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Downloader));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tbcMain = new System.Windows.Forms.TabPage();
            this.lblLocalPath = new System.Windows.Forms.Label();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnLoadSite = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lstSiteCollection = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSpSiteUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnIncreBackup = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblDuration = new System.Windows.Forms.Label();
            this.lblEndsOn = new System.Windows.Forms.Label();
            this.lblStartsOn = new System.Windows.Forms.Label();
            this.lstViewer = new System.Windows.Forms.RichTextBox();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblFailed = new System.Windows.Forms.Label();
            this.lblSuccessed = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnStart = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.DownloadBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.IncreDownloadBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.tabControl1.SuspendLayout();
            this.tbcMain.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tbcMain);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(82, 58);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1718, 844);
            this.tabControl1.TabIndex = 0;
            // 
            // tbcMain
            // 
            this.tbcMain.Controls.Add(this.lblLocalPath);
            this.tbcMain.Controls.Add(this.txtFolderPath);
            this.tbcMain.Controls.Add(this.txtPassword);
            this.tbcMain.Controls.Add(this.btnLoadSite);
            this.tbcMain.Controls.Add(this.label4);
            this.tbcMain.Controls.Add(this.txtUserName);
            this.tbcMain.Controls.Add(this.lstSiteCollection);
            this.tbcMain.Controls.Add(this.label3);
            this.tbcMain.Controls.Add(this.txtSpSiteUrl);
            this.tbcMain.Controls.Add(this.label2);
            this.tbcMain.Controls.Add(this.label1);
            this.tbcMain.Location = new System.Drawing.Point(8, 39);
            this.tbcMain.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tbcMain.Name = "tbcMain";
            this.tbcMain.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tbcMain.Size = new System.Drawing.Size(1702, 797);
            this.tbcMain.TabIndex = 0;
            this.tbcMain.Text = "Configuration";
            this.tbcMain.UseVisualStyleBackColor = true;
            // 
            // lblLocalPath
            // 
            this.lblLocalPath.AutoSize = true;
            this.lblLocalPath.Location = new System.Drawing.Point(196, 248);
            this.lblLocalPath.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblLocalPath.Name = "lblLocalPath";
            this.lblLocalPath.Size = new System.Drawing.Size(114, 25);
            this.lblLocalPath.TabIndex = 24;
            this.lblLocalPath.Text = "Local Path";
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.Location = new System.Drawing.Point(338, 242);
            this.txtFolderPath.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.Size = new System.Drawing.Size(664, 31);
            this.txtFolderPath.TabIndex = 4;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(338, 177);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(664, 31);
            this.txtPassword.TabIndex = 3;
            // 
            // btnLoadSite
            // 
            this.btnLoadSite.Location = new System.Drawing.Point(478, 565);
            this.btnLoadSite.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnLoadSite.Name = "btnLoadSite";
            this.btnLoadSite.Size = new System.Drawing.Size(268, 77);
            this.btnLoadSite.TabIndex = 6;
            this.btnLoadSite.Text = "Load Site Collection";
            this.btnLoadSite.UseVisualStyleBackColor = true;
            this.btnLoadSite.Click += new System.EventHandler(this.btnLoadSite_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(206, 177);
            this.label4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(106, 25);
            this.label4.TabIndex = 1;
            this.label4.Text = "Password";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(338, 112);
            this.txtUserName.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(664, 31);
            this.txtUserName.TabIndex = 2;
            // 
            // lstSiteCollection
            // 
            this.lstSiteCollection.FormattingEnabled = true;
            this.lstSiteCollection.ItemHeight = 25;
            this.lstSiteCollection.Location = new System.Drawing.Point(338, 325);
            this.lstSiteCollection.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.lstSiteCollection.Name = "lstSiteCollection";
            this.lstSiteCollection.Size = new System.Drawing.Size(664, 179);
            this.lstSiteCollection.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(196, 117);
            this.label3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 25);
            this.label3.TabIndex = 2;
            this.label3.Text = "UserName";
            // 
            // txtSpSiteUrl
            // 
            this.txtSpSiteUrl.Location = new System.Drawing.Point(338, 42);
            this.txtSpSiteUrl.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtSpSiteUrl.Name = "txtSpSiteUrl";
            this.txtSpSiteUrl.Size = new System.Drawing.Size(664, 31);
            this.txtSpSiteUrl.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(164, 325);
            this.label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(150, 25);
            this.label2.TabIndex = 8;
            this.label2.Text = "Site Collection";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 48);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(305, 25);
            this.label1.TabIndex = 7;
            this.label1.Text = "Sharepoint Online Tenant URL";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.btnIncreBackup);
            this.tabPage2.Controls.Add(this.lblStatus);
            this.tabPage2.Controls.Add(this.lblDuration);
            this.tabPage2.Controls.Add(this.lblEndsOn);
            this.tabPage2.Controls.Add(this.lblStartsOn);
            this.tabPage2.Controls.Add(this.lstViewer);
            this.tabPage2.Controls.Add(this.lblTotal);
            this.tabPage2.Controls.Add(this.lblFailed);
            this.tabPage2.Controls.Add(this.lblSuccessed);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.btnStart);
            this.tabPage2.Controls.Add(this.progressBar1);
            this.tabPage2.Location = new System.Drawing.Point(8, 39);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tabPage2.Size = new System.Drawing.Size(1702, 797);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Download";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnIncreBackup
            // 
            this.btnIncreBackup.Location = new System.Drawing.Point(1252, 171);
            this.btnIncreBackup.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnIncreBackup.Name = "btnIncreBackup";
            this.btnIncreBackup.Size = new System.Drawing.Size(386, 75);
            this.btnIncreBackup.TabIndex = 38;
            this.btnIncreBackup.Text = "Start Incremental BackUp";
            this.btnIncreBackup.UseVisualStyleBackColor = true;
            this.btnIncreBackup.Click += new System.EventHandler(this.btnIncreBackup_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(44, 154);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 25);
            this.lblStatus.TabIndex = 37;
            // 
            // lblDuration
            // 
            this.lblDuration.AutoSize = true;
            this.lblDuration.Location = new System.Drawing.Point(894, 329);
            this.lblDuration.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(0, 25);
            this.lblDuration.TabIndex = 36;
            // 
            // lblEndsOn
            // 
            this.lblEndsOn.AutoSize = true;
            this.lblEndsOn.Location = new System.Drawing.Point(894, 275);
            this.lblEndsOn.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblEndsOn.Name = "lblEndsOn";
            this.lblEndsOn.Size = new System.Drawing.Size(0, 25);
            this.lblEndsOn.TabIndex = 35;
            // 
            // lblStartsOn
            // 
            this.lblStartsOn.AutoSize = true;
            this.lblStartsOn.Location = new System.Drawing.Point(894, 221);
            this.lblStartsOn.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblStartsOn.Name = "lblStartsOn";
            this.lblStartsOn.Size = new System.Drawing.Size(0, 25);
            this.lblStartsOn.TabIndex = 34;
            // 
            // lstViewer
            // 
            this.lstViewer.Location = new System.Drawing.Point(50, 388);
            this.lstViewer.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.lstViewer.Name = "lstViewer";
            this.lstViewer.Size = new System.Drawing.Size(1318, 369);
            this.lstViewer.TabIndex = 33;
            this.lstViewer.Text = "";
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new System.Drawing.Point(334, 329);
            this.lblTotal.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(24, 25);
            this.lblTotal.TabIndex = 32;
            this.lblTotal.Text = "0";
            // 
            // lblFailed
            // 
            this.lblFailed.AutoSize = true;
            this.lblFailed.Location = new System.Drawing.Point(334, 275);
            this.lblFailed.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblFailed.Name = "lblFailed";
            this.lblFailed.Size = new System.Drawing.Size(24, 25);
            this.lblFailed.TabIndex = 31;
            this.lblFailed.Text = "0";
            // 
            // lblSuccessed
            // 
            this.lblSuccessed.AutoSize = true;
            this.lblSuccessed.Location = new System.Drawing.Point(334, 221);
            this.lblSuccessed.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblSuccessed.Name = "lblSuccessed";
            this.lblSuccessed.Size = new System.Drawing.Size(24, 25);
            this.lblSuccessed.TabIndex = 30;
            this.lblSuccessed.Text = "0";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(674, 329);
            this.label11.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(93, 25);
            this.label11.TabIndex = 29;
            this.label11.Text = "Duration";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(674, 275);
            this.label10.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(95, 25);
            this.label10.TabIndex = 28;
            this.label10.Text = "Ends On";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(674, 221);
            this.label9.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(102, 25);
            this.label9.TabIndex = 27;
            this.label9.Text = "Starts On";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(44, 329);
            this.label8.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(60, 25);
            this.label8.TabIndex = 26;
            this.label8.Text = "Total";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(44, 275);
            this.label7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 25);
            this.label7.TabIndex = 25;
            this.label7.Text = "Failed";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(44, 221);
            this.label6.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(118, 25);
            this.label6.TabIndex = 24;
            this.label6.Text = "Successed";
            // 
            // btnStart
            // 
            this.btnStart.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStart.Location = new System.Drawing.Point(1252, 62);
            this.btnStart.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(386, 71);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "Start BackUp";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(36, 62);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(1174, 71);
            this.progressBar1.TabIndex = 20;
            // 
            // DownloadBackgroundWorker
            // 
            this.DownloadBackgroundWorker.WorkerReportsProgress = true;
            this.DownloadBackgroundWorker.WorkerSupportsCancellation = true;
            this.DownloadBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DownloadBackgroundWorker_DoWork);
            this.DownloadBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.DownloadBackgroundWorker_ProgressChanged);
            this.DownloadBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.DownloadBackgroundWorker_RunWorkerCompleted);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // IncreDownloadBackgroundWorker
            // 
            this.IncreDownloadBackgroundWorker.WorkerReportsProgress = true;
            this.IncreDownloadBackgroundWorker.WorkerSupportsCancellation = true;
            this.IncreDownloadBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.IncreDownloadBackgroundWorker_DoWork);
            this.IncreDownloadBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.IncreDownloadBackgroundWorker_ProgressChanged);
            this.IncreDownloadBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.IncreDownloadBackgroundWorker_RunWorkerCompleted);
            // 
            // Downloader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1928, 965);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Downloader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SPOnlineDownloader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Downloader_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tbcMain.ResumeLayout(false);
            this.tbcMain.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tbcMain;
        private System.Windows.Forms.TextBox txtSpSiteUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RichTextBox lstViewer;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblFailed;
        private System.Windows.Forms.Label lblSuccessed;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker DownloadBackgroundWorker;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Label lblDuration;
        private System.Windows.Forms.Label lblEndsOn;
        private System.Windows.Forms.Label lblStartsOn;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ListBox lstSiteCollection;
        private System.Windows.Forms.Button btnLoadSite;
        private System.Windows.Forms.Label lblLocalPath;
        private System.Windows.Forms.TextBox txtFolderPath;
        private System.Windows.Forms.Button btnIncreBackup;
        private System.ComponentModel.BackgroundWorker IncreDownloadBackgroundWorker;
    }
}
