/*
 * Picks a variant at random, with chances proportional to the variant's weight. The weights come
 * from a delegate that is called only on the first roll. The weights and their sum are then cached
 * and reused for every later roll.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toggling.Experiments
{
    public class EngagedCroupier<T> : ICroupier<T>
    {
        private readonly Func<IDictionary<T, int>> _getVariantWeights;
        private readonly IRandom _r;

        private int _sum;
        private IDictionary<T, int> _variantWeights;

        public EngagedCroupier(IDictionary<T, int> variantWeights, IRandom random)
            : this(() => variantWeights, random)
        {
        }

        public EngagedCroupier(Func<IDictionary<T, int>> getVariantWeights, IRandom random)
        {
            _getVariantWeights = getVariantWeights;
            _r = random;
        }

        public T RollTheDice(IList<T> variants)
        {
            Initialize();

            // With OrdinaryRandom, whose Next excludes max, this draws 1..sum. For example,
            // weights A=30 and B=70 give 1..100: a draw of 1–30 picks A and 31–100 picks B.
            int randomNumber = _r.Next(0, _sum) + 1;
            int currentPlace = 0;

            foreach (T variant in variants)
            {
                // A variant missing from the weights counts as weight 0, so it can never be the
                // one that first reaches the draw.
                _variantWeights.TryGetValue(variant, out var weight);
                currentPlace += weight;

                if (currentPlace >= randomNumber)
                {
                    return variant;
                }
            }

            // Reached if the listed variants' weights add up to less than the draw, as when the
            // weights include variants that are not in the list.
            throw new InvalidOperationException("Should never get here");
        }

        private void Initialize ()
        {
            if (_variantWeights != null)
            {
                return;
            }

            _variantWeights = _getVariantWeights();
            _sum = _variantWeights.Values.Sum();

            // Checked only on the first roll, because later calls return early above.
            if (_sum <= 0)
            {
                throw new InvalidOperationException("Sum of variantWeights should be greater than zero");
            }
        }
    }
}
