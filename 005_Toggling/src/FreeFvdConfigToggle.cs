/*
 * Config toggle whose state is fixed by the constructor argument and never changes.
 */
namespace Toggling
{
    public class FreeFvdConfigToggle : IConfigToggle
    {
        public bool IsEnabled { get; }

        public FreeFvdConfigToggle(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }
    }
}
