// Replaces part of the maker's shared framework: the system clock.
using System;

namespace Common.Interfaces
{
    public class DateTimeProvider : IDateTimeProvider
    {
        public DateTime Now => DateTime.Now;
    }
}
