/*
 * Opens the referral page; takes no arguments and returns nothing.
 */
namespace Monetization.Services
{
    public interface IReferralSystemService
    {
        void NavigateToReferralPage();
    }


}
