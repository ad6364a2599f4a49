/*
 * Base for the models' change notices: OnPropertyChanged raises PropertyChanged for a named
 * property when anyone is subscribed.
 */
using System.ComponentModel;

namespace UITFS.Models
{
    public class BasicNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
