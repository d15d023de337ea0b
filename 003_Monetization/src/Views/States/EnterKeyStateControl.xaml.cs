using System.Windows;
using System.Windows.Controls;

namespace Monetization.Views.States
{
  /// <summary>
  /// Interaction logic for EnterKeyStateControl.xaml
  /// </summary>
  public partial class EnterKeyStateControl
  {
    /// <summary>
    /// The key input, status message and links are all bound in XAML.
    /// </summary>
    public EnterKeyStateControl()
    {
      InitializeComponent();
    }
  }
}
