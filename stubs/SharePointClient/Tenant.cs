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

        // The tenant gives its site collections a page at a time.
        private const int PAGE_SIZE = 300;

        /// <summary>
        /// includeDetail is ignored in this stub, unlike CSOM, where true asks for each site's
        /// detailed properties.
        /// </summary>
        public SPOSitePropertiesEnumerable GetSiteProperties(int startIndex, bool includeDetail)
        {
            string[] paths = Web.InNameOrder(Directory.GetDirectories(_context.Url)).ToArray();
            int nextStartIndex = startIndex + PAGE_SIZE;
            return new SPOSitePropertiesEnumerable(paths.Skip(startIndex).Take(PAGE_SIZE)
                .Select(path => new SiteProperties(Path.GetFileName(path), path)), nextStartIndex < paths.Length ? nextStartIndex : -1);
        }
    }

    public class SPOSitePropertiesEnumerable : ClientObjectCollection<SiteProperties>
    {
        internal SPOSitePropertiesEnumerable(System.Collections.Generic.IEnumerable<SiteProperties> sites, int nextStartIndex) : base(sites)
        {
            NextStartIndex = nextStartIndex;
        }

        // Where the next page starts, or -1 after the last page.
        public int NextStartIndex { get; private set; }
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
