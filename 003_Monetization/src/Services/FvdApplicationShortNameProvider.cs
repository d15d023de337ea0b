/*
 * Short-name provider that always returns the fixed string "fvd".
 */
namespace Monetization.Services
{
    public class FvdApplicationShortNameProvider : IApplicationShortNameProvider
    {
        public string GetApplicationShortName()
        {
            return "fvd";
        }
    }
}
