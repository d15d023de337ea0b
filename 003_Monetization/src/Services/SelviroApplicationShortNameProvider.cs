/*
 * Short-name provider that always returns the fixed string "selviro".
 */
namespace Monetization.Services
{
    public class SelviroApplicationShortNameProvider : IApplicationShortNameProvider
    {
        public string GetApplicationShortName()
        {
            return "selviro";
        }
    }
}
