namespace Toggling
{
    //config toggles are designed to have only 2 states: IsEnabled(==true) or NotExist(==false)
    //in other words - this is a toggle which is only defining whether a feature is enabled

	public interface IConfigToggle
	{
		/// <summary>
		/// False means the feature is absent, not a separate off state.
		/// </summary>
		bool IsEnabled { get; }
	}
}
