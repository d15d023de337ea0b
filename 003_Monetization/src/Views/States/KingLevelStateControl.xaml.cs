namespace Monetization.Views.States
{
    /// <summary>
    /// Interaction logic for KingLevelStateControl.xaml
    /// </summary>
    public partial class KingLevelStateControl
    {
        public KingLevelStateControl()
        {
            InitializeComponent();
        }
    }
}
