namespace Toggling.Experiments {
    /// <summary>
    /// The experiments' name for <see cref="IVariantStorage"/>: Save, Load and ValueExists, which
    /// lets callers tell a missing key apart from a stored value.
    /// </summary>
    public interface IExperimentVariantStorage : IVariantStorage {
    }
}
