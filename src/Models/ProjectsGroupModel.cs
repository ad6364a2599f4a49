/*
 * Describes a named group of project names within a collection, with a Selected flag that starts
 * true; its properties raise change notices for binding.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace UITFS.Models
{
    public class ProjectsGroupModel : BasicNotifyPropertyChanged
    {
        public ObservableCollection<string> ProjectsNames { get; set; }

        private string collectionName;
        public string CollectionName
        {
            get { return collectionName; }
            set { collectionName = value; OnPropertyChanged("CollectionName"); }
        }

        private string groupName;
        public string GroupName
        {
            get { return groupName; }
            set { groupName = value; OnPropertyChanged("GroupName"); }
        }

        private bool selected;
        public bool Selected
        {
            get { return selected; }
            set { selected = value; OnPropertyChanged("Selected"); }
        }


        /// <summary>
        /// Copies projectList into a new collection, so later changes to the list passed in do not
        /// show here; a null list throws.
        /// </summary>
        public ProjectsGroupModel(List<string> projectList, string groupName, string collectionName)
        {
            CollectionName = collectionName;
            GroupName = groupName;
            ProjectsNames = new ObservableCollection<string>();
            foreach(string p in projectList)
            {
                ProjectsNames.Add(p);
            }
            Selected = true;
        }
        /// <summary>
        /// Starts with no project names and with null group and collection names.
        /// </summary>
        public ProjectsGroupModel()
        {
            ProjectsNames = new ObservableCollection<string>();
            Selected = true;
        }
    }
}
