/*
 * Turns variants into strings and back, matching IVariantStorage's string-only values.
 */
namespace Toggling.Experiments
{
    public interface IVariantsStringConverter<TVariant>
    {
        string ToString(TVariant value);
        bool TryParseString(string value, out TVariant result);
    }
}
