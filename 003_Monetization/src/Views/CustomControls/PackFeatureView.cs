/*
 * Redraws a feature line whenever FeatureText or MarkerStyle changes, replacing Content with a
 * DockPanel that holds a marker TextBlock and a wrapping text TextBlock. The constructor draws it
 * once with the default values, because default values raise no change callback.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Monetization.Views.CustomControls;

namespace Monetization
{
    /// <summary>
    /// One line of a pack's feature list: a marker drawn in the list's marker style, then the
    /// feature text.
    /// </summary>
    public class PackFeatureView : ContentControl
    {
        public static readonly DependencyProperty FeatureTextProperty =
            DependencyProperty.Register("FeatureText", typeof(string), typeof(PackFeatureView),
                new PropertyMetadata(string.Empty, (d, e) => ((PackFeatureView) d).UpdateContent()));

        public static readonly DependencyProperty MarkerStyleProperty =
            DependencyProperty.Register("MarkerStyle", typeof(ListMarkerStyle), typeof(PackFeatureView),
                new PropertyMetadata(ListMarkerStyle.Gradient, (d, e) => ((PackFeatureView) d).UpdateContent()));

        public PackFeatureView()
        {
            UpdateContent();
        }

        public string FeatureText
        {
            get => (string) GetValue(FeatureTextProperty);
            set => SetValue(FeatureTextProperty, value);
        }

        public ListMarkerStyle MarkerStyle
        {
            get => (ListMarkerStyle) GetValue(MarkerStyleProperty);
            set => SetValue(MarkerStyleProperty, value);
        }

        private void UpdateContent()
        {
            // Check gets its own glyph and every other style the other one. Gradient colours the
            // marker with an orange to orange-red brush at 90 degrees, running top to bottom; any
            // other style gets plain orange.
            var marker = new TextBlock
            {
                Text = MarkerStyle == ListMarkerStyle.Check ? "\u2713" : "\u2022",
                Margin = new Thickness(0, 0, 8, 0),
                Foreground = MarkerStyle == ListMarkerStyle.Gradient
                    ? new LinearGradientBrush(Colors.Orange, Colors.OrangeRed, 90)
                    : (Brush) Brushes.Orange
            };
            // Children dock left and the last one fills the rest by default, so the text wraps
            // within the width left after the marker and its 8-unit right margin.
            var line = new DockPanel();
            line.Children.Add(marker);
            line.Children.Add(new TextBlock { Text = FeatureText, TextWrapping = TextWrapping.Wrap });
            Content = line;
        }
    }
}
