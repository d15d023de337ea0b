/*
 * Process-wide registry of config toggles, keyed by the full name of the type argument rather than
 * the instance's own type. An unregistered type reads as disabled. Registering the same type twice
 * throws from Dictionary.Add until Clear is called. The second Add overload lets a toggle be filed
 * under another type.
 */
using System.Collections.Generic;

namespace Toggling
{
    public static class Configuration
    {
        static readonly Dictionary<string, IConfigToggle> _toggles = new Dictionary<string, IConfigToggle>();

        public static void Add<T>(T toggle) where T : IConfigToggle
        {
            Add<T>((IConfigToggle) toggle);
        }

        public static void Add<T>(IConfigToggle toggle) where T : IConfigToggle
        {
            _toggles.Add(typeof(T).FullName, toggle);
        }

        public static bool IsEnabled<T>() where T : IConfigToggle
        {
            IConfigToggle toggle;

            return _toggles.TryGetValue(typeof(T).FullName, out toggle)
                   && toggle.IsEnabled;
        }

        public static void Clear()
        {
            _toggles.Clear();
        }
    }
}
