/*
 * Adapts System.Random to IRandom; Next returns values from min up to but excluding max.
 */
using System;

namespace Toggling.Experiments
{
    public class OrdinaryRandom : IRandom
    {
        private readonly Random _r;

        public OrdinaryRandom()
        {
            _r = new Random();
        }

        public int Next(int min, int max)
        {
            return _r.Next(min, max);
        }
    }
}
