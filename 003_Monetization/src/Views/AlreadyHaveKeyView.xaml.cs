/*
 * Code-behind for a window that starts far off screen and, once its content has rendered, centers
 * itself over its owner window if it has one. CloseWindow is an event handler that just closes the
 * window.
 */
using System;
using System.Windows;

namespace Monetization.Views
{
    /// <summary>
    /// Interaction logic for AlreadyHaveKeyView.xaml
    /// </summary>
    public partial class AlreadyHaveKeyView
    {
        public AlreadyHaveKeyView()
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
                // For a maximized owner the code uses 0 as its origin instead of its Top and Left.
                // For a 600-high owner and a 200-high window, Top becomes origin + 200.
                var ownerMaximized = Owner.WindowState == WindowState.Maximized;
                var ownerTopMaximizationFix = ownerMaximized ? 0 : Owner.Top;
                var ownerLeftMaximizationFix = ownerMaximized ? 0 : Owner.Left;

                Top = ownerTopMaximizationFix + (Owner.ActualHeight - Height) / 2;
                Left = ownerLeftMaximizationFix + (Owner.ActualWidth - Width)/2;
            }
        }
    }
}
