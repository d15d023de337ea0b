/*
 * Experiment whose variant is a payability-rate string rather than a rolled enum value.
 * InitializeAsync must run first. On a first launch it subscribes to the provider's events and
 * starts rate determination; on later launches it loads the stored rate. InitializeWith records
 * the first value it receives, saves it and signals the wait handle, and ignores any later value.
 * WaitForInitialization blocks until that signal. Reading Variant before a value arrives locks in
 * "undefined".
 */
using System;
using System.Threading;

namespace Toggling.Experiments.PricesByPayabilityRateExperiment
{
    public class PricesByPayabilityRateExperiment : IExperiment<string>
    {
        private const string StorageKey = "payabilityRate";
        private const string DefaultVariant = "undefined";

        private readonly IPayabilityRateProvider _payabilityRateProvider;
        private readonly IVariantStorage _registryBasedVariantStorage;
        private string _variant;
        private bool _initializeAsyncWasCalled;
        private readonly object _lock = new object();

        private readonly ManualResetEvent _initializationWaitHandle = new ManualResetEvent(false);
        
        public PricesByPayabilityRateExperiment(IPayabilityRateProvider payabilityRateProvider, IVariantStorage registryBasedVariantStorage)
        {
            _payabilityRateProvider = payabilityRateProvider;
            _registryBasedVariantStorage = registryBasedVariantStorage;
        }

        public bool IsFirstLaunched { get; private set; }
        public bool IsFinished { get; } // I don't think it ever meets conditions to be finished 
        public string Variant
        {
            get
            {
                if (!Initialized)
                {
                    InitializeWith(DefaultVariant);
                }
                return _variant;
            }
        }

        /// <summary>
        /// Null or empty counts as unset, so a stored empty rate is replaced by the next value,
        /// such as "undefined" on the first Variant read.
        /// </summary>
        private bool Initialized => !string.IsNullOrEmpty(_variant);

        public void InitializeAsync()
        {
            // Set before any event can fire, because InitializeWith throws unless this flag is
            // true.
            _initializeAsyncWasCalled = true;

            if (Initialized)
            {
                return;
            }
            
            // A first launch means nothing is stored under payabilityRate yet.
            IsFirstLaunched = !_registryBasedVariantStorage.ValueExists(StorageKey);
            if (IsFirstLaunched)
            {
                _payabilityRateProvider.RateDetermined += InitializeWith;
                // A failed determination settles on "undefined", which is saved and loaded again
                // on later launches.
                _payabilityRateProvider.RateDeterminationFailed += () => InitializeWith(DefaultVariant);
                _payabilityRateProvider.DetermineRateAsync();
            }
            else
            {
                var rate = _registryBasedVariantStorage.Load(StorageKey);
                InitializeWith(rate);
            }
        }
        public void WaitForInitialization()
        {
            if (Initialized)
            {
                return;
            }

            // Waits until InitializeWith signals; the handle is disposed once the first wait
            // returns.
            _initializationWaitHandle.WaitOne();
            _initializationWaitHandle.Dispose();
        }
        private void InitializeWith(string variant)
        {
            lock (_lock)
            {
                // Reading Variant before InitializeAsync reaches this point and throws.
                if (!_initializeAsyncWasCalled)
                {
                    throw new InvalidOperationException("Hey, dog head, listen here, call InitializeAsync before request experiment variant");
                }

                // Together with the lock, this check lets only the first of the rate event, the
                // failure event or the Variant getter set the value.
                if (Initialized)
                {
                    return;
                }
                
                _variant = variant;
                _registryBasedVariantStorage.Save(StorageKey, variant);
                _initializationWaitHandle.Set();
            }
        }
    }
}
