/*
 * License storage combining a machine-wide store and a per-user store. Reads prefer the machine
 * store and fall back to the user store, while saving and deleting touch only the user store.
 */
namespace Monetization.Services
{
    public class BusinessLicenseStorage : ILicenseStorage
    {
        private readonly ILicenseStorage _localMachineLicenseStorage;
        private readonly ILicenseStorage _currentUserLicenseStorage;

        public BusinessLicenseStorage(ILicenseStorage localMachineLicenseStorage, ILicenseStorage currentUserLicenseStorage)
        {
            _localMachineLicenseStorage = localMachineLicenseStorage;
            _currentUserLicenseStorage = currentUserLicenseStorage;
        }

        public void Save(string key)
        {
            _currentUserLicenseStorage.Save(key);
        }

        public void Delete()
        {
            _currentUserLicenseStorage.Delete();
        }

        /// <summary>
        /// After Delete, a license still present in the machine store is returned here, because
        /// deletion never touches that store.
        /// </summary>
        public string Read()
        {
            var machineLicense = _localMachineLicenseStorage.Read();

            if (string.IsNullOrEmpty(machineLicense))
            {
                machineLicense = _currentUserLicenseStorage.Read();
            }

            return machineLicense;
        }
    }
}
