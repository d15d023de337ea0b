/*
 * Gift experiment built on the obsolete base constructor. Its variant is stored under the fixed
 * key "gift", and it has no finished state that could force rerolls.
 */
namespace Toggling.Experiments
{
    public class GiftExperiment : Experiment<IExperimentVariants<GiftExperimentVariants>, GiftExperimentVariants>
    {
        const string StorageKey = "gift";

        public GiftExperiment(IExperimentVariants<GiftExperimentVariants> variants, ICroupier<GiftExperimentVariants> croupier, IVariantStorage storage, IVariantsStringConverter<GiftExperimentVariants> converter)
            : base(variants, croupier, storage, converter, StorageKey)
        {
        }
    }
}
