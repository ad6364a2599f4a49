/*
 * Holds the settings read from one configuration file: two server names and URLs, a local path, a
 * selected collection name, and groups of projects. Setting any property other than LocalPath and
 * GroupsList raises a change notice.
 */
using System.Collections.ObjectModel;

namespace UITFS.Models
{
    public class ParametersModelA : BasicNotifyPropertyChanged
    {
        /// <summary>
        /// A plain property: changing it raises no change notice.
        /// </summary>
        public string LocalPath { get; set; }

        private string firstServerName;
        public string FirstServerName
        {
            get { return firstServerName; }
            set { firstServerName = value; OnPropertyChanged("FirstServerName"); }
        }

        private string secondServerName;
        public string SecondServerName
        {
            get { return secondServerName; }
            set { secondServerName = value; OnPropertyChanged("SecondServerName"); }
        }

        private string firstServerUrl;
        public string FirstServerUrl
        {
            get { return firstServerUrl; }
            set { firstServerUrl = value; OnPropertyChanged("FirstServerUrl"); }
        }

        private string secondServerUrl;
        public string SecondServerUrl
        {
            get { return secondServerUrl; }
            set { secondServerUrl = value; OnPropertyChanged("SecondServerUrl"); }
        }

        private string collectionNameSelected;
        public string CollectionNameSelected
        {
            get { return collectionNameSelected; }
            set { collectionNameSelected = value; OnPropertyChanged("CollectionNameSelected"); }
        }

        public ObservableCollection<ProjectsGroupModel> GroupsList { get; set; }
       

        public ParametersModelA()
        {
            // GroupsList starts empty and is filled in place, so bindings to this collection see
            // each group as it is added.
            GroupsList = new ObservableCollection<ProjectsGroupModel>();
            LocalPath = "";
            

        }
    }
}
