namespace Monetization.Views.States
{
    /// <summary>
    /// Interaction logic for DiscountOfferStateControl.xaml
    /// </summary>
    public partial class DiscountOfferStateControl
    {
        public DiscountOfferStateControl()
        {
            InitializeComponent();
        }
    }
}
