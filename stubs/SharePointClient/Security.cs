// Stand-in for the SharePoint Online client library (CSOM): groups and a file's unique permissions, read
// from its site's web.txt. A member named in a "group" line is a SharePoint group, any other a user.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.SharePoint.Client
{
    public enum PrincipalType
    {
        User,
        SharePointGroup
    }

    public class Principal
    {
        internal Principal(string name, PrincipalType principalType)
        {
            Title = name;
            // Title and LoginName are both the same given name here, unlike SharePoint, where a
            // user's LoginName is a claims login distinct from its display Title.
            LoginName = name;
            PrincipalType = principalType;
        }

        public string Title { get; private set; }

        public string LoginName { get; private set; }

        public PrincipalType PrincipalType { get; private set; }
    }

    public class User : Principal
    {
        internal User(string loginName) : base(loginName, PrincipalType.User)
        {
        }
    }

    public class Group : Principal
    {
        internal Group(string title, IEnumerable<string> loginNames) : base(title, PrincipalType.SharePointGroup)
        {
            Users = new ClientObjectCollection<User>(loginNames.Select(loginName => new User(loginName)).ToList());
        }

        public ClientObjectCollection<User> Users { get; private set; }
    }

    public class RoleDefinition
    {
        internal RoleDefinition(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class RoleAssignment
    {
        internal RoleAssignment(Principal member, string permissionLevel)
        {
            Member = member;
            // Exactly one permission level per assignment here, whereas SharePoint can bind
            // several role definitions to one assignment.
            RoleDefinitionBindings = new ClientObjectCollection<RoleDefinition>(new[] { new RoleDefinition(permissionLevel) });
        }

        public Principal Member { get; private set; }

        public ClientObjectCollection<RoleDefinition> RoleDefinitionBindings { get; private set; }
    }

    public class ListItem
    {
        private readonly Web _web;
        private readonly string _relativeUrl;

        internal ListItem(Web web, string relativeUrl)
        {
            _web = web;
            _relativeUrl = relativeUrl;
        }

        // One assignment for each "permission" line of the file: "MEMBER = PERMISSION LEVEL".
        public ClientObjectCollection<RoleAssignment> RoleAssignments
        {
            get
            {
                return new ClientObjectCollection<RoleAssignment>(_web.Settings("permission")
                    .Where(setting => setting.Key == _relativeUrl)
                    .Select(setting => setting.Value.Split('='))
                    .Select(parts => new RoleAssignment(
                        _web.SiteGroups.FirstOrDefault(group => group.Title == parts[0].Trim()) ?? (Principal)new User(parts[0].Trim()),
                        parts[1].Trim())));
            }
        }
    }
}
