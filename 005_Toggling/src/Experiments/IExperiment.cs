namespace Toggling.Experiments
{
    public interface IExperiment
    {
        /// <summary>
        /// IsFinished tells whether the experiment has been marked complete.
        /// </summary>
        bool IsFirstLaunched { get; }
        bool IsFinished { get; }
    }
}
