/*
 * Code-behind for a price buttons control; its constructor just loads the XAML.
 */
using System.Windows.Controls;

namespace Monetization.Views.CustomControls
{
  public partial class PriceSelectButtonsControlNewDesign
  {
    public PriceSelectButtonsControlNewDesign()
    {
      InitializeComponent();
    }
  }
}
