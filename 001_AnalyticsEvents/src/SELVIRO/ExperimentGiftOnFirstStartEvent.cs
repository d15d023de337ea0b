namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The gift experiment's variant, reported on the first start.
    /// </summary>
    public class ExperimentGiftOnFirstStartEvent : IEvent
    {
        public ExperimentGiftOnFirstStartEvent(string variant)
        {
            Variant = variant;
        }

        public string Variant { get; }
    }
}
