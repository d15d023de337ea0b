/*
 * Contract for a gift that can be obtained and that reports whether it has been.
 */
namespace Monetization.Model
{
    public interface IGift
    {
        void Obtain();
        bool IsObtained { get; }
    }
}
