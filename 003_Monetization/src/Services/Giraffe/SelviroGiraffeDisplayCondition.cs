/*
 * Wraps a supplied predicate as a business feature whose applicability the caller decides.
 */
using System;
using Common.Features;

namespace Monetization.Services.Giraffe
{
    public class SelviroGiraffeDisplayCondition : IBusinessFeature
    {
        private readonly Func<bool> _conditionsForDisplayGiraffe;

        public SelviroGiraffeDisplayCondition(Func<bool> conditionsForDisplayGiraffe)
        {
            _conditionsForDisplayGiraffe = conditionsForDisplayGiraffe;
        }

        /// <summary>
        /// The delegate runs on each call; its result isn't cached.
        /// </summary>
        public bool IsApplicable() => _conditionsForDisplayGiraffe.Invoke();
    }
}
