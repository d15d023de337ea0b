/*
 * Lists three experiment values; A is first, so it is the enum's default.
 */
namespace Toggling.Experiments
{
    public enum AbExperimentValues
    {
        A,
        B,
        Undefined
    }
}
