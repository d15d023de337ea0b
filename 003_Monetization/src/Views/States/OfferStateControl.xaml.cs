/*
 * Declares four attached properties on the offer state view, so XAML elements can carry a price
 * title, a struck-out price, a price visibility flag and a price image string. Each property is
 * read and written only through its static Get/Set pair. None registers a change callback, so
 * setting a value runs no code here. The constructor only loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monetization.Views.States
{
  public partial class OfferStateControl
  {
    /// <summary>
    /// Defaults to an empty string rather than null, unlike the other string properties here.
    /// </summary>
    public static readonly DependencyProperty PriceTitleProperty =
      DependencyProperty.RegisterAttached("PriceTitle",
                                          typeof(string),
                                          typeof(OfferStateControl),
                                          new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty StrikeoutPriceProperty =
      DependencyProperty.RegisterAttached("StrikeoutPrice",
                                          typeof(string),
                                          typeof(OfferStateControl),
                                          new PropertyMetadata(null));

    /// <summary>
    /// Reads false on any element where it was never set.
    /// </summary>
    public static readonly DependencyProperty PriceVisibilityProperty =
        DependencyProperty.RegisterAttached("PriceVisibility",
                                            typeof(bool),
                                            typeof(OfferStateControl),
                                            new PropertyMetadata(false));

    public static readonly DependencyProperty PriceImageProperty =
        DependencyProperty.RegisterAttached("PriceImage",
                                            typeof(string),
                                            typeof(OfferStateControl),
                                            new PropertyMetadata(null)); 
 
    /// <summary>
    /// Takes any DependencyObject, while the other accessors require a UIElement, so PriceTitle is
    /// the only one of these properties whose accessors work on objects that are not UIElements.
    /// </summary>
    public static string GetPriceTitle(DependencyObject obj)
    {
      return (string) obj.GetValue(PriceTitleProperty);
    }

    public static void SetPriceTitle(DependencyObject obj, string value)
    {
      obj.SetValue(PriceTitleProperty, value);
    }

    public static string GetStrikeoutPrice(UIElement element)
    {
      return (string) element.GetValue(StrikeoutPriceProperty);
    }

    public static void SetStrikeoutPrice(UIElement element, string value)
    {      
      element.SetValue(StrikeoutPriceProperty, value);
    }

    /// <summary>
    /// The registered bool default means an unset element yields false here rather than null.
    /// </summary>
    public static bool GetPriceVisibility(UIElement element)
    {
        return (bool)element.GetValue(PriceVisibilityProperty);
    }

    public static void SetPriceVisibility(UIElement element, bool value)
    {
        element.SetValue(PriceVisibilityProperty, value);
    }

    public static string GetPriceImage(UIElement element)
    {
        return (string)element.GetValue(PriceImageProperty);
    }

    public static void SetPriceImage(UIElement element, string value)
    {
        element.SetValue(PriceImageProperty, value);
    }

    public OfferStateControl()
    {
      InitializeComponent();
    }
  }
}
