/*
 * Code-behind for the price selection buttons control; the constructor only loads the XAML-defined
 * layout.
 */
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Monetization.ViewModels;

namespace Monetization.Views.CustomControls
{
	/// <summary>
	/// Interaction logic for PriceSelectButtonsControl.xaml
	/// </summary>
	public partial class PriceSelectButtonsControl : UserControl
	{
		public PriceSelectButtonsControl()
		{
			InitializeComponent();
		}
	}
}
