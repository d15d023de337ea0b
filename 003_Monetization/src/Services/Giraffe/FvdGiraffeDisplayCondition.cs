/*
 * Adapts a caller-supplied predicate to IBusinessFeature; IsApplicable calls the delegate again on
 * every call, so its answer follows whatever state the delegate reads.
 */
using System;
using Common.Features;

namespace Monetization.Services.Giraffe
{
    public class FvdGiraffeDisplayCondition : IBusinessFeature
    {
        private readonly Func<bool> _conditionsForDisplayGiraffe;

        public FvdGiraffeDisplayCondition(Func<bool> conditionsForDisplayGiraffe)
        {
            _conditionsForDisplayGiraffe = conditionsForDisplayGiraffe;
        }

        public bool IsApplicable()
        {
            return _conditionsForDisplayGiraffe();
        }
    }
}
