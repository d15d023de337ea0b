/*
 * Converts any enum variant to and from its member name, rejecting non-enum type arguments at
 * runtime. TryParseString also requires a defined member. A numeric string such as "42" therefore
 * fails unless some member has the value 42.
 */
using System;

namespace Toggling.Experiments
{
    public class VariantConverter<TEnum> : IVariantsStringConverter<TEnum> where TEnum : struct
    {
        public VariantConverter()
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new InvalidOperationException("Sorry guys for seeing it at runtime. We can't force the generic type parameter to be Enum. Here is the best place to check this stuff.");
            }
        }

        public string ToString(TEnum value)
        {
            return value.ToString();
        }

        public bool TryParseString(string value, out TEnum result)
        {
            return Enum.TryParse(value, out result) && Enum.IsDefined(typeof(TEnum), result);
        }
    }
}
