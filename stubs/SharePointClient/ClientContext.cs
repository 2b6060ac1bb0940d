// Stand-in for the SharePoint Online client library (CSOM): its server is a folder on this machine,
// and a site URL is that site's folder path. Only what SPOnlineDownloader calls is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Net;
using System.Security;

namespace Microsoft.SharePoint.Client
{
    public class ClientContext : IDisposable
    {
        public ClientContext(string webFullUrl)
        {
            Url = webFullUrl;
            Web = new Web(webFullUrl);
        }

        public string Url { get; private set; }

        public ICredentials Credentials { get; set; }

        public Web Web { get; private set; }

        // The stand-in reads each object from its folder when it is used, so there is nothing to fetch ahead.
        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals)
        {
        }

        public void ExecuteQuery()
        {
            if (!Directory.Exists(Url))
            {
                throw new WebException("The remote server returned an error: (404) Not Found.");
            }
        }

        public void Dispose()
        {
        }
    }

    // Plain stand-in for the SharePoint Online sign-in: it keeps the user name and password and checks nothing.
    public class SharePointOnlineCredentials : ICredentials
    {
        public SharePointOnlineCredentials(string username, SecureString password)
        {
            UserName = username;
            Password = password;
        }

        public string UserName { get; private set; }

        public SecureString Password { get; private set; }

        public NetworkCredential GetCredential(Uri uri, string authType)
        {
            return new NetworkCredential(UserName, Password);
        }
    }

    public class ClientObjectCollection<T> : IEnumerable<T>
    {
        // Read from the folders each time it is enumerated.
        protected readonly IEnumerable<T> _items;

        internal ClientObjectCollection(IEnumerable<T> items)
        {
            _items = items;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
