/*
 * Drives SharePoint Online site-collection backups from a two-tab form. Load Site Collection fills
 * a list box with site URLs fetched through SPDownloader. Start BackUp or Start Incremental BackUp
 * checks the text boxes, copies the listed URLs into the shared workspace list and launches one of
 * two BackgroundWorkers. Each worker walks workspace and calls the full or incremental download
 * for each site according to PROCESS, leaving the latest message and counters in fields that its
 * ProgressChanged handler copies to the labels on the UI thread. RunWorkerCompleted zeroes the
 * counters and clears workspace before the next run rebuilds it, and each button returns early
 * while the other worker is busy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SharePoint;
using System.Security;
using System.Data;


namespace SPOnlineDownloader
{
    public partial class Downloader : Form

    {
        /// <summary>
        /// Manual-reset signal that is set when a run is started, resumed or cancelled, and reset
        /// by PauseWorker.
        /// </summary>
        private ManualResetEvent _busy = new ManualResetEvent(false);
        /// <summary>
        /// Holds the site URL, credentials and local folder copied from the text boxes. The workers
        /// read UserName, Password and localPath from it for every site, so the values used are
        /// those copied at the last button click.
        /// </summary>
        private SPDownloader _spService = new SPDownloader();
        /// <summary>
        /// Receives progress lines and the exceptions that the handlers catch instead of showing.
        /// </summary>
        private Logging _spLog = new Logging();

        public Downloader()
        {
            InitializeComponent();
        }

        #region Variables

        /// <summary>
        /// Running totals raised on the worker thread and shown by the ProgressChanged handlers;
        /// RunWorkerCompleted zeroes them so each run starts from 0.
        /// </summary>
        private int _successCounter, _failCounter;
        /// <summary>
        /// Taken when a run starts; ProgressChanged subtracts it from the current time to fill the
        /// Duration label.
        /// </summary>
        private DateTime _startDate;
        /// <summary>
        /// _msg and _filePath hold the outcome text and URL of the most recent site. The worker
        /// overwrites them on each iteration, and ProgressChanged reads whatever is current when it
        /// runs, since ReportProgress posts to the UI thread and does not wait.
        /// </summary>
        private string _msg;
        private string _filePath;
        /// <summary>
        /// Either "NEWBACKUP" or "INCREMENTALBACKUP", set by the two start buttons; it decides
        /// which SPDownloader call each DoWork makes and which worker ResumeWorker and CancelWorker
        /// act on.
        /// </summary>
        private string PROCESS = string.Empty;
        /// <summary>
        /// Site URLs for the current run, appended from lstSiteCollection on start and cleared in
        /// RunWorkerCompleted. The start handlers add without clearing, so they rely on the
        /// previous run having completed.
        /// </summary>
        List<string> workspace = new List<string>();

        #endregion

        #region Buttons

        /// <summary>
        /// Toggles the full backup: it starts DownloadBackgroundWorker when idle, or asks it to
        /// cancel when it is running. The checks are nested, so only the first blank field among
        /// URL, user name, password and local path is reported and focused.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            #region Suppress
            try
            {
                // Returning while the incremental worker runs keeps PROCESS from being switched
                // under it, since both DoWork methods branch on PROCESS.
                if (IncreDownloadBackgroundWorker.IsBusy)
                {
                    return;
                }
                PROCESS = "NEWBACKUP";

                // Each non-blank box is copied to the service before validation, so a blank box
                // keeps the service's earlier value but still blocks the start below.
                if (!String.IsNullOrEmpty(txtSpSiteUrl.Text))
                {
                    _spService.SiteUrl = txtSpSiteUrl.Text;
                }

                if (!String.IsNullOrEmpty(txtUserName.Text))
                {
                    _spService.UserName = txtUserName.Text;
                }

                if (!String.IsNullOrEmpty(txtPassword.Text))
                {
                    _spService.Password = txtPassword.Text;

                }

                if (!String.IsNullOrEmpty(txtFolderPath.Text))
                {
                    _spService.localPath = txtFolderPath.Text;
                }

                if (!String.IsNullOrEmpty(txtSpSiteUrl.Text))
                {
                    if (!String.IsNullOrEmpty(txtUserName.Text))
                    {
                        if (!String.IsNullOrEmpty(txtPassword.Text))
                        {
                            if (!String.IsNullOrEmpty(txtFolderPath.Text))
                            {
                                // The list box is filled only by Load Site Collection, so that
                                // step must have returned rows first.
                                if (lstSiteCollection.Items.Count > 0)
                                {
                                    // A second click while the worker runs falls to the else
                                    // branch and requests cancellation instead of starting again.
                                    if (!DownloadBackgroundWorker.IsBusy)
                                    {
                                        _startDate = System.DateTime.Now;
                                        // Items are copied into workspace so the worker thread
                                        // iterates a plain list rather than the list box.
                                        foreach (var item in lstSiteCollection.Items)
                                        {
                                            workspace.Add(item.ToString());
                                        }

                                  
                                        lblTotal.Text = lstSiteCollection.Items.Count.ToString();
                                        // Maximum equals the site count and is also the loop bound
                                        // in DoWork. With 4 sites it is 4, the worker reports 0
                                        // through 4, and the last report fills the bar.
                                        progressBar1.Maximum = workspace.Count();
                                        progressBar1.Step = 1;
                                        progressBar1.Value = 0;
                                        lstViewer.Clear();
                                        lblStartsOn.Text = _startDate.ToString("dd/MM/yyyy  HH:mm:ss");
                                        _spLog.WriteToLogFile("Download process Started");
                                        lblStatus.Text = "Running...";
                                        if (workspace.Count != 0)
                                        {
                                            // RunWorkerAsync returns at once, so the Ended log
                                            // line below records the launch, not the end of the
                                            // downloads.
                                            DownloadBackgroundWorker.RunWorkerAsync();
                                            _busy.Set();
                                            btnStart.Text = "Stop BackUp";
                                        }
                                        else
                                        {
                                            lblStatus.Text = "Workspace is empty.";
                                        }
                                        _spLog.WriteToLogFile("Download process Ended");


                                    }
                                    else
                                    {
                                        // Cancellation is only requested here. The worker sees it
                                        // at the start of its next iteration, so the site in
                                        // progress finishes first, and RunWorkerCompleted sets the
                                        // final status.
                                        btnStart.Text = "Start BackUp";
                                        lblStatus.Text = "Canceling...";
                                        DownloadBackgroundWorker.CancelAsync();
                                    }

                                }
                                else
                                {
                                    MessageBox.Show("Please Load the Site Collection!!!");
                                    lstSiteCollection.Focus();
                                }

                            }
                            else
                            {

                                MessageBox.Show("Local Path Field cannnot be blank");
                                txtFolderPath.Focus();

                            }

                        }
                        else
                        {

                            MessageBox.Show("Password Field cannnot be blank");
                            txtPassword.Focus();

                        }
                    }
                    else
                    {
                        MessageBox.Show("Username Field cannnot be blank");
                        txtUserName.Focus();
                    }

                }
                else
                {
                    MessageBox.Show("Sharepoint Online Tenant URL Field cannnot be blank");
                    txtSpSiteUrl.Focus();
                }

            }
            catch (Exception Ex)
            {

                // Errors are logged only; this handler shows the user no message.
                _spLog.WriteToLogFile(Ex.Message);
            }

            #endregion


        }

        #endregion

        #region BackgroundWorker methods and events

        /// <summary>
        /// Runs on a worker thread and iterates one step past the last site. With N sites, i runs
        /// from 0 to N: steps 0 to N-1 download site i, and step N only reports N so that
        /// ProgressChanged shows 100%. Any exception is logged and rethrown so that
        /// RunWorkerCompleted receives it in e.Error.
        /// </summary>
        private 
            void DownloadBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            
            try
            {
                for (int i = 0; i <= progressBar1.Maximum; i++)
                {
                    // Checked once per site before its download; the one-second pause comes before
                    // e.Cancel is set, and e.Cancel makes RunWorkerCompleted report Cancelled.
                    if (DownloadBackgroundWorker.CancellationPending)
                    {
                        System.Threading.Thread.Sleep(1000);
                        e.Cancel = true;
                        return;
                    }
                    else
                    {

                        // Skips the download on the extra final step, where i equals
                        // workspace.Count.
                        if (i < workspace.Count())
                        {

                            _spLog.WriteToLogFile("Looping Site collection" + workspace[i]);


                            // btnStart_Click sets NEWBACKUP before starting this worker, and the
                            // incremental button returns while this worker is busy, so this is the
                            // branch taken.
                            if (PROCESS == "NEWBACKUP")
                            {
                                // LoadSite reports success as a bool, and a false result counts as
                                // a failure before the loop moves on. An exception from it instead
                                // ends the whole run through the catch below.
                                if (_spService.LoadSite(workspace[i], _spService.UserName, _spService.Password, _spService.localPath))
                                {
                                    // The counters and message written here are read on the UI
                                    // thread by ProgressChanged.
                                    _filePath = workspace[i];
                                    _msg = workspace[i] + "....Successfuly Download!";
                                    _successCounter = _successCounter + 1;
                                    _spLog.WriteToLogFile("Completed Site collection" + workspace[i]);
                                }

                                else
                                {
                                    _filePath = workspace[i];
                                    _msg = workspace[i] + "....Failed Downloading!";
                                    _failCounter = _failCounter + 1;

                                    _spLog.WriteToLogFile("Failed Site collection" + workspace[i]);
                                }

                            }

                            else
                            {
                                if (_spService.LoadSiteIncrementDownload(workspace[i], _spService.UserName, _spService.Password, _spService.localPath))
                                {
                                    _filePath = workspace[i];
                                    _msg = workspace[i] + "....Successfuly Incremental Download!";
                                    _successCounter = _successCounter + 1;
                                    _spLog.WriteToLogFile("Completed Site collection Incremental Download" + workspace[i]);
                                }

                                else
                                {
                                    _filePath = workspace[i];
                                    _msg = workspace[i] + "....Failed Incremental Downloading!";
                                    _failCounter = _failCounter + 1;

                                    _spLog.WriteToLogFile("Failed Site collection Incremental Download" + workspace[i]);
                                }


                            }


                        }


                       

                        // The reported value is the index i, not a percentage; ProgressChanged
                        // converts it using the bar's Maximum.
                        DownloadBackgroundWorker.ReportProgress(i);
                        System.Threading.Thread.Sleep(5);
                    }
                }
            }
            catch (Exception ex)
            {
                _spLog.WriteToLogFile(ex.Message);
                throw;
            }
           
        }

        /// <summary>
        /// Starts the worker that PROCESS selects if that worker is idle, then sets _busy.
        /// </summary>
        private void ResumeWorker()
        {
            if (PROCESS == "NEWBACKUP")
            {

                if (!DownloadBackgroundWorker.IsBusy)
                {
                    DownloadBackgroundWorker.RunWorkerAsync();
                }
                _busy.Set();


            }

            else
            {

                if (!IncreDownloadBackgroundWorker.IsBusy)
                {
                    IncreDownloadBackgroundWorker.RunWorkerAsync();
                }
                _busy.Set();
            }
        }

        /// <summary>
        /// Only resets _busy; Downloader_FormClosing calls it before the exit prompt.
        /// </summary>
        private void PauseWorker()
        {
           
                _busy.Reset();
           

           
        }

        /// <summary>
        /// Requests cancellation on the worker that PROCESS selects, only while that worker is
        /// running, and sets _busy.
        /// </summary>
        private
            void CancelWorker()
        {

            if (PROCESS == "NEWBACKUP")
            {
                if (DownloadBackgroundWorker.IsBusy)
                {
                    DownloadBackgroundWorker.CancelAsync();
                    _busy.Set();
                }

            }
            else
            {
                if (IncreDownloadBackgroundWorker.IsBusy)
                {
                    IncreDownloadBackgroundWorker.CancelAsync();
                    _busy.Set();
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call. The percentage is integer division
        /// of the index by the bar's Maximum: with 3 sites, reports 0, 1, 2 and 3 give 0%, 33%, 66%
        /// and 100%.
        /// </summary>
        private void DownloadBackgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {

                progressBar1.Value = e.ProgressPercentage;
                this.Text = (e.ProgressPercentage * 100 / progressBar1.Maximum).ToString() + "% SPOnlineDownloader";

                TimeSpan t = System.DateTime.Now.Subtract(_startDate);
                // The parts are not zero-padded, so 65 seconds shows as 0 days, 0:1:5.
                lblDuration.Text = t.Days + " days, " + t.Hours + ":" + t.Minutes + ":" + t.Seconds;


                // The 100% report comes from the extra step, which downloads nothing new, so only
                // a newline is appended then; every earlier report also writes the current _msg.
                if (e.ProgressPercentage * 100 / progressBar1.Maximum != 100)
                {
                 

                    lstViewer.AppendText(_msg);
                }

                lblSuccessed.Text = _successCounter.ToString();
                lblFailed.Text = _failCounter.ToString();
                lblStatus.Text = "Downloading Site Collection : " + _filePath;
                lstViewer.AppendText(Environment.NewLine);


            }

            catch (Exception Ex)
            {
                // Display errors are logged, and the worker keeps running.
                _spLog.WriteToLogFile(Ex.Message);
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns, throws or is cancelled. Zeroing the counters
        /// and clearing workspace here lets the next start rebuild the list without duplicates.
        /// </summary>
        private void DownloadBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
           
            try
            {
                lblEndsOn.Text = System.DateTime.Now.ToString("dd/MM/yyyy  HH:mm:ss");
                _successCounter = 0;
                _failCounter = 0;
                workspace.Clear();
                // The bar is filled even when the run was cancelled or failed.
                this.progressBar1.Value = this.progressBar1.Maximum;


                // An error rethrown from DoWork takes precedence over the cancelled flag.
                if (e.Error != null)
                    MessageBox.Show(e.Error.Message);
                else if (e.Cancelled)
                {
                    lblStatus.Text = "Downloading Cancelled...";
                }
                else
                {
                    lblStatus.Text = "Downloading Completed...";
                }
            }

            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        /// <summary>
        /// _busy is reset before the prompt, and answering No cancels the close with _busy left
        /// reset.
        /// </summary>
        private void Downloader_FormClosing(object sender, FormClosingEventArgs e)
        {
            PauseWorker();
            if (MessageBox.Show("Are you sure you want to exit?", "My Application", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                e.Cancel = true;

            }          
           
        }

        /// <summary>
        /// Brings back the window that OnResize hid on minimize.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Screen.GetWorkingArea excludes the taskbar, so this flag is true when the cursor
            // lies inside the desktop work area of the form's screen, not over the taskbar.
            bool mouseIsInTaskBar = Screen.GetWorkingArea(this).Contains(Cursor.Position);

            // When the form is minimized with the cursor in that area, it leaves the taskbar and
            // hides, and the tray icon's double-click brings it back.
            if (WindowState == FormWindowState.Minimized & mouseIsInTaskBar)
            {
                ShowInTaskbar = false;
                notifyIcon1.Visible = true;
                Hide();
            }
        }

        /// <summary>
        /// Fetches the site list for the tenant URL and binds it to lstSiteCollection, which both
        /// backup buttons require to be non-empty. It checks the URL, user name and password, but
        /// not the local path.
        /// </summary>
        private void btnLoadSite_Click(object sender, EventArgs e)
        {
            #region Suppress
            try
            {

                if (!String.IsNullOrEmpty(txtSpSiteUrl.Text))
                {
                    _spService.SiteUrl = txtSpSiteUrl.Text;
                }

                if (!String.IsNullOrEmpty(txtUserName.Text))
                {
                    _spService.UserName = txtUserName.Text;
                }

                if (!String.IsNullOrEmpty(txtPassword.Text))
                {
                    _spService.Password = txtPassword.Text;

                }

                if (!String.IsNullOrEmpty(txtSpSiteUrl.Text))
                {
                    if (!String.IsNullOrEmpty(txtUserName.Text))
                    {
                        if (!String.IsNullOrEmpty(txtPassword.Text))
                        {
                            // The call gets the text box values directly, and each returned row
                            // must have a SiteUrl column.
                            DataTable dtSite = _spService.Get_AllSites_and_SubSites(txtSpSiteUrl.Text, txtUserName.Text, txtPassword.Text);
                            List<string> siteList = new List<string>();

                            // With no rows, the list box keeps whatever it showed before.
                            if (dtSite.Rows.Count > 0)
                            {
                                foreach (DataRow rowSite in dtSite.Rows)
                                {
                                    siteList.Add(rowSite["SiteUrl"].ToString());
                                }

                                // Assigning DataSource replaces the items, and the start handlers
                                // read them back through Items and ToString.
                                this.lstSiteCollection.DataSource = siteList;

                            }

                        }
                        else
                        {

                            MessageBox.Show("Password Field cannnot be blank");
                            txtPassword.Focus();

                        }
                    }
                    else
                    {
                        MessageBox.Show("Username Field cannnot be blank");
                        txtUserName.Focus();
                    }

                }
                else
                {
                    MessageBox.Show("Sharepoint Online Tenant URL Field cannnot be blank");
                    txtSpSiteUrl.Focus();
                }

            }
            catch (Exception Ex)
            {
                // A failed fetch is only logged, so the list box stays unchanged and no message
                // appears.
                _spLog.WriteToLogFile(Ex.Message);
            }

            #endregion


        }

        #region Incremental BackUp
        /// <summary>
        /// Mirror of btnStart_Click for the incremental worker. It toggles between starting
        /// IncreDownloadBackgroundWorker and requesting its cancellation, with the same nested
        /// field checks.
        /// </summary>
        private void btnIncreBackup_Click(object sender, EventArgs e)
        {
            #region Suppress
            try
            {
                // Returning before PROCESS is assigned keeps a running full backup on its
                // NEWBACKUP branch.
                if (DownloadBackgroundWorker.IsBusy)
                {
                    return;
                }
                PROCESS = "INCREMENTALBACKUP";

                if (!String.IsNullOrEmpty(txtSpSiteUrl.Text))
                {
                    _spService.SiteUrl = txtSpSiteUrl.Text;
                }

                if (!String.IsNullOrEmpty(txtUserName.Text))
                {
                    _spService.UserName = txtUserName.Text;
                }

                if (!String.IsNullOrEmpty(txtPassword.Text))
                {
                    _spService.Password = txtPassword.Text;

                }

                if (!String.IsNullOrEmpty(txtFolderPath.Text))
                {
                    _spService.localPath = txtFolderPath.Text;
                }

                if (!String.IsNullOrEmpty(txtSpSiteUrl.Text))
                {
                    if (!String.IsNullOrEmpty(txtUserName.Text))
                    {
                        if (!String.IsNullOrEmpty(txtPassword.Text))
                        {
                            if (!String.IsNullOrEmpty(txtFolderPath.Text))
                            {
                                if (lstSiteCollection.Items.Count > 0)
                                {
                                    // Set before the busy check, so on a cancel click it is at
                                    // once replaced by Canceling....
                                    lblStatus.Text = "Running...";
                                    if (!IncreDownloadBackgroundWorker.IsBusy)
                                    {
                                        _startDate = System.DateTime.Now;
                                        foreach (var item in lstSiteCollection.Items)
                                        {
                                            workspace.Add(item.ToString());
                                        }


                                        lblTotal.Text = lstSiteCollection.Items.Count.ToString();
                                        // Maximum also bounds the incremental DoWork loop, which
                                        // runs one step past the last site.
                                        progressBar1.Maximum = workspace.Count();
                                        progressBar1.Step = 1;
                                        progressBar1.Value = 0;
                                        lstViewer.Clear();
                                        lblStartsOn.Text = _startDate.ToString("dd/MM/yyyy  HH:mm:ss");
                                        _spLog.WriteToLogFile("Incremental Download process Started");

                                        if (workspace.Count != 0)
                                        {
                                            // As with the full backup, RunWorkerAsync returns at
                                            // once, so the Ended log line below marks only the
                                            // launch.
                                            IncreDownloadBackgroundWorker.RunWorkerAsync();
                                            _busy.Set();
                                            btnIncreBackup.Text = "Stop Incremental BackUp";
                                        }
                                        else
                                        {
                                            lblStatus.Text = "Workspace is empty.";
                                        }

                                        _spLog.WriteToLogFile("Incremental Download process Ended");
                                    }
                                    else
                                    {
                                        btnIncreBackup.Text = "Start Incremental BackUp";
                                        lblStatus.Text = "Canceling...";
                                        IncreDownloadBackgroundWorker.CancelAsync();
                                    }

                                }
                                else
                                {
                                    MessageBox.Show("Please Load the Site Collection!!!");
                                    lstSiteCollection.Focus();
                                }

                            }
                            else
                            {

                                MessageBox.Show("Local Path Field cannnot be blank");
                                txtFolderPath.Focus();

                            }

                        }
                        else
                        {

                            MessageBox.Show("Password Field cannnot be blank");
                            txtPassword.Focus();

                        }
                    }
                    else
                    {
                        MessageBox.Show("Username Field cannnot be blank");
                        txtUserName.Focus();
                    }

                }
                else
                {
                    MessageBox.Show("Sharepoint Online Tenant URL Field cannnot be blank");
                    txtSpSiteUrl.Focus();
                }

            }
            catch (Exception Ex)
            {

                _spLog.WriteToLogFile(Ex.Message);
            }

            #endregion


        }

        /// <summary>
        /// Returns true when the local date is earlier than or equal to the SharePoint date, and
        /// false when it is later. Both strings go through Convert.ToDateTime with the current
        /// culture. A string that fails to parse throws inside the try, and the method then returns
        /// false.
        /// </summary>
        public static bool DateCompare(string strlocalPathDate, string strSPFileDate)
        {
            bool retVal = false;

            try
            {
                // Parse strings into DateTime objects.
                DateTime localPathDate = Convert.ToDateTime(strlocalPathDate);
                DateTime spFileDate = Convert.ToDateTime(strSPFileDate);

                // Compare the dates.
                int compareVal = DateTime.Compare(localPathDate, spFileDate);

                // A negative compare result means the local date is earlier; that case and
                // equality both give true.
                if (compareVal < 0)
                    retVal = true;
                else if (compareVal == 0)
                    retVal = true;
                else
                    retVal = false;
            }
            catch (Exception)
            {
            }

            return retVal;

        }

       #region Background Worker Incremental Download
        /// <summary>
        /// Same loop as DownloadBackgroundWorker_DoWork, run on the incremental worker with the
        /// same extra final step and the same rethrow. btnIncreBackup_Click sets INCREMENTALBACKUP
        /// before starting it, and btnStart_Click returns while it is busy, so the
        /// LoadSiteIncrementDownload branch is the one taken.
        /// </summary>
        private void IncreDownloadBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {


            try
            {
                for (int i = 0; i <= progressBar1.Maximum; i++)
                {
                    // Cancellation is seen only between sites, so a site already downloading
                    // finishes first.
                    if (IncreDownloadBackgroundWorker.CancellationPending)
                    {
                        System.Threading.Thread.Sleep(1000);
                        e.Cancel = true;
                        return;
                    }
                    else
                    {

                        if (i < workspace.Count())
                        {

                            _spLog.WriteToLogFile("Looping Site collection" + workspace[i]);


                            if (PROCESS == "NEWBACKUP")
                            {
                                if (_spService.LoadSite(workspace[i], _spService.UserName, _spService.Password, _spService.localPath))
                                {
                                    _filePath = workspace[i];
                                    _msg = workspace[i] + "....Successfuly Download!";
                                    _successCounter = _successCounter + 1;
                                    _spLog.WriteToLogFile("Completed Site collection" + workspace[i]);
                                }

                                else
                                {
                                    _filePath = workspace[i];
                                    _msg = workspace[i] + "....Failed Downloading!";
                                    _failCounter = _failCounter + 1;

                                    _spLog.WriteToLogFile("Failed Site collection" + workspace[i]);
                                }

                            }
                            else
                            {
                                // A false result counts as a failure for this site and the loop
                                // goes on; an exception ends the run through the catch below.
                                if (_spService.LoadSiteIncrementDownload(workspace[i], _spService.UserName, _spService.Password, _spService.localPath))
                                {
                                    _filePath = workspace[i];
                                    _msg = workspace[i] + "....Successfuly Incremental Download!";
                                    _successCounter = _successCounter + 1;
                                    _spLog.WriteToLogFile("Completed Site collection Incremental Download" + workspace[i]);
                                }

                                else
                                {
                                    _filePath = workspace[i];
                                    _msg = workspace[i] + "....Failed Incremental Downloading!";
                                    _failCounter = _failCounter + 1;

                                    _spLog.WriteToLogFile("Failed Site collection Incremental Download" + workspace[i]);
                                }


                            }


                        }



                        // Reports the index, which the handler below turns into a percentage of
                        // the bar's Maximum.
                        IncreDownloadBackgroundWorker.ReportProgress(i);
                        System.Threading.Thread.Sleep(5);
                    }
                }
            }
            catch (Exception ex)
            {
                _spLog.WriteToLogFile(ex.Message);
                throw;
            }

        }

        /// <summary>
        /// Same display logic as the full-backup handler, writing to the same labels, the window
        /// title and the log box.
        /// </summary>
        private void IncreDownloadBackgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {

                progressBar1.Value = e.ProgressPercentage;
                this.Text = (e.ProgressPercentage * 100 / progressBar1.Maximum).ToString() + "% SPOnlineDownloader";

                TimeSpan t = System.DateTime.Now.Subtract(_startDate);
                lblDuration.Text = t.Days + " days, " + t.Hours + ":" + t.Minutes + ":" + t.Seconds;


                // The 100% report is the extra step with no new site, so only a newline is added
                // then.
                if (e.ProgressPercentage * 100 / progressBar1.Maximum != 100)
                {
                    
                    lstViewer.AppendText(_msg);
                }

                lblSuccessed.Text = _successCounter.ToString();
                lblFailed.Text = _failCounter.ToString();
                lblStatus.Text = "Downloading Site Collection : " + _filePath;
                lstViewer.AppendText(Environment.NewLine);


            }

            catch (Exception Ex)
            {
                _spLog.WriteToLogFile(Ex.Message);
            }
        }

        /// <summary>
        /// Same cleanup as the full-backup completion; the counters and workspace must be reset
        /// here before either button starts another run.
        /// </summary>
        private void IncreDownloadBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

            try
            {
                lblEndsOn.Text = System.DateTime.Now.ToString("dd/MM/yyyy  HH:mm:ss");
                _successCounter = 0;
                _failCounter = 0;
                workspace.Clear();
                this.progressBar1.Value = this.progressBar1.Maximum;


                if (e.Error != null)
                    MessageBox.Show(e.Error.Message);
                else if (e.Cancelled)
                {
                    lblStatus.Text = "Downloading Cancelled...";
                }
                else
                {
                    lblStatus.Text = "Downloading Completed...";
                }
            }

            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #endregion
    }
}
