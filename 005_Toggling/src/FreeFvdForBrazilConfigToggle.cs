/*
 * Holds an on/off toggle value that is fixed once, when the object is constructed.
 */
namespace Toggling
{
    public class FreeFvdForBrazilConfigToggle : IConfigToggle
    {
        public bool IsEnabled { get; }

        public FreeFvdForBrazilConfigToggle(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }
    }
}
