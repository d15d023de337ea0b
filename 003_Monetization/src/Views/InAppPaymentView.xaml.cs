using System.Windows;
using Monetization.ViewModels;

namespace Monetization.Views
{
    /// <summary>
    /// Interaction logic for InAppPaymentView.xaml
    /// </summary>
    public partial class InAppPaymentView
    {
        public InAppPaymentView()
        {
            InitializeComponent();
            // Tells the payment model the user closed the page, whichever way the window closes.
            Closed += (sender, args) => (DataContext as InAppPaymentViewModel)?.InAppWindowClosedCommand.Execute(null);
        }

        private void CloseWindow(object sender, RoutedEventArgs args)
        {
            Close();
        }
    }

}
