/*
 * Supplies the application's short name as a plain string.
 */
namespace Monetization.Services
{
    public interface IApplicationShortNameProvider
    {
        string GetApplicationShortName();
    }
}
