/*
 * Marker styles for custom list controls: orange, gradient or check.
 */
namespace Monetization.Views.CustomControls
{
    public enum ListMarkerStyle
    {
        Orange,
        Gradient,
        Check
    }
}
