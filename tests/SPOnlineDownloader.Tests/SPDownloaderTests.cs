using System.IO;
using System.Linq;
using Microsoft.SharePoint.Client;
using Xunit;

namespace SPOnlineDownloader.Tests
{
    public class SPDownloaderTests
    {
        [Fact]
        public void LoadSite1_CopiesTheSiteWhileApplyingPermissions()
        {
            using (var tenant = new TestTenant())
            {
                Assert.True(new SPDownloader().LoadSite1(Path.Combine(tenant.Tenant, "HR") + "/", "admin@contoso.com", "secret", tenant.LocalPath));

                Assert.Equal("leave", System.IO.File.ReadAllText(tenant.Local(@"HR\Documents\Policies", "leave.txt")));
                Assert.Equal("notes", System.IO.File.ReadAllText(tenant.Local(@"HR\Team\Shared", "notes.txt")));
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
                Folder folder = clientContext.Web.Lists.GetByTitle("Documents").RootFolder;
                if (strFolder != "")
                {
                    folder = folder.Folders.First(subFolder => subFolder.Name == strFolder);
                }
                string strPath = Path.Combine(tenant.Root, "permissions");

                SPDownloader.GetRoleAssignments(folder.Files.First(file => file.Name == strFileName), clientContext, strPath,
                    strSiteUrl, "admin@contoso.com", "secret");

                Assert.Equal(blnApplied, Directory.Exists(strPath));
            }
        }
    }
}
