/*
 * Drives the Downloader form through its controls, found by name, against a TestTenant whose
 * folders hold the sites and the Local Path. WithForm shows the form on the test thread. A timer
 * answers every message box and records its text, and Run clicks a button and pumps messages until
 * the status shows that the run is over. The tests cover listing site collections across pages,
 * full and incremental backups, failure counts, cancelling, the prompts for missing input, the
 * exit confirmation and the log file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SPOnlineDownloader.Tests
{
    // Drives the Downloader form as a user would (under Xvfb where there is no display).
    public class DownloaderTests : IDisposable
    {
        /// <summary>
        /// Matches two digits, two digits and four digits separated by slashes, then two spaces,
        /// then hh:mm:ss; the start and end labels and the log lines are checked against it.
        /// </summary>
        private const string DATE_TIME = @"^\d\d/\d\d/\d{4}  \d\d:\d\d:\d\d$";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folders, deleted in
        /// Dispose.
        /// </summary>
        private readonly TestTenant _tenant = new TestTenant();
        /// <summary>
        /// Message box texts in the order they appeared; tests compare the whole list, so an extra
        /// box fails them.
        /// </summary>
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// The answer the timer gives every message box; WithForm sets it back to Yes when each
        /// test ends.
        /// </summary>
        private DialogResult _answer = DialogResult.Yes;

        public void Dispose()
        {
            _tenant.Dispose();
        }

        // Opens the form on this thread, as the program's start does, runs the test, then closes it.
        private Downloader WithForm(Action<Downloader> test)
        {
            // Lets anything the form posts back to the UI thread run when this thread pumps
            // messages, as Run does.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new Downloader();
            // A Forms timer ticks only while this thread pumps messages, either in a modal box's
            // own loop or in Application.DoEvents. That is how it answers a box even while the
            // form's call that opened it is blocked.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += AnswerMessageBoxes;
                timer.Start();
                form.Show();
                try
                {
                    test(form);
                }
                finally
                {
                    // Set back to Yes before Close, so the exit prompt that Close raises is
                    // accepted and the form really closes. Exit_IsConfirmed depends on this for
                    // its second prompt.
                    _answer = DialogResult.Yes;
                    form.Close();
                }
            }
            // Returned so a caller can check the form after it was closed.
            return form;
        }

        // Notes the text of each open message box (Mono's MessageBoxForm) and answers it.
        private void AnswerMessageBoxes(object sender, EventArgs e)
        {
            // ToList takes a copy first, because setting DialogResult closes the box and so
            // changes Application.OpenForms.
            foreach (Form messageBox in Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "MessageBoxForm").ToList())
            {
                // Reads the box's private text field by reflection; if that field is absent,
                // GetValue is called on null and throws.
                _messages.Add((string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox));
                messageBox.DialogResult = _answer;
            }
        }

        private static T Find<T>(Form form, string strName) where T : Control
        {
            // Searches nested controls too; a name that isn't found throws on [0].
            return (T)form.Controls.Find(strName, true)[0];
        }

        private static void Click(Form form, string strButton)
        {
            Button button = Find<Button>(form, strButton);
            // PerformClick raises Click only when the button can be selected, and a button on an
            // unselected tab can't be, so its tab page is selected first. This needs the button to
            // sit directly on a TabPage.
            Find<TabControl>(form, "tabControl1").SelectedTab = (TabPage)button.Parent;
            button.PerformClick();
        }

        private static void Fill(Form form, string strSiteUrl, string strUserName, string strPassword, string strLocalPath)
        {
            Find<TextBox>(form, "txtSpSiteUrl").Text = strSiteUrl;
            Find<TextBox>(form, "txtUserName").Text = strUserName;
            Find<TextBox>(form, "txtPassword").Text = strPassword;
            Find<TextBox>(form, "txtFolderPath").Text = strLocalPath;
        }

        private void LoadSiteCollection(Form form)
        {
            // The user name and password are only filled in; the tenant URL is the test tenant's
            // folder.
            Fill(form, _tenant.Tenant, "admin@contoso.com", "secret", _tenant.LocalPath);
            Click(form, "btnLoadSite");
        }

        // Clicks the button and waits until the status tells that the run is over.
        private static string Run(Form form, string strButton)
        {
            Click(form, strButton);
            Label lblStatus = Find<Label>(form, "lblStatus");
            var watch = Stopwatch.StartNew();
            // Stops on either final status or after 60 seconds. On timeout it returns the status
            // as it stands, so the assertion shows where the run got to. DoEvents lets the form
            // update and the timer answer boxes.
            while (lblStatus.Text != "Downloading Completed..." && lblStatus.Text != "Downloading Cancelled..." && watch.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
            return lblStatus.Text;
        }

        private string Site(string strName)
        {
            // The form in which the list box shows a site, for example Site("HR") gives the tenant
            // folder, then "HR", then "/".
            return Path.Combine(_tenant.Tenant, strName) + "/";
        }

        [Fact]
        public void LoadSiteCollection_ListsTheTenantsSiteCollections()
        {
            // More site collections than the tenant gives in one page.
            string[] sites = new[] { "HR", "Sales" }.Concat(Enumerable.Range(0, 300).Select(i => "Site" + i.ToString("000"))).ToArray();
            // There are 302 names: HR, Sales, then Site000 to Site299. At 300 a page they take two
            // pages.
            foreach (string strSite in sites)
            {
                Directory.CreateDirectory(Path.Combine(_tenant.Tenant, strSite));
            }
            WithForm(form =>
            {
                LoadSiteCollection(form);

                // Compares the whole list in order, so a lost or repeated page fails.
                Assert.Equal(sites.Select(Site), Find<ListBox>(form, "lstSiteCollection").Items.Cast<object>().Select(item => item.ToString()));
            });
        }

        [Fact]
        public void StartBackUp_CopiesEachSiteAndShowsTheRun()
        {
            WithForm(form =>
            {
                LoadSiteCollection(form);

                Assert.Equal("Downloading Completed...", Run(form, "btnStart"));

                // The Documents library and the sub-site's library are copied, with their folders.
                Assert.Equal("readme", File.ReadAllText(_tenant.Local(@"HR\Documents", "readme.txt")));
                Assert.Equal("leave", File.ReadAllText(_tenant.Local(@"HR\Documents\Policies", "leave.txt")));
                Assert.Equal("notes", File.ReadAllText(_tenant.Local(@"HR\Team\Shared", "notes.txt")));
                // Nothing is copied from the Forms folder or the Site Assets library.
                Assert.False(File.Exists(_tenant.Local(@"HR\Documents\Forms", "template.txt")));
                Assert.False(File.Exists(_tenant.Local(@"HR\Site Assets", "logo.txt")));
                // HR succeeds and Sales, which has no library, fails: 1 and 1 out of 2.
                Assert.Equal(new[] { "1", "1", "2" }, new[] { "lblSuccessed", "lblFailed", "lblTotal" }.Select(name => Find<Label>(form, name).Text));
                Assert.Matches(DATE_TIME, Find<Label>(form, "lblStartsOn").Text);
                Assert.Matches(DATE_TIME, Find<Label>(form, "lblEndsOn").Text);
                // Hours and minutes are not padded, so a short run reads "0 days, 0:0:" and then
                // the seconds.
                Assert.Matches(@"^0 days, 0:0:\d+$", Find<Label>(form, "lblDuration").Text);
                // A line a site; each line reads the worker's latest message, which is exact for the last site.
                string strViewer = Find<RichTextBox>(form, "lstViewer").Text;
                // One line per site, ending with either wording: 2 in all.
                Assert.Equal(2, strViewer.Split('\n').Count(line => line.EndsWith("Download!") || line.EndsWith("Downloading!")));
                Assert.EndsWith(Site("Sales") + "....Failed Downloading!\n\n", strViewer);
            });
        }

        // A folder stands where a file of the sub-site is to be copied: the site's load fails.
        [Theory]
        [InlineData("btnStart")]
        [InlineData("btnIncreBackup")]
        public void BackUp_CountsASiteWhoseFileCannotBeWrittenAsFailed(string strButton)
        {
            // A folder at the copy's path makes HR's sub-site file fail, so HR fails as well as
            // Sales: 0 succeeded, 2 failed.
            Directory.CreateDirectory(_tenant.Local(@"HR\Team\Shared", "notes.txt"));
            WithForm(form =>
            {
                LoadSiteCollection(form);

                // Both kinds of backup still report completion when every site fails.
                Assert.Equal("Downloading Completed...", Run(form, strButton));
                Assert.Equal(new[] { "0", "2" }, new[] { "lblSuccessed", "lblFailed" }.Select(name => Find<Label>(form, name).Text));
            });
        }

        [Fact]
        public void StopBackUp_CancelsTheRunningBackUp()
        {
            WithForm(form =>
            {
                LoadSiteCollection(form);
                Click(form, "btnStart");
                // While a full backup runs, its button offers to stop it.
                Assert.Equal("Stop BackUp", Find<Button>(form, "btnStart").Text);
                // The other backup waits for this one.
                Click(form, "btnIncreBackup");
                // The incremental button keeps its text, since its run has not started.
                Assert.Equal("Start Incremental BackUp", Find<Button>(form, "btnIncreBackup").Text);

                // Clicking the same button again stops the run, which ends as cancelled.
                Assert.Equal("Downloading Cancelled...", Run(form, "btnStart"));
                Assert.Equal("Start BackUp", Find<Button>(form, "btnStart").Text);
                // The bar's maximum is the number of loaded sites, 2.
                Assert.Equal(2, Find<ProgressBar>(form, "progressBar1").Maximum);
            });
        }

        [Fact]
        public void IncrementalBackUp_FetchesOnlyNewAndChangedFiles()
        {
            // On a machine ahead of UTC.
            string strTimeZone = Environment.GetEnvironmentVariable("TZ");
            // A timezone 5:30 ahead of UTC is larger than the 1- and 2-hour gaps used below, so an
            // incremental check that mixed UTC with local time would give a different result.
            Environment.SetEnvironmentVariable("TZ", "Asia/Kolkata");
            // Drops the cached local zone so the new TZ takes effect.
            TimeZoneInfo.ClearCachedData();
            try
            {
                IncrementalBackUp();
            }
            finally
            {
                // Restored even when the test fails; a null value removes the variable.
                Environment.SetEnvironmentVariable("TZ", strTimeZone);
                TimeZoneInfo.ClearCachedData();
            }
        }

        private void IncrementalBackUp()
        {
            WithForm(form =>
            {
                LoadSiteCollection(form);
                // The full backup creates the local copies that the incremental one compares
                // against.
                Run(form, "btnStart");
                // As if that backup was made an hour ago: since then holiday.txt and the sub-site's notes.txt have stayed, the others have changed.
                foreach (string strCopy in new[] { @"HR\Documents|readme.txt", @"HR\Documents\Policies|leave.txt", @"HR\Documents\Policies|holiday.txt", @"HR\Team\Shared|notes.txt" })
                {
                    // Every copy is set to an hour ago.
                    File.SetLastWriteTime(_tenant.Local(strCopy.Split('|')[0], strCopy.Split('|')[1]), DateTime.Now.AddHours(-1));
                }
                // Server files from two hours ago are older than their copies, so the incremental
                // run skips them.
                File.SetLastWriteTime(Path.Combine(_tenant.Tenant, "HR/Documents/Policies/holiday.txt"), DateTime.Now.AddHours(-2));
                File.SetLastWriteTime(Path.Combine(_tenant.Tenant, "HR/Team/Shared/notes.txt"), DateTime.Now.AddHours(-2));
                // Read after being set, so the checks below can show these copies were not
                // rewritten.
                DateTime holidayCopyTime = File.GetLastWriteTime(_tenant.Local(@"HR\Documents\Policies", "holiday.txt"));
                DateTime notesCopyTime = File.GetLastWriteTime(_tenant.Local(@"HR\Team\Shared", "notes.txt"));
                // Written now, so newer than the copy from an hour ago, and fetched again; new.txt
                // has no copy and is fetched.
                _tenant.Write("tenant/HR/Documents/readme.txt", "readme 2");
                _tenant.Write("tenant/HR/Documents/Policies/leave.txt", "leave 2");
                _tenant.Write("tenant/HR/Documents/Policies/new.txt", "new");

                Assert.Equal("Downloading Completed...", Run(form, "btnIncreBackup"));

                Assert.Equal("readme 2", File.ReadAllText(_tenant.Local(@"HR\Documents", "readme.txt")));
                Assert.Equal("leave 2", File.ReadAllText(_tenant.Local(@"HR\Documents\Policies", "leave.txt")));
                Assert.Equal("new", File.ReadAllText(_tenant.Local(@"HR\Documents\Policies", "new.txt")));
                Assert.Equal(holidayCopyTime, File.GetLastWriteTime(_tenant.Local(@"HR\Documents\Policies", "holiday.txt")));
                Assert.Equal(notesCopyTime, File.GetLastWriteTime(_tenant.Local(@"HR\Team\Shared", "notes.txt")));
            });
        }

        [Theory]
        [InlineData("btnStart", "", "admin", "secret", "out", "Sharepoint Online Tenant URL Field cannnot be blank")]
        [InlineData("btnStart", "tenant", "", "secret", "out", "Username Field cannnot be blank")]
        [InlineData("btnStart", "tenant", "admin", "", "out", "Password Field cannnot be blank")]
        [InlineData("btnStart", "tenant", "admin", "secret", "", "Local Path Field cannnot be blank")]
        [InlineData("btnStart", "tenant", "admin", "secret", "out", "Please Load the Site Collection!!!")]
        [InlineData("btnIncreBackup", "tenant", "admin", "secret", "out", "Please Load the Site Collection!!!")]
        [InlineData("btnLoadSite", "tenant", "admin", "", "", "Password Field cannnot be blank")]
        public void EachMissingStep_IsAskedFor(string strButton, string strSiteUrl, string strUserName, string strPassword, string strLocalPath, string strMessage)
        {
            WithForm(form =>
            {
                // Each row leaves out one thing, or nothing but the site loading, and expects
                // exactly the one prompt for it. Load Site with both password and path blank asks
                // only for the password.
                Fill(form, strSiteUrl, strUserName, strPassword, strLocalPath);
                Click(form, strButton);

                Assert.Equal(new[] { strMessage }, _messages);
            });
        }

        [Fact]
        public void Exit_IsConfirmed()
        {
            // The first exit prompt is answered No, so the form stays open. The second, raised by
            // WithForm's Close, is answered Yes.
            Downloader closedForm = WithForm(form =>
            {
                _answer = DialogResult.No;
                form.Close();
                Assert.False(form.IsDisposed);
            });

            Assert.True(closedForm.IsDisposed);
            Assert.Equal(new[] { "Are you sure you want to exit?", "Are you sure you want to exit?" }, _messages);
        }

        [Fact]
        public void EachStep_IsLogged()
        {
            WithForm(form =>
            {
                LoadSiteCollection(form);
                Run(form, "btnStart");
            });

            // The log beside the test binaries must have a timestamped line naming the HR site
            // collection.
            Assert.Matches(@"\d\d/\d\d/\d{4}  \d\d:\d\d:\d\d Looping Site collection" + System.Text.RegularExpressions.Regex.Escape(Site("HR")),
                File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SPOnlineDownloader.log")));
        }
    }
}
