/*
 * WPF user control whose code-behind only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Monetization.Views.CustomControls
{
    /// <summary>
    /// Interaction logic for PackFeaturesControlNewDesign.xaml
    /// </summary>
    public partial class PackFeaturesControlNewDesign : UserControl
    {
        public PackFeaturesControlNewDesign()
        {
            // Named XAML elements stay null until this call, so code using them must follow it.
            InitializeComponent();
        }
    }
}
