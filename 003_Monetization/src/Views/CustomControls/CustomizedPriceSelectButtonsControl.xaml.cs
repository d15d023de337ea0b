/*
 * Code-behind for a price selection buttons control; its constructor only loads the control's XAML
 * content.
 */
using System.Windows.Controls;

namespace Monetization.Views.CustomControls
{
  /// <summary>
  /// Interaction logic for CustomizedPriceSelectButtonsControl.xaml
  /// </summary>
  public partial class CustomizedPriceSelectButtonsControl
  {
    public CustomizedPriceSelectButtonsControl()
    {
      InitializeComponent();
    }
  }
}
