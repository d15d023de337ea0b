/*
 * Adds a settable pack name and a title to the key validation texts.
 */
namespace Monetization.Services.TextProviders
{
    public interface IAlreadyHaveKeyTextProvider : IKeyValidationTextProvider
    {
        string PackName { get; set; }
        string Title { get; }
    }
}
