/*
 * Two variants; With_Gift, listed first, is the enum's default value.
 */
namespace Toggling.Experiments
{
    public enum GiftExperimentVariants
    {
        With_Gift, Without_Gift
    }
}
