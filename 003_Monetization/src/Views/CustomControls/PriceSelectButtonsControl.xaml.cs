using System.Windows.Controls;
using System.Windows.Media.Animation;
using Monetization.ViewModels;
using Monetization.ViewModels.SubViewModels;

namespace Monetization.Views.CustomControls
{
	/// <summary>
	/// Interaction logic for PriceSelectButtonsControl.xaml
	/// </summary>
	public partial class PriceSelectButtonsControl : UserControl
	{
		/// <summary>
		/// Only loads the XAML; this code-behind holds no further logic.
		/// </summary>
		public PriceSelectButtonsControl()
		{
			InitializeComponent();
		}
	}
}
