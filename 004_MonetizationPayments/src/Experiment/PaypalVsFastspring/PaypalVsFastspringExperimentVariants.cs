namespace Monetization.Payments.Experiment.PaypalVsFastspring
{
    /// <summary>
    /// Variant names are stored as strings, so renaming one orphans saved values.
    /// </summary>
    public enum PaypalVsFastspringExperimentVariants
    {
        Classic_FS,
        PayPal
    }
}
