/*
 * Represents one team project and its work item types for selection. Include is not stored:
 * reading it checks that every work item is included, and writing it sets every one. A work item's
 * own change does not raise Include here, so RefreshInclude has to be called to update bindings.
 */
using System.Collections.ObjectModel;

namespace UITFS.Models
{
    public class TfsProject: BasicNotifyPropertyChanged
    {
        private bool avaliable;
        public bool Avaliable
        {
            get
            {
                return avaliable;
            }
            set
            {
                avaliable = value;
                OnPropertyChanged("Avaliable");
            }
        }

        private bool showDetails;
        public bool ShowDetails
        {
            get{
                return showDetails;
            }
            set
            {
                showDetails = value;
                OnPropertyChanged("ShowDetails");
            }
        }
        public string ProjectName { get; set; }
        public bool Include{
            get
            {
                return IsAllInclude();
            }
            set
            {
                SetAll(value);
            }
        }

        /// <summary>
        /// An empty list counts as all included, so the result is true.
        /// </summary>
        public bool IsAllInclude()
        {
            bool result = true;
            foreach (WorkItemModel w in WorkItemsList)
            {
                if (!w.Include)
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        public void SetAll(bool setValue)
        {
            foreach (WorkItemModel w in WorkItemsList)
            {
                w.Include = setValue;
            }
        }

        public void RefreshInclude()
        {
            OnPropertyChanged("Include");
        }

        public ObservableCollection<WorkItemModel> WorkItemsList { get; set; }

        public TfsProject(string projectName): this(projectName, new ObservableCollection<WorkItemModel>())
        {
        }

        /// <summary>
        /// WorkItemsList must be set before Include, whose setter walks it; this marks every given
        /// work item as included, overriding WorkItemModel's default of false.
        /// </summary>
        public TfsProject(string projectName, ObservableCollection<WorkItemModel> workItemsList)
        {
            Avaliable = true;
            ProjectName = projectName;
            WorkItemsList = workItemsList;
            Include = true;
            ShowDetails = false;
        }

    }
}
