/*
 * Contracts for the server-side operations. ITfsRestApi lists a server's collections, a
 * collection's projects and a project's work item templates, and moves one template to or from a
 * local path, with success reported as a bool. IWitsActions uploads and downloads for a whole
 * project list or a collection's global list, returning a string and taking a MessageViewModel.
 */
using System.Collections.ObjectModel;
using UITFS.Models;

namespace UITFS.Intefaces
{
    public interface ITfsRestApi
    {

        ObservableCollection<string> GetAllCollectionsList(string server);
        /// <summary>
        /// Each listing takes the names chosen at the level above it, so a caller picks a
        /// collection from GetAllCollectionsList, then a project, then a template.
        /// </summary>
        ObservableCollection<TfsProject> GetAllCollectionProjectList(string server,string collectionName);
        ObservableCollection<WorkItemModel> GetAllProjectWorkItemsTemplatesList(string server, string collectionName,string projectName);
        bool DownloadWorkItemTemplate(string server, string collectionName, string ProjectName, string workItemName, string path);
        bool UploadWorkItemTemplate(string server, string collectionName, string ProjectName, string workItemName, string path);



    }
       public interface IWitsActions
    {
        string UploadWit(ObservableCollection<TfsProject> allProjectTfs, string tfsUrl, string collectionName, string localPath, MessageViewModel message);
        string DownloadWit(ObservableCollection<TfsProject> allProjectTfs, string tfsUrl, string collectionName, string localPath, MessageViewModel message);
        string UploadGlobalList(string serverUrl, string collectionName, string localPath, MessageViewModel message);
        string DownloadGlobalList(string serverUrl, string collectionName, string localPath, MessageViewModel message);
    }

}
