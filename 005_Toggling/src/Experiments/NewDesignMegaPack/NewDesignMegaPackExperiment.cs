/*
 * Declares a two-variant experiment whose constructor hands the variant set, croupier, storage and
 * string converter, plus a fixed storage key, straight to the generic Experiment base.
 */
namespace Toggling.Experiments.NewDesignMegaPack
{
    public class NewDesignMegaPackExperiment : Experiment<IExperimentVariants<NewDesignMegaPackExperimentVariants>, NewDesignMegaPackExperimentVariants>
    {
        /// <summary>
        /// Passed to the base constructor as its last argument, alongside the storage.
        /// </summary>
        private const string StorageKey = "megaPackDesign";

        public NewDesignMegaPackExperiment(
            IExperimentVariants<NewDesignMegaPackExperimentVariants> variants, 
            ICroupier<NewDesignMegaPackExperimentVariants> croupier,
            IExperimentVariantStorage storage,
            IVariantsStringConverter<NewDesignMegaPackExperimentVariants> converter) 
            : base(variants, croupier, storage, converter, StorageKey)
        {}
    }
    
    /// <summary>
    /// Every collaborator above is typed to this enum, so each handles exactly these two values.
    /// </summary>
    public enum NewDesignMegaPackExperimentVariants
    {
        Standart,
        NewOffer
    }
}
