/*
 * Base class giving view models a PropertyChanged event that subclasses raise by name; it does no
 * equality check itself.
 */
using System.ComponentModel;

namespace Monetization.ViewModels
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
