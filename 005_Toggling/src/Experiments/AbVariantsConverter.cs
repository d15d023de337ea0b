/*
 * Converts A/B values to and from their enum names. Parsing fails for numeric strings that
 * Enum.TryParse accepts but that match no defined member.
 */
using System;

namespace Toggling.Experiments
{
    public class AbVariantsConverter : IVariantsStringConverter<AbExperimentValues>
    {
        public string ToString(AbExperimentValues value)
        {
            return value.ToString();
        }

        public bool TryParseString(string value, out AbExperimentValues result)
        {
            return Enum.TryParse(value, out result) && Enum.IsDefined(typeof(AbExperimentValues), result);
        }
    }
}
