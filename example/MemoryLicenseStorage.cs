using Monetization.Services;

namespace Example
{
    /// <summary>
    /// The host's licence key store (a program keeps it in the registry); this one holds it in memory.
    /// </summary>
    public class MemoryLicenseStorage : ILicenseStorage
    {
        private string _key;

        public void Save(string key)
        {
            _key = key;
        }

        public void Delete()
        {
            _key = null;
        }

        public string Read()
        {
            return _key;
        }
    }
}
