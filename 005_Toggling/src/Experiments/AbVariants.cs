/*
 * Supplies the A/B variant list with A before B; croupiers walk the variants in this order.
 */
using System.Collections.Generic;

namespace Toggling.Experiments
{
    public class AbVariants : IExperimentVariants<AbExperimentValues>
    {
        public IList<AbExperimentValues> GetValues()
        {
            return new[] {AbExperimentValues.A, AbExperimentValues.B};
        }
    }
}
