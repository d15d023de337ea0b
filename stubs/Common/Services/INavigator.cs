// Replaces part of the maker's shared framework: the host's window navigator (handed in by the host).
using System;

namespace Common.Services
{
    public interface INavigator
    {
        void NavigateTo(object viewModel);

        void CloseByInstance(object viewModel);

        void Close(Type viewModelType);
    }
}
