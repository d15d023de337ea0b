/*
 * Code-behind for a pack features control; its constructor only loads the control's XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using Monetization.Packs;

namespace Monetization.Views.CustomControls
{
  public partial class PackFeaturesControl
  {
    public PackFeaturesControl()
    {
      InitializeComponent();            
    }
  }
}
