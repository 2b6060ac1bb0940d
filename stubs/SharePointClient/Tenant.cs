// Stand-in for the SharePoint Online tenant administration client (CSOM): the tenant URL is a folder,
// and its sub-folders, in name order, are its site collections.
using System.IO;
using System.Linq;
using Microsoft.SharePoint.Client;

namespace Microsoft.Online.SharePoint.TenantAdministration
{
    public class Tenant
    {
        private readonly ClientContext _context;

        public Tenant(ClientContext context)
        {
            _context = context;
        }

        public SPOSitePropertiesEnumerable GetSiteProperties(int startIndex, bool includeDetail)
        {
            return new SPOSitePropertiesEnumerable(Web.InNameOrder(Directory.GetDirectories(_context.Url))
                .Skip(startIndex).Select(path => new SiteProperties(Path.GetFileName(path), path)));
        }
    }

    public class SPOSitePropertiesEnumerable : ClientObjectCollection<SiteProperties>
    {
        internal SPOSitePropertiesEnumerable(System.Collections.Generic.IEnumerable<SiteProperties> sites) : base(sites)
        {
        }
    }

    public class SiteProperties
    {
        internal SiteProperties(string title, string url)
        {
            Title = title;
            Url = url;
        }

        public string Title { get; private set; }

        public string Url { get; private set; }
    }
}
