/*
 * Picks a variant uniformly at random and ignores weights; Next's exclusive upper bound keeps the
 * index in 0..Count-1.
 */
using System;
using System.Collections.Generic;

namespace Toggling.Experiments
{
    public class FairCroupier<T> : ICroupier<T>
    {
        private readonly Random _r;

        public FairCroupier()
        {
            _r = new Random();
        }

        public T RollTheDice(IList<T> variants)
        {
            return variants[_r.Next(0, variants.Count)];
        }
    }
}
