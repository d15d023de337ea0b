/*
 * Code-behind for a three-button price selection control; its constructor does nothing beyond
 * loading the XAML.
 */
using System.Windows.Controls;

namespace Monetization.Views.CustomControls
{
  /// <summary>
  /// Interaction logic for PriceSelectThreeButtonsTurquoiseControl.xaml
  /// </summary>
  public partial class PriceSelectThreeButtonsTurquoiseControl
  {
    public PriceSelectThreeButtonsTurquoiseControl()
    {
      InitializeComponent();
    }
  }
}
