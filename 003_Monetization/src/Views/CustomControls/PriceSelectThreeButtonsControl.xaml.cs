using System.Windows.Controls;

namespace Monetization.Views.CustomControls
{
  /// <summary>
  /// Interaction logic for PriceSelectThreeButtonsControl.xaml
  /// </summary>
  public partial class PriceSelectThreeButtonsControl
  {    
    /// <summary>
    /// Prices and enabled state come from XAML bindings on Offers.
    /// </summary>
    public PriceSelectThreeButtonsControl()
    {
      InitializeComponent();
    }
  }
}
