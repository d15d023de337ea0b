/*
 * Code-behind for the payment buttons control; the constructor only loads the layout defined in
 * its XAML.
 */
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Monetization.ViewModels;

namespace Monetization.Views.CustomControls
{
	/// <summary>
	/// Interaction logic for PaymentButtonsControl.xaml
	/// </summary>
	public partial class PaymentButtonsControl : UserControl
	{
		public PaymentButtonsControl()
		{
			InitializeComponent();
		}
	}
}
