namespace Monetization.Services
{
    /// <summary>
    /// Stores a single license key: save it, read it back, or delete it.
    /// </summary>
    public interface ILicenseStorage
    {
        void Save(string key);
        void Delete();
        string Read();
    }
}
