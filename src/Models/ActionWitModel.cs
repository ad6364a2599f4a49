/*
 * Carries out the work item type and global list actions of IWitsActions by handing them to one
 * CmdHelper. For each available project, the per-project methods collect the names of its work
 * item types marked Include and run one export or import batch. They join the returned exception
 * messages line by line, while witadmin's own output goes to the MessageViewModel.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using UITFS.Helpers;
using UITFS.Intefaces;

namespace UITFS.Models
{
    public class ActionWitModel : IWitsActions
    {
        private readonly CmdHelper Cmd;
        public ActionWitModel()
        {
            Cmd = new CmdHelper();
        }

        public string DownloadGlobalList(string serverUrl, string collectionName, string localPath, MessageViewModel message)
        {
           return Cmd.DownloadGlobalList(serverUrl, collectionName, localPath, message);
        }

        public string DownloadWit(ObservableCollection<TfsProject> allProjectTfs, string tfsUrl,
            string collectionName, string localPath, MessageViewModel message)
        {
            var logBuilder = new StringBuilder();
            var includeWits = new List<string>();
            foreach (var project in allProjectTfs)
            {
                // The list is reused across projects, so it is emptied first; an unavailable
                // project leaves it empty and is skipped.
                includeWits.Clear();
                if (project.Avaliable)
                {
                    foreach (var wit in project.WorkItemsList)
                    {
                        if (wit.Include)
                        {
                            includeWits.Add(wit.WorkItemName);
                        }
                    }
                }
                // Only projects with at least one included type reach CmdHelper, so its result is
                // not null, since it returns null only for an empty command list.
                if (includeWits.Count > 0)
                {
                   var execuResult = Cmd.DownloadWits(tfsUrl, collectionName, project.ProjectName, includeWits, localPath, message);
                    foreach(var resultLine in execuResult)
                    {
                        logBuilder.AppendLine(resultLine);
                    }
                }
            }
            // Example: two projects that each return one exception message give two lines, each
            // ending in a line break; clean runs give an empty string.
            return logBuilder.ToString();
        }

        public string UploadGlobalList(string serverUrl, string collectionName, string localPath,
            MessageViewModel message)
        {
            return Cmd.UploadGlobalList(serverUrl, collectionName, localPath, message);
        }

        public string UploadWit(ObservableCollection<TfsProject> allProjectTfs, string tfsUrl,
            string collectionName, string localPath, MessageViewModel message)
        {
            var logBuilder = new StringBuilder();
            var includeWits = new List<string>();
            foreach (var project in allProjectTfs)
            {
                includeWits.Clear();
                if (project.Avaliable)
                {
                    foreach (var wit in project.WorkItemsList)
                    {
                        if (wit.Include)
                        {
                            includeWits.Add(wit.WorkItemName);
                        }
                    }
                }

                // Uses the same selection rule as DownloadWit; the files are read from localPath
                // as project_type.xml.
                if (includeWits.Count > 0)
                {
                    var execuResult = Cmd.UploadWits(tfsUrl, collectionName, project.ProjectName, includeWits, localPath, message);
                    foreach (var resultLine in execuResult)
                    {
                        logBuilder.AppendLine(resultLine);
                    }
                }
            }
            return logBuilder.ToString();
        }
    }
}
