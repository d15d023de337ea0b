/*
 * Code-behind for a window that starts far off screen and, once its content has rendered, centers
 * itself over its owner window if there is one; without an owner it stays off screen. CloseWindow
 * is an event handler that closes the window.
 */
using System;
using System.Windows;

namespace Monetization.Views
{
    /// <summary>
    /// Interaction logic for InstallPackMainViewNewDesign.xaml
    /// </summary>
    public partial class InstallPackMainViewNewDesign
    {
        public InstallPackMainViewNewDesign()
        {
            Left = -10000;
            Top = -10000;

            ContentRendered += HandleContentRendered;
            InitializeComponent();
        }

        public void CloseWindow(object sender, EventArgs args)
        {
            Close();
        }

        private void HandleContentRendered(object sender, EventArgs e)
        {
            if (Owner != null)
            {
                var ownerMaximized = Owner.WindowState == WindowState.Maximized;
                var ownerTopMaximizationFix = ownerMaximized ? 0 : Owner.Top;
                var ownerLeftMaximizationFix = ownerMaximized ? 0 : Owner.Left;

                // With a maximized owner the origin is 0. For example, a 900-wide, 700-high owner
                // and a 500 by 300 window give Left = origin + 200 and Top = origin + 200.
                Top = ownerTopMaximizationFix + (Owner.ActualHeight - Height) / 2;
                Left = ownerLeftMaximizationFix + (Owner.ActualWidth - Width)/2;
            }
        }
    }
}
