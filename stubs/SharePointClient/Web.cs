// Stand-in for the SharePoint Online client library (CSOM): a site (web) is a folder; its sub-folders are
// its document libraries, except those holding a web.txt, which are its sub-sites. A site's web.txt holds
// its groups and its files' unique permissions:
//   group NAME: login, login
//   permission LIBRARY/FOLDER/FILE: MEMBER = PERMISSION LEVEL
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.SharePoint.Client
{
    public class Web
    {
        internal const string WEB_FILE = "web.txt";

        internal Web(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }

        public string Title
        {
            // Title is the site folder's name here, whereas SharePoint returns the title set for
            // the site.
            get { return Path.GetFileName(Url.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)); }
        }

        public ListCollection Lists
        {
            get { return new ListCollection(SubFolders(false).Select(path => new List(this, path))); }
        }

        public ClientObjectCollection<Web> Webs
        {
            get { return new ClientObjectCollection<Web>(SubFolders(true).Select(path => new Web(path))); }
        }

        public ClientObjectCollection<Group> SiteGroups
        {
            get
            {
                return new ClientObjectCollection<Group>(Settings("group").Select(setting => new Group(setting.Key,
                    setting.Value.Split(',').Select(login => login.Trim()).Where(login => login.Length > 0))));
            }
        }

        private IEnumerable<string> SubFolders(bool blnWebs)
        {
            return InNameOrder(Directory.GetDirectories(Url))
                .Where(path => System.IO.File.Exists(Path.Combine(path, WEB_FILE)) == blnWebs);
        }

        internal static IEnumerable<string> InNameOrder(string[] paths)
        {
            return paths.OrderBy(path => path, StringComparer.Ordinal);
        }

        // The lines "strWord KEY: VALUE" of the site's web.txt, as KEY and VALUE.
        internal IEnumerable<KeyValuePair<string, string>> Settings(string strWord)
        {
            string strWebFile = Path.Combine(Url, WEB_FILE);
            if (!System.IO.File.Exists(strWebFile))
            {
                yield break;
            }
            foreach (string strLine in System.IO.File.ReadAllLines(strWebFile))
            {
                int intColon = strLine.IndexOf(':');
                if (strLine.StartsWith(strWord + " ") && intColon > 0)
                {
                    yield return new KeyValuePair<string, string>(strLine.Substring(strWord.Length, intColon - strWord.Length).Trim(),
                        strLine.Substring(intColon + 1).Trim());
                }
            }
        }
    }

    public enum BaseType
    {
        DocumentLibrary
    }

    public class List
    {
        internal List(Web web, string path)
        {
            RootFolder = new Folder(web, path);
        }

        public string Title
        {
            get { return RootFolder.Name; }
        }

        public BaseType BaseType
        {
            // Every list is a document library in this stub; SharePoint also returns other list
            // types.
            get { return BaseType.DocumentLibrary; }
        }

        public Folder RootFolder { get; private set; }
    }

    public class ListCollection : ClientObjectCollection<List>
    {
        internal ListCollection(IEnumerable<List> lists) : base(lists)
        {
        }

        public List GetByTitle(string title)
        {
            // No match throws here at once; SharePoint reports a missing list only at
            // ExecuteQuery.
            return _items.First(list => list.Title == title);
        }
    }

    public class Folder
    {
        private readonly Web _web;
        private readonly string _path;

        internal Folder(Web web, string path)
        {
            _web = web;
            _path = path;
        }

        public string Name
        {
            get { return Path.GetFileName(_path); }
        }

        public ClientObjectCollection<Folder> Folders
        {
            get { return new ClientObjectCollection<Folder>(Web.InNameOrder(Directory.GetDirectories(_path)).Select(path => new Folder(_web, path))); }
        }

        public ClientObjectCollection<File> Files
        {
            get { return new ClientObjectCollection<File>(Web.InNameOrder(Directory.GetFiles(_path)).Select(path => new File(_web, path))); }
        }
    }

    public class File
    {
        private readonly Web _web;

        internal File(Web web, string path)
        {
            _web = web;
            // Holds the full local path, unlike SharePoint, where this is a path on the server.
            ServerRelativeUrl = path;
        }

        public string Name
        {
            get { return Path.GetFileName(ServerRelativeUrl); }
        }

        public string ServerRelativeUrl { get; private set; }

        // In UTC, as SharePoint gives it.
        public DateTime TimeLastModified
        {
            get { return System.IO.File.GetLastWriteTimeUtc(ServerRelativeUrl); }
        }

        public ListItem ListItemAllFields
        {
            get { return new ListItem(_web, ServerRelativeUrl.Substring(_web.Url.Length).TrimStart('/', '\\').Replace('\\', '/')); }
        }

        public static FileInformation OpenBinaryDirect(ClientContext context, string serverRelativeUrl)
        {
            // The context is ignored and the file is read from disk; SharePoint downloads it over
            // HTTP with the context.
            return new FileInformation(new MemoryStream(System.IO.File.ReadAllBytes(serverRelativeUrl)));
        }
    }

    public class FileInformation
    {
        internal FileInformation(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}
