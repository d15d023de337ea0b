using System;

namespace Toggling.Experiments
{
	/// <summary>
	/// Turns an experiment's runtime Type into a string storage key.
	/// </summary>
	public interface IStorageKeyProvider
	{
		string GetKey(Type experiment);
	}
}
