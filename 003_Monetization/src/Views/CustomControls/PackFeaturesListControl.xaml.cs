/*
 * Code-behind for a pack features list whose only logic of its own is the MarkerStyle dependency
 * property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Monetization.Packs;

namespace Monetization.Views.CustomControls
{
  public partial class PackFeaturesListControl
  {
    /// <summary>
    /// Defaults to Gradient; no change callback is registered, so setting it runs no code in this
    /// class.
    /// </summary>
    public static readonly DependencyProperty MarkerStyleProperty =
        DependencyProperty.Register("MarkerStyle", typeof(ListMarkerStyle), typeof(PackFeaturesListControl), new PropertyMetadata(ListMarkerStyle.Gradient));

    public ListMarkerStyle MarkerStyle
    {
      get => (ListMarkerStyle) GetValue(MarkerStyleProperty);
      set => SetValue(MarkerStyleProperty, value);
    }

    public PackFeaturesListControl()
    {
      InitializeComponent();
    }
  }
}
