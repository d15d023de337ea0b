/*
 * Marks and checks completion of an experiment by a string key.
 */
namespace Toggling.Experiments
{
	public interface IExperimentCompletionStateStorage
	{
		void SetComplete(string key);
		bool IsCompleted(string key);
	}
}
