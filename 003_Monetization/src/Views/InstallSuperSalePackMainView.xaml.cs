/*
 * Code-behind for a window that loads its XAML content in the constructor and exposes CloseWindow
 * as an event handler that closes it.
 */
using System.Windows;

namespace Monetization.Views
{
    /// <summary>
    /// Interaction logic for InstallSuperSalePackMainView.xaml
    /// </summary>
    public partial class InstallSuperSalePackMainView
    {
        public InstallSuperSalePackMainView()
        {
            InitializeComponent();
        }

        public void CloseWindow(object sender, System.EventArgs args)
        {
            Close();
        }
    }
}
