namespace Toggling.Experiments.ToTvExperiment {
    public enum ToTvExperimentVariants {
        /// <summary>
        /// Remote names must match these members exactly.
        /// </summary>
        Enabled, Disabled
    }
}
