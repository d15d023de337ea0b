// Replaces part of the maker's shared framework: a business condition that turns a feature on.
namespace Common.Features
{
    public interface IBusinessFeature
    {
        bool IsApplicable();
    }
}
