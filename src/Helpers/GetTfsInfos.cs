/*
 * Reads names from a Team Foundation Server through its client object model: the collections on a
 * server, the team projects of a collection, and the work item types of one project. Each method
 * opens its own connection from the URL it is given, so the project-level calls need a URL that
 * already names the collection.
 */
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Framework.Client;
using Microsoft.TeamFoundation.Framework.Common;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using System;
using System.Collections.Generic;
using System.Linq;

namespace UITFS.Helpers
{
    public class GetTfsInfos
    {

        [Obsolete]
        public List<string> GetWorkItemsTypeList(string URL, string projectName)
        {
            List<string> msgList = new List<string>();

            TfsTeamProjectCollection tpc = TfsTeamProjectCollectionFactory.GetTeamProjectCollection(new Uri(URL));

            WorkItemStore store = tpc.GetService<WorkItemStore>();
            // Scans every project of the collection; when no name matches, the list comes back
            // empty.
            foreach (Project p in store.Projects)
            {
                if (p.Name == projectName)
                {
                    foreach (WorkItemType wiType in p.WorkItemTypes)
                    {
                        msgList.Add(wiType.Name);
                    }
                }
            }
            return msgList;
        }

        [Obsolete]
        public List<string> GetProjectsListForColection(string URL)
        {
            
            TfsTeamProjectCollection tpc = TfsTeamProjectCollectionFactory.GetTeamProjectCollection(new Uri(URL));
            WorkItemStore store = new WorkItemStore(tpc);
            return store.Projects.Cast<Project>().Select(project => project.Name).ToList();
        }

        public List<string> GetCollectionListOfTFS(string URL)
        {
            TfsConfigurationServer configurationServer;
            var collectionList = new List<string>();
            configurationServer = TfsConfigurationServerFactory.GetConfigurationServer(new Uri(URL));

             // Asks only for project collection nodes directly under the server's catalog node,
             // without recursing.
             var collectionNodes = configurationServer.CatalogNode.QueryChildren( new[] { CatalogResourceTypes.ProjectCollection },false, CatalogQueryOptions.None);

            // List Collection
            foreach (var collectionNode in collectionNodes)
            {
                Guid collectionId = new Guid(collectionNode.Resource.Properties["InstanceId"]);
                var tpc = configurationServer.GetTeamProjectCollection(collectionId);

                // Collections that cannot be resolved from their id are left out of the list.
                if (tpc == null)
                {
                    continue;

                }
                // Keeps the text after the last backslash of the collection's name, e.g. a name
                // A\B gives B.
                string[] addressParts = tpc.Name.Split('\\');
                string collectionName = addressParts.LastOrDefault();
                collectionList.Add(collectionName);
            }
            return collectionList;
        }
    }
}
