/*
 * Incomplete feature whose IsEnabled always reports false, whatever the command line or
 * configuration says.
 */
using Common;

namespace Toggling
{
    public class AlwaysDisabledIncompleteFeature : IIncompleteFeature
    {
        public bool IsEnabled
        {
            get { return false; }
        }
    }
}
