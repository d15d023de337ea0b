/*
 * Plain data holder for a reactivation result: a success flag, the days until the next activation
 * and a message.
 */
namespace Monetization.Model
{
    public class ReactivateResponse
    {
        public bool IsSuccess { get; set; }

        public int DaysBeforeNextActivation { get; set; }

        public string Message { get; set; }
    }
}
