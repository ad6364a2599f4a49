// Stand-in for the TFS client library's catalog and identity types (namespace
// Microsoft.TeamFoundation.Framework.Client), answered from the server folder.
using Microsoft.TeamFoundation.Framework.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Microsoft.TeamFoundation.Framework.Client
{
    /// <summary>
    /// Unlike the library, this stub ignores the recurse and queryOptions arguments; it answers
    /// only for collections that sit directly under the root.
    /// </summary>
    public class CatalogResource
    {
        public IDictionary<string, string> Properties { get; private set; }

        internal CatalogResource(Guid instanceId)
        {
            Properties = new Dictionary<string, string> { { "InstanceId", instanceId.ToString() } };
        }
    }

    public class CatalogNode
    {
        private readonly List<CatalogNode> children;

        public CatalogResource Resource { get; private set; }

        internal CatalogNode(List<CatalogNode> collections)
        {
            children = collections;
        }

        internal CatalogNode(Guid collectionId)
        {
            children = new List<CatalogNode>();
            Resource = new CatalogResource(collectionId);
        }

        /// <summary>
        /// The stand-in's catalog holds only collections under the root.
        /// </summary>
        public ReadOnlyCollection<CatalogNode> QueryChildren(IEnumerable<Guid> resourceTypeFilters, bool recurse, CatalogQueryOptions queryOptions)
        {
            bool collections = resourceTypeFilters.Contains(CatalogResourceTypes.ProjectCollection);
            // A collection node built here has no children, so querying it always gives an empty
            // list.
            return (collections ? children : new List<CatalogNode>()).AsReadOnly();
        }
    }

    public class IdentityDescriptor
    {
        public string IdentityType { get; private set; }

        public string Identifier { get; private set; }

        public IdentityDescriptor(string identityType, string identifier)
        {
            IdentityType = identityType;
            Identifier = identifier;
        }
    }

    public static class GroupWellKnownDescriptors
    {
        public static readonly IdentityDescriptor EveryoneGroup = new IdentityDescriptor("Microsoft.TeamFoundation.Identity", "Everyone");
    }

    public class TeamFoundationIdentity
    {
        public IdentityDescriptor Descriptor { get; internal set; }

        public string DisplayName { get; internal set; }

        public IdentityDescriptor[] Members { get; internal set; }
    }

    public interface IIdentityManagementService
    {
        TeamFoundationIdentity ReadIdentity(IdentityDescriptor descriptor, MembershipQuery queryMembership, ReadIdentityOptions readOptions);

        TeamFoundationIdentity[] ReadIdentities(IdentityDescriptor[] descriptors, MembershipQuery queryMembership, ReadIdentityOptions readOptions);
    }

    /// <summary>
    /// The server folder's Everyone.txt names the members of its Everyone group, one display name a
    /// line; a member's descriptor carries that name.
    /// </summary>
    internal class IdentityManagementService : IIdentityManagementService
    {
        private readonly string everyoneFile;

        internal IdentityManagementService(string serverFolder)
        {
            everyoneFile = Path.Combine(serverFolder, "Everyone.txt");
        }

        private string[] EveryoneNames()
        {
            return File.Exists(everyoneFile) ? File.ReadAllLines(everyoneFile).Where(n => n.Trim() != "").ToArray() : new string[0];
        }

        public TeamFoundationIdentity ReadIdentity(IdentityDescriptor descriptor, MembershipQuery queryMembership, ReadIdentityOptions readOptions)
        {
            // Only the Identifier is compared, so a descriptor of any IdentityType with the
            // Everyone identifier matches. Any other descriptor gives null here, even one the
            // library would resolve to a user or group.
            if (descriptor.Identifier != GroupWellKnownDescriptors.EveryoneGroup.Identifier)
            {
                return null;
            }
            IdentityDescriptor[] members = queryMembership == MembershipQuery.None ? new IdentityDescriptor[0]
                : EveryoneNames().Select(n => new IdentityDescriptor("System.Security.Principal.WindowsIdentity", n)).ToArray();
            return new TeamFoundationIdentity { Descriptor = descriptor, DisplayName = "Everyone", Members = members };
        }

        /// <summary>
        /// A descriptor that names no member of Everyone gives null in its place.
        /// </summary>
        public TeamFoundationIdentity[] ReadIdentities(IdentityDescriptor[] descriptors, MembershipQuery queryMembership, ReadIdentityOptions readOptions)
        {
            string[] names = EveryoneNames();
            return descriptors.Select(d => names.Contains(d.Identifier)
                ? new TeamFoundationIdentity { Descriptor = d, DisplayName = d.Identifier, Members = new IdentityDescriptor[0] }
                : null).ToArray();
        }
    }
}
