namespace Toggling.Experiments.RemoveBrandingInApp {
    public enum RemoveBrandingInAppExperimentVariants {
        /// <summary>
        /// Remote names must match these members exactly.
        /// </summary>
        Enabled, Disabled
    }
}
