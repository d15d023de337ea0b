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
            // Markup-only window; no code-behind logic.
            InitializeComponent();
        }
    }
}
