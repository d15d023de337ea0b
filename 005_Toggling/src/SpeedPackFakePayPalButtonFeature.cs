/*
 * Declares a feature whose fixed name goes to a command-line-based base class.
 */
namespace Toggling
{
	public class SpeedPackFakePayPalButtonFeature : CommandLineBasedIncompleteFeature
	{
		public SpeedPackFakePayPalButtonFeature() : base("SpeedPackFakePayPalButtonFeature")
		{
		}
	}
}
