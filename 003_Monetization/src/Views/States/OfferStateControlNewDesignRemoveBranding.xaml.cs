/*
 * Code-behind whose constructor only loads the control's XAML layout through the generated
 * InitializeComponent.
 */
namespace Monetization.Views.States
{
    /// <summary>
    /// Interaction logic for OfferStateControlNewDesignRemoveBranding.xaml
    /// </summary>
    public partial class OfferStateControlNewDesignRemoveBranding
    {
        public OfferStateControlNewDesignRemoveBranding()
        {
            InitializeComponent();
        }
    }
}
