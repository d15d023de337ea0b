namespace Monetization.Views
{
    /// <summary>
    /// Interaction logic for UnlimitedDownloadsGiftPopupView.xaml: the one-time gift shown with
    /// UnlimitedDownloadsGiftPopupViewModel.
    /// </summary>
    public partial class UnlimitedDownloadsGiftPopupView
    {
        public UnlimitedDownloadsGiftPopupView()
        {
            InitializeComponent();
        }
    }
}
