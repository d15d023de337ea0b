using Common.Tools;
using Toggling.Experiments;

namespace Example
{
    /// <summary>
    /// The host's store of experiment variants: one registry key of the current user.
    /// </summary>
    public class RegistryVariantStorage : IVariantStorage
    {
        private readonly Regedit _regedit = new Regedit(Hive.CurrentUser, @"Software\Example\Experiments");

        public void Save(string key, string value) => _regedit.SetValue(key, value);

        public string Load(string key) => _regedit.GetValue(key);

        public bool ValueExists(string key) => _regedit.ValueExists(key);
    }
}
