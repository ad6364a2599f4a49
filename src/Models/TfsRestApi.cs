/*
 * Adapts GetTfsInfos, TfsGroupsHelper and CmdHelper to ITfsRestApi, turning their lists into
 * ObservableCollections for binding. Server and collection names are joined with nothing between
 * them to form the collection URL. Loading a collection's projects also loads each project's work
 * item types, and the template methods run witadmin for one type at a time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UITFS.Helpers;
using UITFS.Intefaces;

namespace UITFS.Models
{
    class TfsRestApi : ITfsRestApi
    {
        private GetTfsInfos helper = new GetTfsInfos();
        private TfsGroupsHelper groupsHelper = new TfsGroupsHelper();
        public ObservableCollection<string> GetAllCollectionsList(string server)
        {
            // The names are copied into a new collection in the helper's order.
            List<string> collectionList = helper.GetCollectionListOfTFS(server);
            var result = new ObservableCollection<string>();
            foreach(string c in collectionList)
            {
                result.Add(c);
            }
            return result;
        }

        [Obsolete]
        public ObservableCollection<TfsProject> GetAllCollectionProjectList(string server, string collectionName)
        {
            var url = server + collectionName;
            var projectList = helper.GetProjectsListForColection(url);
            var result = new ObservableCollection<TfsProject>();
            foreach (string p in projectList)
            {
                
                // Opens a further server connection per project, and each one scans all projects
                // of the collection for a name match.
                var workItemList = GetAllProjectWorkItemsTemplatesList(server , collectionName, p);
                // The TfsProject constructor marks every loaded work item type as included.
                var currentProj = new TfsProject(p, workItemList);
                result.Add(currentProj);
            }
            return result;
        }
        public ObservableCollection<string> GetAllProjectAreaPaths()
        {
            return null;
        }

        [Obsolete]
        public ObservableCollection<WorkItemModel> GetAllProjectWorkItemsTemplatesList(string server, string collectionName, string projectName)
        {
            var result = new ObservableCollection<WorkItemModel>();
            string url = server + collectionName;
            var workItemList = helper.GetWorkItemsTypeList(url, projectName);
            foreach (string wit in workItemList)
            {
                WorkItemModel w = new WorkItemModel(wit);
                result.Add(w);
            }
            return result;
        }

        [Obsolete]
        public ObservableCollection<string> GetAllCollectionGroups(string server, string collectionName)
        {
            var result = new ObservableCollection<string>();
            var groupsNameList = groupsHelper.GetCollectionGroupsNames(server, collectionName);
            foreach (string g in groupsNameList)
            {
                result.Add(g);
            }
            return result;
        }

        public ObservableCollection<string> GetAllProjectGroups()
        {
            return null;
        }

        public bool DownloadWorkItemTemplate(string server, string collectionName, string ProjectName, string workItemName, string path)
        {
            // True means only that the cmd process ran without an exception; witadmin's output
            // goes to a discarded MessageViewModel and has no effect on the result.
            return new CmdHelper().DownloadWits(server, collectionName, ProjectName, new List<string> { workItemName }, path, new MessageViewModel()).Count == 0;
        }

        public bool UploadWorkItemTemplate(string server, string collectionName, string ProjectName, string workItemName, string path)
        {
            return new CmdHelper().UploadWits(server, collectionName, ProjectName, new List<string> { workItemName }, path, new MessageViewModel()).Count == 0;
        }
    }
}
