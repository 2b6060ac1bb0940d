/*
 * Reads the role assignments on a file's list item and, for every role each principal holds, calls
 * CreateDirectory with the given path, a login name and the role's name. A SharePoint group is
 * expanded into its users' login names through GetAllUsers, which gets the site URL and sign-in
 * passed in. Any failure reaches the caller.
 */
using Microsoft.SharePoint.Client;

namespace SPOnlineDownloader
{
    partial class SPDownloader
    {
        // Read the file's unique permissions and apply each of them to its local folder.
        public static void GetRoleAssignments(File file, ClientContext clientContext, string pathString,
            string strSiteUrl, string strUserName, string strPassword)
        {
            try
            {
                var roleAssignments = file.ListItemAllFields.RoleAssignments;
                clientContext.Load(roleAssignments);
                // The assignments must be loaded and the query run before the loop can enumerate
                // them; an unreachable site throws here.
                clientContext.ExecuteQuery();
                foreach (RoleAssignment roleAssignment in roleAssignments)
                {
                    clientContext.Load(roleAssignment.Member);
                    clientContext.Load(roleAssignment.RoleDefinitionBindings);
                    // One round trip per assignment fetches its member and its role bindings,
                    // which the lines below read.
                    clientContext.ExecuteQuery();
                    foreach (RoleDefinition roleDefinition in roleAssignment.RoleDefinitionBindings)
                    {
                        if (roleAssignment.Member.PrincipalType == PrincipalType.SharePointGroup)
                        {
                            // A group with two users and one role gives two CreateDirectory calls;
                            // an empty group gives none.
                            foreach (string strLoginName in GetAllUsers(roleAssignment.Member.Title, strSiteUrl, strUserName, strPassword))
                            {
                                CreateDirectory(pathString, strLoginName, roleDefinition.Name);
                            }
                        }
                        else
                        {
                            CreateDirectory(pathString, roleAssignment.Member.LoginName, roleDefinition.Name);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Rethrows with the original stack, so a caller sees the failed load's own
                // exception, such as a WebException.
                throw;
            }
        }
    }
}
