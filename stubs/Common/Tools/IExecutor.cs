// Replaces part of the maker's shared framework: the host hands in where actions run (UI thread, at once...).
using System;

namespace Common.Tools
{
    public interface IExecutor
    {
        void Execute(Action action);

        void Execute(Action<object> action, object parameter);
    }
}
