/*
 * Code-behind for a popup window that, after loading its XAML, takes its style from the
 * MyWindowStyle resource (null if the resource is not found) and closes from the CloseWindow event
 * handler.
 */
using System.Windows;

namespace Monetization.Views
{
    /// <summary>
    /// Interaction logic for AudioDurationConstraintPopupView.xaml
    /// </summary>
    public partial class AudioDurationConstraintPopupView
    {
        public AudioDurationConstraintPopupView()
        {
            InitializeComponent();

            Style = (Style) TryFindResource("MyWindowStyle");
        }

        public void CloseWindow(object sender, System.EventArgs args)
        {
            Close();
        }
    }
}
