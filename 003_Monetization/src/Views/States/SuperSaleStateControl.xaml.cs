namespace Monetization.Views.States
{
    /// <summary>
    /// Interaction logic for SuperSaleStateControl.xaml
    /// </summary>
    public partial class SuperSaleStateControl
    {
        public SuperSaleStateControl()
        {
            InitializeComponent();
        }
    }
}
