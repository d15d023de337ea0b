/*
 * A toggle button that a click can check but not uncheck, because OnToggle returns early while
 * IsChecked is true.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Monetization.Views.CustomControls
{
	public class SwitchItemButton : ToggleButton
	{
		protected override void OnToggle()
		{
			if (this.IsChecked == true)
			{
				return;
			}

			base.OnToggle();
		}
	}
}
