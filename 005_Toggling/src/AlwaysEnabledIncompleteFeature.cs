/*
 * Incomplete feature whose IsEnabled always reports true, whatever the command line or
 * configuration says.
 */
using Common;

namespace Toggling
{
    public class AlwaysEnabledIncompleteFeature : IIncompleteFeature
    {
        public bool IsEnabled
        {
            get { return true; }
        }
    }
}
