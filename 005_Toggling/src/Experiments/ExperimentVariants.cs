/*
 * Lists every member of an enum as experiment variants, in the order Enum.GetValues returns them,
 * which is sorted by underlying value. The constructor rejects non-enum type arguments at runtime.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toggling.Experiments
{
    public class ExperimentVariants<TEnum> : IExperimentVariants<TEnum>
    {
        public ExperimentVariants()
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new InvalidOperationException("Sorry guys for seeing it at runtime. We can't force the generic type parameter to be Enum. Here is the best place to check this stuff.");
            }
        }

        public IList<TEnum> GetValues()
        {
            return Enum.GetValues(typeof(TEnum))
                       .OfType<TEnum>()
                       .ToList();
        }
    }
}
