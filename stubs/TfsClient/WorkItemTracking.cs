// Stand-in for the TFS client library's work item store (namespace
// Microsoft.TeamFoundation.WorkItemTracking.Client): each sub-folder of a collection folder is a
// team project, and each *.xml file in it a work item type named after the file.
using Microsoft.TeamFoundation.Client;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace Microsoft.TeamFoundation.WorkItemTracking.Client
{
    public class WorkItemStore
    {
        public ProjectCollection Projects { get; private set; }

        public WorkItemStore(TfsTeamProjectCollection teamProjectCollection)
        {
            Projects = new ProjectCollection(TfsConnection.SubFolderNames(teamProjectCollection.Folder)
                .Select(name => new Project(Path.Combine(teamProjectCollection.Folder, name))).ToList());
        }
    }

    public class ProjectCollection : ReadOnlyCollection<Project>
    {
        internal ProjectCollection(IList<Project> projects) : base(projects)
        {
        }
    }

    public class Project
    {
        public string Name { get; private set; }

        public WorkItemTypeCollection WorkItemTypes { get; private set; }

        internal Project(string folder)
        {
            Name = Path.GetFileName(folder);
            WorkItemTypes = new WorkItemTypeCollection(Directory.GetFiles(folder, "*.xml")
                .Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, System.StringComparer.Ordinal)
                .Select(n => new WorkItemType(n)).ToList());
        }
    }

    public class WorkItemTypeCollection : ReadOnlyCollection<WorkItemType>
    {
        internal WorkItemTypeCollection(IList<WorkItemType> types) : base(types)
        {
        }
    }

    public class WorkItemType
    {
        public string Name { get; private set; }

        internal WorkItemType(string name)
        {
            Name = name;
        }
    }
}
