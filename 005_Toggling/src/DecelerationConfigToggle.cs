/*
 * Config toggle fixed at construction; the constructor argument always overwrites the
 * initializer's true.
 */
namespace Toggling
{
    public class DecelerationConfigToggle : IConfigToggle
    {
        public bool IsEnabled { get; private set; } = true;

        public DecelerationConfigToggle(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }
    }
}
