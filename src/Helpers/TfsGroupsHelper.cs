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
        /// Connects to the server at URL and reads its Everyone group identity. The collection
        /// argument takes no part.
        /// </summary>
        [Obsolete]
        public List<string> GetCollectionGroupsNames(string URL, string collection)
        {
            TfsConfigurationServer configurationServer;

            List<string> projectList = new List<string>();
            configurationServer = TfsConfigurationServerFactory.GetConfigurationServer(new Uri(URL));
            IIdentityManagementService ims = configurationServer.GetService<IIdentityManagementService>();
            TeamFoundationIdentity tfi = ims.ReadIdentity(GroupWellKnownDescriptors.EveryoneGroup, MembershipQuery.None, ReadIdentityOptions.None);

            return projectList;
        }
    }
}
