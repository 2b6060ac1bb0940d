/*
 * Calls SPDownloader directly, each test on its own TestTenant. LoadSiteWithPermissions on the HR
 * site returns true after copying files, and false when a copy can't be written.
 * GetRoleAssignments creates the permissions folder only when some user holds a role, directly or
 * as a group member. A failed load reaches its caller.
 */
using System.IO;
using System.Linq;
using Microsoft.SharePoint.Client;
using Xunit;

namespace SPOnlineDownloader.Tests
{
    public class SPDownloaderTests
    {
        [Fact]
        public void LoadSiteWithPermissions_CopiesTheSiteWhileApplyingPermissions()
        {
            using (var tenant = new TestTenant())
            {
                // The site URL is the HR folder with a trailing '/', as the form passes it.
                Assert.True(new SPDownloader().LoadSiteWithPermissions(Path.Combine(tenant.Tenant, "HR") + "/", "admin@contoso.com", "secret", tenant.LocalPath));

                Assert.Equal("leave", System.IO.File.ReadAllText(tenant.Local(@"HR\Documents\Policies", "leave.txt")));
                Assert.Equal("notes", System.IO.File.ReadAllText(tenant.Local(@"HR\Team\Shared", "notes.txt")));
            }
        }

        [Fact]
        public void LoadSiteWithPermissions_FailsWhenAFileCannotBeWritten()
        {
            using (var tenant = new TestTenant())
            {
                // A folder stands where a file of the second library is to be copied.
                tenant.Write("tenant/HR/Pictures/logo.txt", "logo");
                // A folder in the way makes the Pictures library's copy fail; the method returns
                // false instead of throwing.
                Directory.CreateDirectory(tenant.Local(@"HR\Pictures", "logo.txt"));

                Assert.False(new SPDownloader().LoadSiteWithPermissions(Path.Combine(tenant.Tenant, "HR") + "/", "admin@contoso.com", "secret", tenant.LocalPath));
            }
        }

        // A user's permission reaches the folder, a group's through each of its users: an empty group gives none.
        [Theory]
        [InlineData("", "readme.txt", true)]
        [InlineData("Policies", "leave.txt", true)]
        [InlineData("Policies", "holiday.txt", false)]
        public void GetRoleAssignments_AppliesEachPermissionToTheFolder(string strFolder, string strFileName, bool blnApplied)
        {
            using (var tenant = new TestTenant())
            {
                string strSiteUrl = Path.Combine(tenant.Tenant, "HR") + "/";
                var clientContext = new ClientContext(strSiteUrl);
                // The file is taken from the Documents library's root folder, or from one of its
                // sub-folders by name.
                Folder folder = clientContext.Web.Lists.GetByTitle("Documents").RootFolder;
                if (strFolder != "")
                {
                    folder = folder.Folders.First(subFolder => subFolder.Name == strFolder);
                }
                // The path does not exist beforehand, so Directory.Exists afterwards shows whether
                // any permission was applied. readme.txt has a user's role and leave.txt a
                // two-user group's; holiday.txt has a group with no users.
                string strPath = Path.Combine(tenant.Root, "permissions");

                SPDownloader.GetRoleAssignments(folder.Files.First(file => file.Name == strFileName), clientContext, strPath,
                    strSiteUrl, "admin@contoso.com", "secret");

                Assert.Equal(blnApplied, Directory.Exists(strPath));
            }
        }

        [Fact]
        public void GetRoleAssignments_PassesOnAFailedLoad()
        {
            using (var tenant = new TestTenant())
            {
                string strSiteUrl = Path.Combine(tenant.Tenant, "HR") + "/";
                // The file comes through a context that can reach the site.
                var file = new ClientContext(strSiteUrl).Web.Lists.GetByTitle("Documents").RootFolder.Files.First();

                // The site can't be reached when its permissions are read.
                Assert.Throws<System.Net.WebException>(() => SPDownloader.GetRoleAssignments(file, new ClientContext(Path.Combine(tenant.Root, "gone")),
                    Path.Combine(tenant.Root, "permissions"), strSiteUrl, "admin@contoso.com", "secret"));
            }
        }
    }
}
