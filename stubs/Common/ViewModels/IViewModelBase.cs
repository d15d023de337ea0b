// Replaces part of the maker's shared framework: the base of the view models.
using System.ComponentModel;

namespace Common.ViewModels
{
    public interface IViewModelBase : INotifyPropertyChanged
    {
    }
}
