namespace Monetization.Views
{
    /// <summary>
    /// Interaction logic for InAppPaymentView.xaml
    /// </summary>
    public partial class InAppPaymentView
    {
        public InAppPaymentView()
        {
            // Markup-only window; no code-behind logic.
            InitializeComponent();
        }
    }

}
