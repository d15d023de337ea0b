/*
 * A draggable companion window and an abstract controller that ties it to a main window. The
 * controller sets itself as the companion's data context and, once the main window has rendered,
 * makes the main window the companion's owner and places the companion above its right edge. From
 * then on, the two move together: the window the mouse last entered leads, and moving it moves the
 * other. Visibility follows IsAnimalVisible and is applied again whenever the main window's data
 * context changes. Subclasses supply the offsets, image size and image path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Monetization.Views
{
    /// <summary>
    ///     Логика взаимодействия для AnimalComponentWindow.xaml
    /// </summary>
    public partial class AnimalComponentWindow
    {
        /// <summary>
        /// Set by the Closed handler so that AnimalVisibilityChanged stops touching a window that
        /// has already been closed.
        /// </summary>
        public bool IsClosed { get; private set; }

        public AnimalComponentWindow()
        {
            // Off screen until HandleMainViewRendered moves it next to the main window.
            Left = -1000;
            Top = -1000;

            InitializeComponent();
            Closed += (sender, args) => { IsClosed = true; };
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }
    }

    public abstract class AnimalWindowBaseController
    {
        private readonly AnimalComponentWindow _animalComponentWindow;
        private readonly AnimalWrappedWindow _mainView;

        /// <summary>
        /// True after the mouse enters the main window and false after it enters the companion. It
        /// picks which window leads, so the follower's own LocationChanged, caused by this
        /// controller, is ignored and does not push the leader back.
        /// </summary>
        private bool _dragSwitch;
        private bool _isAnimalVisible;

        protected AnimalWindowBaseController(AnimalWrappedWindow mainView,
            AnimalComponentWindow animalComponentWindow)
        {
            _mainView = mainView;
            _animalComponentWindow = animalComponentWindow;
            _animalComponentWindow.DataContext = this;

            _mainView.ContentRendered += HandleMainViewRendered;
            _mainView.DataContextChanged +=
                (sender, args) => { AnimalVisibilityChanged(); };
            _mainView.MouseEnter += InstallPackMainView_MouseEnter;
            _mainView.LocationChanged += InstallPackMainView_LocationChanged;
        }

        public bool IsAnimalVisible
        {
            get { return _isAnimalVisible; }
            set
            {
                _isAnimalVisible = value;
                AnimalVisibilityChanged();
            }
        }

        public abstract int WidthPositionOffsetAnimalWindow { get; }
        public abstract int HeightPositionOffsetAnimalWindow { get; }
        public abstract int WidthAnimalImage { get; }
        public abstract int HeightAnimalImage { get; }

        public abstract string PathToImage { get; }

        private void HandleMainViewRendered(object sender, EventArgs e)
        {
            // The companion's top sits HeightPositionOffset above the main window, and its left
            // sits WidthPositionOffset in from the main window's right edge. For example, a main
            // window at Left 100, Top 100 and Width 500, with offsets 200 and 108, gives Top -8
            // and Left 400.
            _animalComponentWindow.Owner = _mainView;
            _animalComponentWindow.Top = _mainView.Top - HeightPositionOffsetAnimalWindow;
            _animalComponentWindow.Left = _mainView.Left + _mainView.Width - WidthPositionOffsetAnimalWindow;

            _animalComponentWindow.MouseEnter += AnimalWindowMouseEnter;
            // These handlers are attached only after the first placement, so the companion's move
            // from off screen does not drag the main window.
            _animalComponentWindow.LocationChanged += AnimalWindowLocationChanged;
            AnimalVisibilityChanged();
        }

        protected void AnimalVisibilityChanged()
        {
            if (_animalComponentWindow.IsClosed) return;

            if (_animalComponentWindow.IsVisible) _animalComponentWindow.Visibility = Visibility.Hidden;
                // Any window render when set visibility when args equal current visibile, so implement block if 

            if (_isAnimalVisible) _animalComponentWindow.Visibility = Visibility.Visible;
        }

        private void InstallPackMainView_MouseEnter(object sender, MouseEventArgs e)
        {
            _dragSwitch = true;
        }

        private void AnimalWindowMouseEnter(object sender, MouseEventArgs e)
        {
            _dragSwitch = false;
        }

        private void AnimalWindowLocationChanged(object sender, EventArgs e)
        {
            if (_dragSwitch)
            {
                return;
            }
            // Inverse of the placement in HandleMainViewRendered, so the pair keeps the same
            // relative position when the companion is dragged.
            _mainView.Top = _animalComponentWindow.Top + HeightPositionOffsetAnimalWindow;
            _mainView.Left = _animalComponentWindow.Left - _mainView.Width + WidthPositionOffsetAnimalWindow;
        }

        private void InstallPackMainView_LocationChanged(object sender, EventArgs e)
        {
            if (!_dragSwitch)
            {
                return;
            }
            _animalComponentWindow.Top = _mainView.Top - HeightPositionOffsetAnimalWindow;
            _animalComponentWindow.Left = _mainView.Left + _mainView.Width - WidthPositionOffsetAnimalWindow;
        }
    }
}
