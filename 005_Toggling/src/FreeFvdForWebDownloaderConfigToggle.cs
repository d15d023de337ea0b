/*
 * Config toggle whose state is fixed by the constructor argument and never changes afterwards.
 */
namespace Toggling
{
    public class FreeFvdForWebDownloaderConfigToggle : IConfigToggle
    {
        public bool IsEnabled { get; }

        public FreeFvdForWebDownloaderConfigToggle(bool isEnabled)
        {
            IsEnabled = isEnabled;
        }
    }
}
