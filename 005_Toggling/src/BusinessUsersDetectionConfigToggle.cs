/*
 * Holds a yes-or-no configuration value, set once by the constructor and exposed read-only through
 * IConfigToggle.
 */
namespace Toggling
{
    public class  BusinessUsersDetectionConfigToggle : IConfigToggle
    {
        public bool IsEnabled { get; }

        public BusinessUsersDetectionConfigToggle(bool isEnabled)
        {                
            IsEnabled = isEnabled;
        }
    }
}
