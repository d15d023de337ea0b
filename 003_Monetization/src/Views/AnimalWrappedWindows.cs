/*
 * A NonRectWindow subclass that exposes IsAnimalVisible as a dependency property and, in its
 * constructor, creates a giraffe controller around a new companion window. Each change of the
 * property is passed on to that controller, which shows or hides the companion.
 * GiraffeWindowController supplies fixed offsets, image size and image path.
 */
using System.Windows;
using Dravoto.CustomControls;

namespace Monetization.Views
{
    public class AnimalWrappedWindow : NonRectWindow
    {
        public static readonly DependencyProperty IsAnimalVisibleProperty =
            DependencyProperty.Register("IsAnimalVisible", typeof (bool),
                typeof (AnimalWrappedWindow), new PropertyMetadata(false, PropertyChangedCallback));

        private readonly GiraffeWindowController _animalWindowController;

        public AnimalWrappedWindow()
        {
            _animalWindowController = new GiraffeWindowController(this, new AnimalComponentWindow());
        }

        public bool IsAnimalVisible
        {
            get { return (bool) GetValue(IsAnimalVisibleProperty); }
            set { SetValue(IsAnimalVisibleProperty, value); }
        }

        /// <summary>
        /// Called by WPF when the value changes. The default is false, so the companion stays
        /// hidden until the property is set to true.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var window = dependencyObject as AnimalWrappedWindow;
            if (window != null)
            {
                window._animalWindowController.IsAnimalVisible = (bool) dependencyPropertyChangedEventArgs.NewValue;
            }
        }
    }

    internal class GiraffeWindowController : AnimalWindowBaseController
    {
        public GiraffeWindowController(AnimalWrappedWindow mainView, AnimalComponentWindow animalComponentWindow)
            : base(mainView, animalComponentWindow)
        {
        }

        public override string PathToImage
        {
            get { return @"/Images/giraffe.png"; }
        }

        /// <summary>
        /// With these values, the companion sits 108 above the main window's top, and its left is
        /// 200 in from the main window's right edge.
        /// </summary>
        public override int WidthPositionOffsetAnimalWindow
        {
            get { return 200; }
        }

        public override int HeightPositionOffsetAnimalWindow
        {
            get { return 108; }
        }

        public override int WidthAnimalImage
        {
            get { return 150; }
        }

        public override int HeightAnimalImage
        {
            get { return 156; }
        }
    }
}
