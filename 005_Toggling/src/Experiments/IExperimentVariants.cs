/*
 * Supplies the variant list; its IList shape matches ICroupier.RollTheDice's input.
 */
using System.Collections.Generic;

namespace Toggling.Experiments
{
    public interface IExperimentVariants<TVariant>
    {
        IList<TVariant> GetValues();
    }
}
