/*
 * Opens the window off-screen and, after its content renders, centres it over its owner if one is
 * set.
 */
using System.Windows;
using System.Windows.Controls;

namespace Monetization.Views
{
    public partial class InstallPackMainViewNewDesignRemoveBranding : AnimalWrappedWindow
    {
        public InstallPackMainViewNewDesignRemoveBranding()
        {
            // Starting off-screen hides the window until HandleContentRendered moves it.
            Left = -10000;
            Top = -10000;
            ContentRendered += this.HandleContentRendered;

            InitializeComponent();
        }

        public void CloseWindow(object sender, System.EventArgs args)
        {
            this.Close();
        }

        private void HandleContentRendered(object sender, System.EventArgs e)
        {
            if (Owner != null)
            {
                bool ownerMaximized = Owner.WindowState == WindowState.Maximized;

                // A maximized owner's Top and Left keep its restored position, so 0 is used
                // instead.
                var ownTop = ownerMaximized ? 0 : Owner.Top;
                var ownLeft = ownerMaximized ? 0 : Owner.Left;

                // Example: owner Top 100, ActualHeight 800 and Height 400 give Top 300.
                this.Top = ownTop + (Owner.ActualHeight - this.Height) / 2;
                this.Left = ownLeft + (Owner.ActualWidth - this.Width) / 2;
            }
        }
    }
}
