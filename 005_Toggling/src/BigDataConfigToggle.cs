/*
 * Config toggle whose state is fixed by the constructor argument and never changes afterwards.
 */
namespace Toggling
{
    public class BigDataConfigToggle : IConfigToggle
    {
        public bool IsEnabled { get; }

        public BigDataConfigToggle(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }
    }
}
