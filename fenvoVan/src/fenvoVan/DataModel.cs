/*
 * Base for data objects that notify bound views of property changes; OnPropertyChanged raises the
 * event only when a handler is subscribed.
 */
using System.ComponentModel;

namespace fenvoVan
{
    public class DataModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
