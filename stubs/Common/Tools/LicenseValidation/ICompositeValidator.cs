// Replaces part of the maker's shared framework: tells which product's validator accepts a key (handed in by the host).
namespace Common.Tools.LicenseValidation
{
    public interface ICompositeValidator
    {
        string GetNameOfSuitableValidator(string key);
    }
}
