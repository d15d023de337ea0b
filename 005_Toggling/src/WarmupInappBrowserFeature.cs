/*
 * Command-line incomplete feature whose option name comes from nameof, so renaming the class
 * renames the option.
 */
using Common;

namespace Toggling
{
    public class WarmupInappBrowserFeature : CommandLineBasedIncompleteFeature
    {
        public WarmupInappBrowserFeature( ) : base(nameof(WarmupInappBrowserFeature))
        {
        }
    }
}
