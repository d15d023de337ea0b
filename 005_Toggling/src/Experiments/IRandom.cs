/*
 * Integer random source; whether max is inclusive is left to implementations.
 */
namespace Toggling.Experiments
{
    public interface IRandom
    {
        int Next(int min, int max);
    }
}
