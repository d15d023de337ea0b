/*
 * Assigns an experiment variant per storage key and keeps it across runs in a variant storage. The
 * main constructor takes one of three paths. A finished experiment rolls a fresh variant every
 * time and overwrites the stored one. A first run rolls and saves. Otherwise the stored string is
 * parsed, and an unparsable value falls back to a fresh roll that replaces it. Every path sets
 * Variant before the constructor returns; no later call is needed.
 */
using System;

namespace Toggling.Experiments
{
    public class Experiment<TVariants, TVariant> : IExperiment<TVariant>
        where TVariants : IExperimentVariants<TVariant>
    {
        /// <summary>
        /// Chooses the main constructor's path; Finished takes precedence over a stored value.
        /// </summary>
        enum ExperimentState { FirstRoll, Finished, ExistedVariant }

        public TVariant Variant { get; private set; }
        public bool IsFirstLaunched { get; }
        public bool IsFinished { get; }

        public Experiment(
            TVariants variants, 
            ICroupier<TVariant> croupier, 
            IVariantStorage storage, 
            IVariantsStringConverter<TVariant> converter, 
            IStorageKeyProvider storageKeyProvider,
            bool isFinished = false)
        {
            // GetType() here is the concrete subclass, such as AbExperiment, so each subclass gets
            // its own key; StorageKeyProvider returns null for an unmapped type.
            string storageKey = storageKeyProvider.GetKey(GetType());

            var experimentState = ExperimentState.FirstRoll;

            // isFinished is checked before storage, so a stored variant is ignored and the
            // experiment is rerolled.
            if (isFinished)
            {
                experimentState = ExperimentState.Finished;
            }
            else if (IsValueExists(storage, storageKey))
            {
                experimentState = ExperimentState.ExistedVariant;
            }

            switch (experimentState)
            {
                case ExperimentState.Finished:
                    // IsFirstLaunched stays false on this path, even when nothing was stored
                    // before.
                    IsFinished = true;
                    SelectVariant(variants, croupier, converter, storage, storageKey);
                    break;
                
                case ExperimentState.FirstRoll:
                    IsFirstLaunched = true;
                    SelectVariant(variants, croupier, converter, storage, storageKey);
                    break;
                
                case ExperimentState.ExistedVariant:
                    // A stored name that no longer parses, such as a removed enum member, is
                    // replaced by a new roll; IsFirstLaunched stays false.
                    if (TryParseValue(storage,  converter, storageKey, out var variant))
                    {
                        Variant = variant;
                    }
                    else
                    {
                        SelectVariant(variants, croupier, converter, storage, storageKey);
                    }
                    break;
                
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Takes the key directly and has no finished state; IsFirstLaunched is set only when
        /// nothing was stored.
        /// </summary>
        [Obsolete("Use other constructor with support rerolling experiment")]
        public Experiment(TVariants variants, ICroupier<TVariant> croupier, IVariantStorage storage,
            IVariantsStringConverter<TVariant> converter, string storageKey)
        {
            if (IsValueExists(storage, storageKey))
            {
                if (TryParseValue(storage,  converter, storageKey, out var variant))
                {
                    Variant = variant;
                }
                else
                {
                    SelectVariant(variants, croupier, converter, storage, storageKey);
                }
            }
            else
            {
                SelectVariant(variants, croupier, converter, storage, storageKey);
                IsFirstLaunched = true;
            }
        }
        
        /// <summary>
        /// Rolls and persists at once, so the next construction finds the value and reuses it
        /// unless the experiment is finished.
        /// </summary>
        private void SelectVariant(
            TVariants variants,
            ICroupier<TVariant> croupier, 
            IVariantsStringConverter<TVariant> converter, 
            IVariantStorage storage,
            string storageKey)
        {
            Variant = GetVariant(variants, croupier);
            SaveToStorage(storage, converter, storageKey);
        }
        
        /// <summary>
        /// The converter alone decides whether the loaded string is a valid variant.
        /// </summary>
        private bool TryParseValue(IVariantStorage storage, IVariantsStringConverter<TVariant> converter, string storageKey, out TVariant variant)
        {
            return converter.TryParseString(storage.Load(storageKey), out variant);
        }

        private bool IsValueExists(IVariantStorage storage, string storageKey)
        {
            return storage.ValueExists(storageKey);
        }

        void SaveToStorage(IVariantStorage storage, IVariantsStringConverter<TVariant> converter, string storageKey)
        {
            storage.Save(storageKey, converter.ToString(Variant));
        }

        private TVariant GetVariant(TVariants variants, ICroupier<TVariant> croupier)
        {
            return croupier.RollTheDice(variants.GetValues());
        }
    }
}
