/*
 * A work item type name with an Include flag that raises a change notice; new items start excluded
 * until TfsProject sets them.
 */
namespace UITFS.Models
{
    public class WorkItemModel : BasicNotifyPropertyChanged
    {
        public string WorkItemName { get; set; }
        private bool include;
        public bool Include
        {
            get { return include; }
            set { include = value; OnPropertyChanged("Include"); }
        }

        public WorkItemModel(string witName)
        {
            WorkItemName = witName;
            Include = false;
        }

    }
}
