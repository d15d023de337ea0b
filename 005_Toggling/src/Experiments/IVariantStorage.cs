namespace Toggling.Experiments
{
    /// <summary>
    /// String key-value store; ValueExists lets callers check a key before calling Load.
    /// </summary>
    public interface IVariantStorage
    {
        void Save(string key, string value);
        string Load(string key);
        bool ValueExists(string key);
    }
}
