// Replaces part of the maker's control library (Dravoto.CustomControls): the borderless,
// transparent window the monetization screens derive from.
using System.Windows;
using System.Windows.Media;

namespace Dravoto.CustomControls
{
    /// <summary>
    /// A window without the system frame whose transparent background lets its content give it
    /// any shape.
    /// </summary>
    public class NonRectWindow : Window
    {
        public NonRectWindow()
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            ResizeMode = ResizeMode.NoResize;
        }
    }
}
