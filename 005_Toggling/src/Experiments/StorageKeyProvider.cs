/*
 * Maps experiment types to storage keys from a supplied dictionary. Lookup is by exact type, and
 * an unmapped type yields null rather than throwing.
 */
using System;
using System.Collections.Generic;

namespace Toggling.Experiments
{
    public class StorageKeyProvider : IStorageKeyProvider
    {
        private readonly Dictionary<Type, string> _mapping;

        public StorageKeyProvider(Dictionary<Type, string> mapping)
        {
            _mapping = mapping;
        }

        public string GetKey(Type experimentType)
        {
            _mapping.TryGetValue(experimentType, out var key);
            return key;
        }
    }
}
