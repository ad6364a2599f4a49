using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Framework.Client;
using Microsoft.TeamFoundation.Framework.Common;
using System;
using System.Collections.Generic;

namespace UITFS.Helpers
{
    public class TfsGroupsHelper
    {
        /// <summary>
        /// Connects to the server at URL and returns the display names of the direct members of
        /// its Everyone group. The collection argument takes no part.
        /// </summary>
        [Obsolete]
        public List<string> GetCollectionGroupsNames(string URL, string collection)
        {
            TfsConfigurationServer configurationServer;

            List<string> memberNames = new List<string>();
            configurationServer = TfsConfigurationServerFactory.GetConfigurationServer(new Uri(URL));
            IIdentityManagementService ims = configurationServer.GetService<IIdentityManagementService>();
            TeamFoundationIdentity tfi = ims.ReadIdentity(GroupWellKnownDescriptors.EveryoneGroup, MembershipQuery.Direct, ReadIdentityOptions.None);
            foreach (TeamFoundationIdentity member in ims.ReadIdentities(tfi.Members, MembershipQuery.None, ReadIdentityOptions.None))
            {
                memberNames.Add(member.DisplayName);
            }

            return memberNames;
        }
    }
}
