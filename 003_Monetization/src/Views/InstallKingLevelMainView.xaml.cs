using System.Windows;

namespace Monetization.Views
{
    /// <summary>
    /// Interaction logic for InstallKingLevelMainView.xaml
    /// </summary>
    public partial class InstallKingLevelMainView
    {
        public InstallKingLevelMainView()
        {
            // Markup-only window; no code-behind logic.
            InitializeComponent();
        }
    }
}
