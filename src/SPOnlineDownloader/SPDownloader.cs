/*
 * Downloads SharePoint Online document libraries into a local folder tree, in three modes: a full
 * copy, a copy that also calls GetRoleAssignments for each file, and an incremental copy that
 * compares modification times. Each entry method opens a ClientContext with credentials built from
 * a plain-text password. It reads the web's title and lists and keeps document libraries other
 * than a few named system libraries. It then walks each library's root folder recursively,
 * mirroring folders as directories under localPath\siteTitle\libraryTitle. The same library
 * download then runs for each immediate subweb returned by GetAllSubWebs, nested under the
 * parent's title folder. Separately, Get_AllSites_and_SubSites pages tenant site properties into a
 * DataTable, and the CreateDirectory and AddUsersAndPermissions helpers map SharePoint permission
 * level names to NTFS rights on a directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint.Client;
using System.Security;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Data;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Online.SharePoint.TenantAdministration;

namespace SPOnlineDownloader
{
    partial class SPDownloader
    {
        /// <summary>
        /// Shared logger for the instance methods: each library gets a start line and a completion
        /// line, and caught exception messages are written here too. The static methods cannot
        /// reach it.
        /// </summary>
        Logging _spLog = new Logging();
        public string SiteUrl { get; set; }
        public string DocumentLibrary { get; set; }
        public string Date { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }


        public string strSiteUrl = string.Empty;
        public string strUserName = string.Empty;
        public string strPassword = string.Empty;
        public string localPath { get; set; }
        /// <summary>
        /// Compared with list.BaseType.ToString(), so it must spell the enum member name exactly
        /// for libraries to be picked up.
        /// </summary>
        private const string DOCUMENT_LIBRARY = "DocumentLibrary";

        /// <summary>
        /// Get_AllSites_and_SubSites declares a local dt that shadows this field, so the field is
        /// not filled by that method.
        /// </summary>
        DataTable dt = new DataTable();

        /// <summary>
        /// Builds an empty table with three string columns (GroupName, LoginName, Permissions). No
        /// rows are added here, and a failure while adding columns still returns the table.
        /// </summary>
        public DataTable GetTable()
        {
            DataTable _dataTable = new DataTable();
            try
            {
                _dataTable.Columns.Add("GroupName", typeof(String));
                _dataTable.Columns.Add("LoginName", typeof(String));
                _dataTable.Columns.Add("Permissions", typeof(String));
            }
            catch (Exception ex)
            {

            }
            return _dataTable;
        }

        /// <summary>
        /// Schema for Get_AllSites_and_SubSites. The column names must match the indexer strings
        /// used there, or setting dr["SiteTitle"] or dr["SiteUrl"] throws.
        /// </summary>
        public DataTable GetDatatable()
        {
            DataTable _dataTable = new DataTable();
            try
            {

                _dataTable.Columns.Add("SiteTitle", typeof(String));
                _dataTable.Columns.Add("SiteUrl", typeof(String));

            }
            catch (Exception ex)
            {

            }

            return _dataTable;
        }

        /// <summary>
        /// The context built from SiteUrl is used to construct a Tenant, so SiteUrl is expected to
        /// address the tenant admin site. Any failure shows a message box, logs the message and
        /// returns null, so callers must check for null before reading rows.
        /// </summary>
        public DataTable Get_AllSites_and_SubSites(string SiteUrl, string userName,  string strpassword)
        {

            try
            {
                _spLog.WriteToLogFile("Started getting the Site collection:");
                DataTable dt = GetDatatable();

                SPOSitePropertiesEnumerable allSites = null;

                // SharePointOnlineCredentials takes a SecureString, so the password is copied into
                // one character by character. An empty password gives an empty SecureString. A
                // null password throws inside the try and ends in the null return.
                SecureString securePassword = new SecureString();
                foreach (var x in strpassword.ToCharArray())
                {
                    securePassword.AppendChar(x);
                }

                SharePointOnlineCredentials credentials = new SharePointOnlineCredentials(userName, securePassword);

                // get tenant context
                ClientContext adminContext = new ClientContext(SiteUrl);

                adminContext.Credentials = credentials;

                Tenant tenant = new Tenant(adminContext);

                // Tenant site properties come back in pages. Each request starts at intStartIndex,
                // and the page's NextStartIndex gives the next start, with -1 marking the last
                // page. For example, start 0 returns a page whose NextStartIndex is n, the next
                // request starts at n, and a page reporting -1 ends the loop.
                int intStartIndex = 0;
                while (intStartIndex != -1)
                {
                    allSites = tenant.GetSiteProperties(intStartIndex, true);
                    adminContext.Load(allSites);
                    // Load only queues the request. allSites cannot be enumerated until
                    // ExecuteQuery has run the round-trip.
                    adminContext.ExecuteQuery();

                    // Iterate through all site collections       
                    foreach (SiteProperties prop in allSites)
                    {

                        DataRow dr = dt.NewRow();

                        dr["SiteTitle"] = prop.Title;

                        // Normalises every URL to end in one slash: a value ending in sites/a is
                        // stored as sites/a/, and sites/a/ is kept as is.
                        if (prop.Url.EndsWith("/"))
                            dr["SiteUrl"] = prop.Url;
                        else
                            dr["SiteUrl"] = prop.Url + "/";

                        dt.Rows.Add(dr);

                    }
                    intStartIndex = allSites.NextStartIndex;
                }
                _spLog.WriteToLogFile("Completed getting the Site collection:");
                return dt;

            }
            catch (System.Exception ex)
            {
                // Returns null rather than an empty table, so a failed call is distinguishable
                // from a tenant with no sites.
                MessageBox.Show("Something went wrong in Auth Module" + ex.Message);

                _spLog.WriteToLogFile(ex.Message);

                return null;
            }


        }

        /// <summary>
        /// Full download of one site and its immediate subwebs. It returns true only if at least
        /// one qualifying library in the top web was processed. A subweb failure rethrows from
        /// GetSubSiteDocumentLibrary, lands in this catch, skips the remaining subwebs and makes
        /// the result false.
        /// </summary>
        public bool LoadSite(string SiteUrl, string userName, string password, string localPath)
        {
            string strCollectionSiteTitle = string.Empty;
            string StrSubCollectionSiteUrl = string.Empty;
            string StrSubCollectionLocalPath = string.Empty;
            // Starts false and stays false when the top web has no qualifying library, even though
            // the subwebs are still downloaded.
            bool blnLoadStatus = false;
            try
            {
                SecureString securePassword = new SecureString();
                foreach (var x in password.ToCharArray())
                {
                    securePassword.AppendChar(x);
                }

                using (var clientContext = new ClientContext(SiteUrl))
                {
                    clientContext.Credentials = new SharePointOnlineCredentials(userName, securePassword);

                    // web refers to Site Collection
                    Web web = clientContext.Web;
                    clientContext.Load(web);
                    // The web Title must be loaded before any path is built, because
                    // strCollectionSiteTitle names both the library folders and the base folder
                    // for the subwebs.
                    clientContext.ExecuteQuery();
                    strCollectionSiteTitle = web.Title;
                    // Lists need their own load and round-trip before the foreach, or enumerating
                    // the collection fails as not initialized.
                    clientContext.Load(clientContext.Web.Lists);
                    clientContext.ExecuteQuery();
                    foreach (List list in clientContext.Web.Lists)
                    {
                        // Keeps only document libraries and drops three system libraries by exact,
                        // case-sensitive title match.
                        if (list.BaseType.ToString() == DOCUMENT_LIBRARY && list.Title != "Master Page Gallery"
                            && list.Title != "Style Library" && list.Title != "Site Assets")
                        {
                            _spLog.WriteToLogFile("Started Download Sharepoint Document Library:" + list.Title);
                            // The library is fetched again by title to reach its RootFolder. The
                            // queued Load of the list runs together with the folder's first
                            // ExecuteQuery inside GetFoldersAndFiles.
                            List sharedDocumentsList = clientContext.Web.Lists.GetByTitle(list.Title);
                            Folder rootFolder = sharedDocumentsList.RootFolder;
                            clientContext.Load(sharedDocumentsList);

                            // Example: localPath C:\Out, web title Team and library Documents give
                            // C:\Out\Team\Documents\. The trailing backslash matters because the
                            // walker appends subfolder names directly. Titles are used verbatim,
                            // so a character Windows rejects in paths makes directory creation
                            // throw.
                            string pathString = localPath + @"\" + strCollectionSiteTitle + @"\" + list.Title + @"\";
                            GetFoldersAndFiles(rootFolder, clientContext, pathString, list.Title, SiteUrl, userName, password);
                            _spLog.WriteToLogFile("Completed Download Sharepoint Document Library:" + list.Title);
                            blnLoadStatus = true;
                        }
                    }

                }
                // Runs after the first context has been disposed and opens its own context. Only
                // immediate children are returned, and GetSubSiteDocumentLibrary does not descend
                // further.
                List<string> allWebs = GetAllSubWebs(SiteUrl, userName, password);
                if (allWebs.Count > 0)
                {
                    foreach (string eachweb in allWebs)
                    {
                        StrSubCollectionSiteUrl = eachweb;
                        // Subweb output nests inside the parent site's folder. With the example
                        // above, a subweb titled Sales writes to C:\Out\Team\Sales\<library>\.
                        StrSubCollectionLocalPath = localPath + @"\" + strCollectionSiteTitle;

                        GetSubSiteDocumentLibrary(StrSubCollectionSiteUrl, userName, password, StrSubCollectionLocalPath);

                    }
                }
            }
            catch (System.Exception ex)
            {
                _spLog.WriteToLogFile(ex.Message);
                blnLoadStatus = false;
            }
            return blnLoadStatus;
        }

        /// <summary>
        /// Depth-first walk. It loads a folder's Files and Folders in one round-trip and creates
        /// the local directory. It recurses into every subfolder except those named Forms, then
        /// downloads the folder's own files, so the deepest folders are written first.
        /// </summary>
        private static void GetFoldersAndFiles(Folder mainFolder, ClientContext clientContext, string pathString,
            string strDocumentlibrary, string strSiteUrl, string strUserName, string strPassword)
        {
            try
            {

                // The expressions request only the Files and Folders collections. The Name and
                // ServerRelativeUrl values read below come with the items of those collections.
                clientContext.Load(mainFolder, k => k.Files, k => k.Folders);
                clientContext.ExecuteQuery();
                if (!Directory.Exists(pathString))
                {
                    Directory.CreateDirectory(pathString);

                }

                foreach (var folder in mainFolder.Folders)
                {
                    // The Forms check compares names at every depth, so a user folder called Forms
                    // anywhere in the library is skipped along with its contents.
                    if (folder.Name != "Forms")
                    {
                        // Example: pathString C:\Out\Team\Documents\ and folder Reports give
                        // C:\Out\Team\Documents\Reports\, again ending in a backslash for the next
                        // level.
                        string folderpath = string.Format(@"{0}{1}\", pathString, folder.Name);
                        Directory.CreateDirectory(folderpath);
                        GetFoldersAndFiles(folder, clientContext, folderpath, strDocumentlibrary, strSiteUrl, strUserName, strPassword);
                    }
                }

                foreach (var file in mainFolder.Files)
                {
                    //Get file path
                    var fileRef = file.ServerRelativeUrl;

                    //Copy File to the location
                    var fileInfo = Microsoft.SharePoint.Client.File.OpenBinaryDirect(clientContext, fileRef);
                    // OpenBinaryDirect fetches the content in its own request, outside the batched
                    // query. File.Create overwrites an existing local file of the same name, so a
                    // rerun replaces every file.
                    using (var fileStream = System.IO.File.Create(System.IO.Path.Combine(pathString, file.Name)))
                    {
                        fileInfo.Stream.CopyTo(fileStream);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Rethrowing means one failed file stops the rest of this library, and the outer
                // frames of the recursion, and reaches the caller's catch.
                throw;
            }

        }
        /// <summary>
        /// Loads every site group of the web at strSiteUrl and collects the login names of users in
        /// each group whose Title equals GroupName exactly. The result is empty when no group
        /// matches or when any step throws, so an empty list does not distinguish the two.
        /// </summary>
        public static List<string> GetAllUsers(string GroupName, string strSiteUrl, string strUserName, string strPassword)
        {
            List<string> lstUsers = new List<string>();

            try
            {
                ClientContext ctx = new ClientContext(strSiteUrl);

                SecureString securePassword = new SecureString();
                foreach (var x in strPassword.ToCharArray())
                {
                    securePassword.AppendChar(x);
                }
                ctx.Credentials = new SharePointOnlineCredentials(strUserName, securePassword);
                var groups = ctx.Web.SiteGroups;
                ctx.Load(groups);
                ctx.ExecuteQuery();
                // Group users are loaded only for a matching group, costing one extra round-trip
                // per match. If several groups matched, their users would all be appended.
                foreach (Microsoft.SharePoint.Client.Group grp in groups)
                {

                    if (grp.Title == GroupName)
                    {

                        ctx.Load(grp.Users);
                        ctx.ExecuteQuery();
                        foreach (User usr in grp.Users)
                        {
                            lstUsers.Add(usr.LoginName);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {

            }
            return lstUsers;
        }

        /// <summary>
        /// Ensures the directory exists, then maps a SharePoint permission level name to an allow
        /// rule. Full Control maps to FullControl, Read to Read, Contribute to Modify and Limited
        /// Access to ReadAndExecute. Any other string, null included, gets Read. Exceptions are
        /// swallowed, so the caller cannot tell whether the grant happened.
        /// </summary>
        public static void CreateDirectory(string DirectoryName, string UserAccount, string strPermission)
        {
            try
            {
                if (!Directory.Exists(DirectoryName))
                {
                    Directory.CreateDirectory(DirectoryName);
                }
                if (strPermission == "Full Control")
                {
                    AddUsersAndPermissions(DirectoryName, UserAccount, FileSystemRights.FullControl, AccessControlType.Allow);
                }
                else if (strPermission == "Read")
                {
                    AddUsersAndPermissions(DirectoryName, UserAccount, FileSystemRights.Read, AccessControlType.Allow);
                }
                else if (strPermission == "Contribute")
                {
                    AddUsersAndPermissions(DirectoryName, UserAccount, FileSystemRights.Modify, AccessControlType.Allow);
                }
                else if (strPermission == "Limited Access")
                {
                    AddUsersAndPermissions(DirectoryName, UserAccount, FileSystemRights.ReadAndExecute, AccessControlType.Allow);
                }
                else
                {
                    AddUsersAndPermissions(DirectoryName, UserAccount, FileSystemRights.Read, AccessControlType.Allow);
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Reads the directory's current ACL, adds the rule, and writes the whole ACL back. The
        /// read must come first because SetAccessControl applies the object as given, so existing
        /// rules survive only because they were read into dSecurity. An account name that does not
        /// resolve makes this throw, and the exception is swallowed.
        /// </summary>
        public static void AddUsersAndPermissions(string DirectoryName, string UserAccount, FileSystemRights UserRights, AccessControlType AccessType)
        {
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(DirectoryName);
                DirectorySecurity dSecurity = dInfo.GetAccessControl();
                // ContainerInherit together with ObjectInherit and PropagationFlags.None lets the
                // rule flow to subfolders and files at every depth below DirectoryName.
                dSecurity.AddAccessRule(new FileSystemAccessRule(UserAccount, UserRights, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessType));
                dInfo.SetAccessControl(dSecurity);
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Same flow as LoadSite, but it also skips a library titled FolderMigration and uses the
        /// permission-aware walker for the top web's libraries.
        /// </summary>
        public bool LoadSiteWithPermissions(string SiteUrl, string userName, string password, string localPath)
        {
            string strCollectionSiteTitle = string.Empty;
            string StrSubCollectionSiteUrl = string.Empty;
            string StrSubCollectionLocalPath = string.Empty;
            bool blnLoadStatus = false;
            try
            {
                SecureString securePassword = new SecureString();
                foreach (var x in password.ToCharArray())
                {
                    securePassword.AppendChar(x);
                }

                using (var clientContext = new ClientContext(SiteUrl))
                {
                    clientContext.Credentials = new SharePointOnlineCredentials(userName, securePassword);

                    // web refers to Site Collection
                    Web web = clientContext.Web;
                    clientContext.Load(web);
                    clientContext.ExecuteQuery();
                    strCollectionSiteTitle = web.Title;
                    clientContext.Load(clientContext.Web.Lists);
                    clientContext.ExecuteQuery();
                    foreach (List list in clientContext.Web.Lists)
                    {
                        if (list.BaseType.ToString() == DOCUMENT_LIBRARY && list.Title != "Master Page Gallery"
                            && list.Title != "Style Library" && list.Title != "Site Assets" && list.Title != "FolderMigration")
                        {
                            _spLog.WriteToLogFile("Started Download Sharepoint Document Library:" + list.Title);
                            List sharedDocumentsList = clientContext.Web.Lists.GetByTitle(list.Title);

                            Folder rootFolder = sharedDocumentsList.RootFolder;
                            clientContext.Load(sharedDocumentsList);

                            string pathString = localPath + @"\" + strCollectionSiteTitle + @"\" + list.Title + @"\";
                            GetFoldersAndFilesWithPermissions(rootFolder, clientContext, pathString, list.Title, SiteUrl, userName, password);
                            _spLog.WriteToLogFile("Completed Download Sharepoint Document Library:" + list.Title);
                            blnLoadStatus = true;
                        }
                    }

                }
                // Subwebs go through GetSubSiteDocumentLibrary with blnIncrement left false. That
                // path uses GetFoldersAndFiles, so subweb files get no GetRoleAssignments call and
                // FolderMigration is not excluded there.
                List<string> allWebs = GetAllSubWebs(SiteUrl, userName, password);
                if (allWebs.Count > 0)
                {
                    foreach (string eachweb in allWebs)
                    {
                        StrSubCollectionSiteUrl = eachweb;
                        StrSubCollectionLocalPath = localPath + @"\" + strCollectionSiteTitle;

                        GetSubSiteDocumentLibrary(StrSubCollectionSiteUrl, userName, password, StrSubCollectionLocalPath);

                    }
                }
            }
            catch (System.Exception ex)
            {
                _spLog.WriteToLogFile(ex.Message);
                blnLoadStatus = false;
            }
            return blnLoadStatus;
        }

        /// <summary>
        /// Same depth-first walk as GetFoldersAndFiles. After each file's stream copy completes,
        /// the file and its local folder path are handed to GetRoleAssignments, so the local file
        /// exists before that call runs. Folders themselves get no such call here.
        /// </summary>
        private static void GetFoldersAndFilesWithPermissions(Folder mainFolder, ClientContext clientContext, string pathString,
            string strDocumentlibrary, string strSiteUrl, string strUserName, string strPassword)
        {
            try
            {

                clientContext.Load(mainFolder, k => k.Files, k => k.Folders);
                clientContext.ExecuteQuery();
                if (!Directory.Exists(pathString))
                {
                    Directory.CreateDirectory(pathString);

                }

                foreach (var folder in mainFolder.Folders)
                {
                    if (folder.Name != "Forms")
                    {
                        string folderpath = string.Format(@"{0}{1}\", pathString, folder.Name);
                        Directory.CreateDirectory(folderpath);
                        GetFoldersAndFilesWithPermissions(folder, clientContext, folderpath, strDocumentlibrary, strSiteUrl, strUserName, strPassword);
                    }
                }

                foreach (var file in mainFolder.Files)
                {
                    //Get file path
                    var fileRef = file.ServerRelativeUrl;

                    //Copy File to the location
                    var fileInfo = Microsoft.SharePoint.Client.File.OpenBinaryDirect(clientContext, fileRef);
                    using (var fileStream = System.IO.File.Create(System.IO.Path.Combine(pathString, file.Name)))
                    {
                        fileInfo.Stream.CopyTo(fileStream);
                    }
                    // Read the Unique Permission and apply these permissions to every folder and files separately
                    GetRoleAssignments(file, clientContext, pathString, strSiteUrl, strUserName, strPassword);
                }
            }
            catch (System.Exception ex)
            {
                throw;
            }

        }


        /// <summary>
        /// Loads the web's Title and its immediate Webs in one round-trip. It keeps each subweb
        /// whose Url contains path as a substring and normalises the kept URLs to a trailing slash.
        /// On failure it logs and returns whatever was collected, usually an empty list, so callers
        /// simply skip the subweb step.
        /// </summary>
        public List<string> GetAllSubWebs(string path, string userName, string password)
        {
            var webs = new List<string>();
            try
            {
                using (var context = new ClientContext(path))
                {
                    SecureString securePassword = new SecureString();
                    foreach (var x in password.ToCharArray())
                    {
                        securePassword.AppendChar(x);
                    }
                    context.Credentials = new SharePointOnlineCredentials(userName, securePassword);
                    Web web = context.Web;
                    context.Load(web, website => website.Webs, website => website.Title);
                    context.ExecuteQuery();
                    foreach (var sweb in web.Webs)
                    {
                        // Contains is an ordinal, case-sensitive text test. A path ending in
                        // sites/a/ matches a child at sites/a/sub, but a difference in letter case
                        // or host form between path and sweb.Url drops the child.
                        if (sweb.Url.Contains(path))
                        {
                            string siteUrl = sweb.Url;
                            if (siteUrl.EndsWith("/"))
                            {
                                webs.Add(siteUrl);
                            }
                            else
                            {
                                webs.Add(siteUrl + "/");
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                _spLog.WriteToLogFile(ex.Message);
            }
            return webs;
        }

        /// <summary>
        /// Downloads the qualifying libraries of one web using the same filter as LoadSite.
        /// blnIncrement chooses the incremental or the full walker. Unlike the entry methods it
        /// logs and then rethrows, so the caller's catch decides the outcome. It returns true when
        /// at least one library was processed.
        /// </summary>
        public bool GetSubSiteDocumentLibrary(string SiteUrl, string userName, string password, string localPath, bool blnIncrement = false)
        {
            string strSubCollectionSiteTitle = string.Empty;
            bool blnLoadStatus = false;
            try
            {
                SecureString securePassword = new SecureString();
                foreach (var x in password.ToCharArray())
                {
                    securePassword.AppendChar(x);
                }

                using (var clientContext = new ClientContext(SiteUrl))
                {
                    clientContext.Credentials = new SharePointOnlineCredentials(userName, securePassword);

                    // web refers to Site Collection
                    Web web = clientContext.Web;
                    clientContext.Load(web);
                    clientContext.ExecuteQuery();
                    strSubCollectionSiteTitle = web.Title;
                    clientContext.Load(clientContext.Web.Lists);
                    clientContext.ExecuteQuery();
                    foreach (List list in clientContext.Web.Lists)
                    {
                        if (list.BaseType.ToString() == DOCUMENT_LIBRARY && list.Title != "Master Page Gallery"
                            && list.Title != "Style Library" && list.Title != "Site Assets")
                        {
                            _spLog.WriteToLogFile("Started Download Sharepoint Document Library:" + list.Title);
                            List sharedDocumentsList = clientContext.Web.Lists.GetByTitle(list.Title);
                            Folder rootFolder = sharedDocumentsList.RootFolder;
                            clientContext.Load(sharedDocumentsList);

                            // Here localPath already ends at the parent site folder, so this web's
                            // own title is inserted below it.
                            string pathString = localPath + @"\" + strSubCollectionSiteTitle + @"\" + list.Title + @"\";
                            if (blnIncrement)
                            {
                                GetIncrementDownloadFoldersAndFiles(rootFolder, clientContext, pathString, list.Title, SiteUrl, userName, password);
                            }
                            else
                            {
                                GetFoldersAndFiles(rootFolder, clientContext, pathString, list.Title, SiteUrl, userName, password);
                            }
                            _spLog.WriteToLogFile("Completed Download Sharepoint Document Library:" + list.Title);
                            blnLoadStatus = true;
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                _spLog.WriteToLogFile(ex.Message);
                throw;
            }
            return blnLoadStatus;
        }

        /// <summary>
        /// Same recursive full copy as GetFoldersAndFiles but with no try block and fewer
        /// parameters. Any exception propagates straight to the caller.
        /// </summary>
        public static void GetFoldersAndFilesbackup(Folder mainFolder, ClientContext clientContext, string pathString, string strDocumentlibrary)
        {
            clientContext.Load(mainFolder, k => k.Files, k => k.Folders);
            clientContext.ExecuteQuery();
            if (!Directory.Exists(pathString))
            {
                Directory.CreateDirectory(pathString);

            }

            foreach (var folder in mainFolder.Folders)
            {
                if (folder.Name != "Forms")
                {
                    string folderpath = string.Format(@"{0}{1}\", pathString, folder.Name);
                    Directory.CreateDirectory(folderpath);
                    GetFoldersAndFilesbackup(folder, clientContext, folderpath, strDocumentlibrary);
                }
            }

            foreach (var file in mainFolder.Files)
            {
                //Get file path
                var fileRef = file.ServerRelativeUrl;
                //Copy File to the location
                var fileInfo = Microsoft.SharePoint.Client.File.OpenBinaryDirect(clientContext, fileRef);
                using (var fileStream = System.IO.File.Create(System.IO.Path.Combine(pathString, file.Name)))
                {
                    fileInfo.Stream.CopyTo(fileStream);
                }

            }
        }

        /// <summary>
        /// Same flow as LoadSite, but it uses the incremental walker for the top web and passes
        /// true for each subweb. Files already present and newer locally are left untouched.
        /// </summary>
        public bool LoadSiteIncrementDownload(string SiteUrl, string userName, string password, string localPath)
        {
            string strCollectionSiteTitle = string.Empty;
            string StrSubCollectionSiteUrl = string.Empty;
            string StrSubCollectionLocalPath = string.Empty;
            bool blnLoadStatus = false;
            try
            {
                SecureString securePassword = new SecureString();
                foreach (var x in password.ToCharArray())
                {
                    securePassword.AppendChar(x);
                }

                using (var clientContext = new ClientContext(SiteUrl))
                {
                    clientContext.Credentials = new SharePointOnlineCredentials(userName, securePassword);

                    // web refers to Site Collection
                    Web web = clientContext.Web;
                    clientContext.Load(web);
                    clientContext.ExecuteQuery();
                    strCollectionSiteTitle = web.Title;
                    clientContext.Load(clientContext.Web.Lists);
                    clientContext.ExecuteQuery();
                    foreach (List list in clientContext.Web.Lists)
                    {
                        if (list.BaseType.ToString() == DOCUMENT_LIBRARY && list.Title != "Master Page Gallery"
                            && list.Title != "Style Library" && list.Title != "Site Assets")
                        {
                            _spLog.WriteToLogFile("Started Incremental Download Sharepoint Document Library:" + list.Title);
                            List sharedDocumentsList = clientContext.Web.Lists.GetByTitle(list.Title);
                            Folder rootFolder = sharedDocumentsList.RootFolder;
                            clientContext.Load(sharedDocumentsList);

                            string pathString = localPath + @"\" + strCollectionSiteTitle + @"\" + list.Title + @"\";
                            GetIncrementDownloadFoldersAndFiles(rootFolder, clientContext, pathString, list.Title, SiteUrl, userName, password);
                            _spLog.WriteToLogFile("Completed Incremental Download Sharepoint Document Library:" + list.Title);

                            blnLoadStatus = true;
                        }
                    }

                }
                List<string> allWebs = GetAllSubWebs(SiteUrl, userName, password);
                if (allWebs.Count > 0)
                {
                    foreach (string eachweb in allWebs)
                    {
                        StrSubCollectionSiteUrl = eachweb;
                        StrSubCollectionLocalPath = localPath + @"\" + strCollectionSiteTitle;

                        GetSubSiteDocumentLibrary(StrSubCollectionSiteUrl, userName, password, StrSubCollectionLocalPath, true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                _spLog.WriteToLogFile(ex.Message);
                blnLoadStatus = false;
            }
            return blnLoadStatus;
        }

        /// <summary>
        /// Mirrors folders like the full walker. A file missing locally is always downloaded. An
        /// existing file is downloaded again only when DateCompare reports its local write time as
        /// not later than the server's TimeLastModified. Local files whose server copy no longer
        /// exists are left in place.
        /// </summary>
        public static void GetIncrementDownloadFoldersAndFiles(Folder mainFolder, ClientContext clientContext, string pathString,
            string strDocumentlibrary, string strSiteUrl, string strUserName, string strPassword)
        {
            try
            {

                clientContext.Load(mainFolder, k => k.Files, k => k.Folders);
                clientContext.ExecuteQuery();
                if (!Directory.Exists(pathString))
                {
                    Directory.CreateDirectory(pathString);

                }

                foreach (var folder in mainFolder.Folders)
                {
                    if (folder.Name != "Forms")
                    {
                        string folderpath = string.Format(@"{0}{1}\", pathString, folder.Name);
                        // Directory creation is skipped when the folder exists, so a rerun keeps
                        // the existing tree.
                        if (!Directory.Exists(folderpath))
                        {
                            Directory.CreateDirectory(folderpath);
                        }
                        GetIncrementDownloadFoldersAndFiles(folder, clientContext, folderpath, strDocumentlibrary, strSiteUrl, strUserName, strPassword);
                    }

                }

                foreach (var file in mainFolder.Files)
                {

                    var fileRef = file.ServerRelativeUrl;
                    //Get File Modified Date
                    string strSPFileDate = file.TimeLastModified.ToString();

                    //Create File path in Local folder
                    string fileNamePath = Path.Combine(pathString, file.Name);

                    //Check the same file in the local path and compare
                    if (System.IO.File.Exists(fileNamePath))
                    {
                        // The local time is read as UTC and then formatted the same way. Example:
                        // local 10:00:05 against server 10:00:05 compare equal, which counts as
                        // needing a download.
                        DateTime localWriteTime = System.IO.File.GetLastWriteTimeUtc(fileNamePath);

                        // The server stream is opened before the local file is deleted, so if
                        // opening throws, the old local copy is still there.
                        if (DateCompare(localWriteTime.ToString(), strSPFileDate))
                        {
                            //Copy File to the location
                            var fileInfo = Microsoft.SharePoint.Client.File.OpenBinaryDirect(clientContext, fileRef);
                            //Delete the file from local path
                            System.IO.File.Delete(fileNamePath);

                            //Add new File to local path
                            using (var fileStream = System.IO.File.Create(fileNamePath))
                            {
                                // The new content is written from the start of a freshly created
                                // file, and its write time becomes the copy time used on the next
                                // run.
                                fileInfo.Stream.CopyTo(fileStream);
                            }

                        }

                    }
                    else //If the File which going to Download is not matching with the file name in local folder path.
                    {
                        //Copy File to the location
                        var fileInfo = Microsoft.SharePoint.Client.File.OpenBinaryDirect(clientContext, fileRef);

                        //Add new File to local path
                        using (var fileStream = System.IO.File.Create(fileNamePath))
                        {
                            // No local copy exists, so the file is created and filled from the
                            // server stream.
                            fileInfo.Stream.CopyTo(fileStream);
                        }

                    }
                }
            }
            catch (System.Exception ex)
            {
                // As in the other walkers, one failure ends this library and propagates upward.
                throw;
            }

        }

        /// <summary>
        /// Parses both strings with Convert.ToDateTime in the current culture and compares them.
        /// Local earlier or equal returns true; local later returns false. If either string fails
        /// to parse, the exception is swallowed and false is returned, so that file is not
        /// downloaded again. Example: local 09:00:00 and server 10:00:00 give a negative Compare
        /// result, so the result is true.
        /// </summary>
        public static bool DateCompare(string strlocalPathDate, string strSPFileDate)
        {
            bool blnIsFileNeedDownload = false;
            try
            {
                DateTime dt1 = Convert.ToDateTime(strlocalPathDate);
                DateTime dt2 = Convert.ToDateTime(strSPFileDate);
                int result = System.DateTime.Compare(dt1, dt2);
                if (result < 0)
                {
                    //dt1 is less than dt2, so update the file
                    blnIsFileNeedDownload = true;
                }
                else if (result == 0)
                {
                    // Equal times also return true, so a file whose local write time matches the
                    // server's to the second is fetched again.
                    blnIsFileNeedDownload = true;
                }
                else
                {
                    //local File is the latest
                    blnIsFileNeedDownload = false;
                }
            }
            catch (System.Exception ex)
            {

            }
            return blnIsFileNeedDownload;
        }


    }
}
