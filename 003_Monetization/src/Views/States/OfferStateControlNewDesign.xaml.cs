/*
 * Declares the same four attached properties as OfferStateControl, registered again with this
 * class as owner. Because the owner differs, these are distinct properties. A value set through
 * OfferStateControl's accessors is not seen through this class's accessors, and the reverse. None
 * of them has a change callback, so the Get/Set pairs only store and read values, and the
 * constructor just loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monetization.Views.States
{
  public partial class OfferStateControlNewDesign
  {
    /// <summary>
    /// Empty-string default, so GetPriceTitle returns an empty string, not null, when the property
    /// is unset.
    /// </summary>
    public static readonly DependencyProperty PriceTitleProperty =
      DependencyProperty.RegisterAttached("PriceTitle",
                                          typeof (string),
                                          typeof (OfferStateControlNewDesign),
                                          new PropertyMetadata(string.Empty));

    /// <summary>
    /// Null by default, so readers must treat a missing struck-out price as null.
    /// </summary>
    public static readonly DependencyProperty StrikeoutPriceProperty =
      DependencyProperty.RegisterAttached("StrikeoutPrice",
                                          typeof (string),
                                          typeof (OfferStateControlNewDesign),
                                          new PropertyMetadata(null));

    public static readonly DependencyProperty PriceVisibilityProperty =
        DependencyProperty.RegisterAttached("PriceVisibility",
                                            typeof(bool),
                                            typeof(OfferStateControlNewDesign),
                                            new PropertyMetadata(false));

    public static readonly DependencyProperty PriceImageProperty =
        DependencyProperty.RegisterAttached("PriceImage",
                                            typeof (string),
                                            typeof (OfferStateControlNewDesign),
                                            new PropertyMetadata(null));    

    public OfferStateControlNewDesign()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Accepts any DependencyObject; the remaining accessors are limited to UIElement.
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
    /// Returns false until the property is set, since the registered default is false.
    /// </summary>
    public static bool GetPriceVisibility(UIElement element)
    {
        return (bool)element.GetValue(PriceVisibilityProperty);
    }

    public static void SetPriceVisibility(UIElement element, bool value)
    {
        element.SetValue(PriceVisibilityProperty, value);
    }

    /// <summary>
    /// Returns null until set; the string is returned exactly as stored, with no path or resource
    /// checks.
    /// </summary>
    public static string GetPriceImage(UIElement element)
    {
        return (string)element.GetValue(PriceImageProperty);
    }

    public static void SetPriceImage(UIElement element, string value)
    {
        element.SetValue(PriceImageProperty, value);
    }
  }
}
