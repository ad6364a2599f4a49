/*
 * Holds the text log shown to the user and raises a change notice on each update.
 */
namespace UITFS.Models
{
    public class MessageViewModel : BasicNotifyPropertyChanged
    {
        private string message;
        public string Message
        {
            get { return message; }
            set { message = value; OnPropertyChanged("Message"); }
        }
      public MessageViewModel()
        {
            Clear();
        }

        public void Clear()
        {
            Message = "";
        }
        public void AddLine(string newMassage)
        {
            // Each line gets a leading '\n', so "" then A then B gives "\nA\nB".
            Message = Message + "\n" + newMassage;
        }

    }
}
