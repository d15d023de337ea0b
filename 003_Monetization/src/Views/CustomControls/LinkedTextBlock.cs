/*
 * Rebuilds the control's content as a new wrapped, centred TextBlock whenever Text or
 * PopupEmailNeeded changes. With PopupEmailNeeded off, the whole text becomes one Run. With it on,
 * the text is cut at each regex match into plain Runs and Hyperlinks, and clicking a link starts a
 * mailto: URI through the shell.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Monetization.Views.CustomControls
{
    /// <summary>
    /// Shows a text in which, when PopupEmailNeeded is set, every e-mail address is a link that
    /// opens the user's mail program with that address.
    /// </summary>
    public class LinkedTextBlock : ContentControl
    {
        /// <summary>
        /// The domain needs at least one dot followed by another label, so a name@host with no dot
        /// stays plain text.
        /// </summary>
        private static readonly Regex EmailRegex = new Regex(@"[\w.+-]+@[\w-]+(\.[\w-]+)+");

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(LinkedTextBlock),
                new PropertyMetadata(string.Empty, (d, e) => ((LinkedTextBlock) d).UpdateContent()));

        public static readonly DependencyProperty PopupEmailNeededProperty =
            DependencyProperty.Register("PopupEmailNeeded", typeof(bool), typeof(LinkedTextBlock),
                new PropertyMetadata(false, (d, e) => ((LinkedTextBlock) d).UpdateContent()));

        public string Text
        {
            get => (string) GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool PopupEmailNeeded
        {
            get => (bool) GetValue(PopupEmailNeededProperty);
            set => SetValue(PopupEmailNeededProperty, value);
        }

        private void UpdateContent()
        {
            var textBlock = new TextBlock { TextWrapping = TextWrapping.Wrap, TextAlignment = TextAlignment.Center };
            // Text can be set to null through SetValue; it is treated as empty so the Substring
            // calls below stay valid.
            var text = Text ?? string.Empty;
            var position = 0;
            if (PopupEmailNeeded)
            {
                foreach (Match email in EmailRegex.Matches(text))
                {
                    // Matches come in order and never overlap, so email.Index is never below
                    // position; for a match at index 9 after position 0, this adds characters 0 to
                    // 8.
                    textBlock.Inlines.Add(new Run(text.Substring(position, email.Index - position)));
                    var link = new Hyperlink(new Run(email.Value));
                    var address = email.Value;
                    link.Click += (sender, args) => Process.Start(new ProcessStartInfo("mailto:" + address) { UseShellExecute = true });
                    textBlock.Inlines.Add(link);
                    position = email.Index + email.Length;
                }
            }
            // Adds the tail after the last match, or the whole text when no link was made; an
            // empty Text gives one empty Run.
            textBlock.Inlines.Add(new Run(text.Substring(position)));
            // Replacing Content drops the previous TextBlock together with its link handlers.
            Content = textBlock;
        }
    }
}
