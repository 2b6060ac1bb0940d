using System;
using System.IO;

namespace SPOnlineDownloader.Tests
{
    // A small tenant for the SharePoint stand-in, and a Local Path, in a temp folder of their own.
    //   HR: a site collection with its groups and permissions, a "Documents" library, a "Site Assets"
    //       library and a sub-site "Team"; Sales: a site collection with no library.
    sealed class TestTenant : IDisposable
    {
        /// <summary>
        /// A folder of its own per instance, so tests never share files; Dispose removes it with
        /// all that was written.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "spod-" + Guid.NewGuid().ToString("N"));

        public TestTenant()
        {
            // Nobody has no members, so the permission on holiday.txt reaches no user.
            Write(@"tenant/HR/web.txt", "group HR Owners: alice@contoso.com, bob@contoso.com\n"
                + "group Nobody:\n"
                + "permission Documents/Policies/leave.txt: HR Owners = Full Control\n"
                + "permission Documents/Policies/holiday.txt: Nobody = Read\n"
                + "permission Documents/readme.txt: carol@contoso.com = Read\n");
            Write("tenant/HR/Documents/readme.txt", "readme");
            Write("tenant/HR/Documents/Policies/leave.txt", "leave");
            Write("tenant/HR/Documents/Policies/holiday.txt", "holiday");
            // Forms and Site Assets exist on the server, yet the backup is expected to skip both.
            Write("tenant/HR/Documents/Forms/template.txt", "form");
            Write("tenant/HR/Site Assets/logo.txt", "logo");
            // The empty web.txt makes Team the sub-site.
            Write("tenant/HR/Team/web.txt", "");
            Write("tenant/HR/Team/Shared/notes.txt", "notes");
            // Sales has no library, so its backup counts as failed.
            Directory.CreateDirectory(Path.Combine(Root, "tenant/Sales"));
        }

        public string Tenant
        {
            get { return Path.Combine(Root, "tenant"); }
        }

        public string LocalPath
        {
            get { return Path.Combine(Root, "out"); }
        }

        // Where the program puts a library's file: it joins Local Path, site, library and folders with '\'.
        public string Local(string strFolders, string strFileName)
        {
            // On Unix '\' is no separator, so this names a single folder "out\HR\..." inside Root,
            // as the program's own joins do.
            return Path.Combine(LocalPath + @"\" + strFolders + @"\", strFileName);
        }

        public string Write(string strRelativePath, string strText)
        {
            string strPath = Path.Combine(Root, strRelativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            File.WriteAllText(strPath, strText);
            return strPath;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
