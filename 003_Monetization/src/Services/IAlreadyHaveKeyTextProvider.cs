/*
 * Adds a settable pack name and a title to the key-validation texts.
 */
namespace Monetization.Services
{
    public interface IAlreadyHaveKeyTextProvider : IKeyValidationTextProvider
    {
        string PackName { get; set; }//helper property
        string Title { get; }
    }
}
