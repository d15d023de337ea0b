// Replaces part of the maker's shared framework: the clock.
using System;

namespace Common.Interfaces
{
    public interface IDateTimeProvider
    {
        DateTime Now { get; }
    }
}
