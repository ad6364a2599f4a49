// Stand-in for the TFS client library's shared types (namespace Microsoft.TeamFoundation.Framework.Common).
using System;

namespace Microsoft.TeamFoundation.Framework.Common
{
    public static class CatalogResourceTypes
    {
        public static readonly Guid ProjectCollection = new Guid("26338d9e-d437-44aa-91f2-55880a328b54");
    }

    [Flags]
    public enum CatalogQueryOptions
    {
        None = 0
    }

    /// <summary>
    /// The library's MembershipQuery also has an Expanded member; this stub stops at Direct.
    /// </summary>
    public enum MembershipQuery
    {
        None = 0,
        Direct = 1
    }

    [Flags]
    public enum ReadIdentityOptions
    {
        None = 0
    }
}
