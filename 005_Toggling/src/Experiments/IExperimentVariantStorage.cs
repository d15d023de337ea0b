namespace Toggling.Experiments {
    public interface IExperimentVariantStorage {
        void Save(string key, string value);
        string Load(string key);
        /// <summary>
        /// Lets callers tell a missing key apart from a stored value.
        /// </summary>
        bool ValueExists(string key);
    }
}
