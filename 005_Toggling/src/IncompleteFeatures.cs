/*
 * Process-wide registry of incomplete features, keyed by the full name of the type argument.
 * Unregistered features read as disabled, and registering a type twice throws until Clear is
 * called. GetReport lists every registered feature with its state, one per line.
 */
using System.Collections.Generic;
using System.Text;

namespace Toggling
{
    public static class IncompleteFeatures
    {
        static readonly Dictionary<string, IIncompleteFeature> _features = new Dictionary<string, IIncompleteFeature>();

        public static void Add<T>(T featureToggle) where T : IIncompleteFeature
        {
            Add<T>((IIncompleteFeature) featureToggle);
        }

        public static void Add<T>(IIncompleteFeature incompleteFeature) where T : IIncompleteFeature
        {
            _features.Add(typeof(T).FullName, incompleteFeature);
        }

        public static bool IsEnabled<T>() where T : IIncompleteFeature
        {
            IIncompleteFeature feature;

            return _features.TryGetValue(typeof(T).FullName, out feature)
                   && feature.IsEnabled;
        }

        /// <summary>
        /// Live view of the dictionary's values, so later Add or Clear calls show through; changing
        /// the registry while enumerating throws.
        /// </summary>
        public static IEnumerable<IIncompleteFeature> Features => _features.Values;

        public static string GetReport()
        {
            StringBuilder builder = new StringBuilder();
            foreach (IIncompleteFeature feature in _features.Values)
            {
                string enabledOrDisabled = feature.IsEnabled ? "enabled" : "disabled";
                // Uses each feature's ToString: a command-line feature gives "CrashFeature is
                // enabled\n", while AlwaysEnabledIncompleteFeature, which has no override, prints
                // its full type name.
                builder.Append($"{feature} is {enabledOrDisabled}\n");
            }
            return builder.ToString();
        }

        public static void Clear()
        {
            _features.Clear();
        }
    }
}
