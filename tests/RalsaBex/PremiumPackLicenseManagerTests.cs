/*
 * Checks how `PremiumPackLicenseManager.EnsureLicenseIsValid` reacts to keys the checker refuses.
 * The test doubles record what the manager does: `Options` keeps the key, the premium-pack flag
 * and a count of registry writes. `StatisticsCollector` counts messages, and the activation
 * callback counts into `_activations`. An active pack with a refused key is deactivated and
 * reported once. A blacklisted key, or one activated on another PC, is replaced by a new
 * 32-character hex key and written once. A pack that was never active causes no report, and the
 * manager does not check the key again on a second call.
 */
using System;
using Common.Statistics;
using Common.Tools;
using Common.Tools.License;
using RalsaBex;
using Xunit;

namespace Tests.RalsaBex
{
    public class PremiumPackLicenseManagerTests
    {
        /// <summary>
        /// A fixed 32-character hex key lets the tests tell whether it was kept or replaced.
        /// </summary>
        private readonly Options _options = new Options { LicenseKey = "0123456789ABCDEF0123456789ABCDEF" };
        private readonly StatisticsCollector _statisticsCollector = new StatisticsCollector();
        /// <summary>
        /// Counts calls of the activation callback passed at construction. The refused-key test
        /// expects zero.
        /// </summary>
        private int _activations;

        private PremiumPackLicenseManager CreateManager(ILicenseChecker licenseChecker)
        {
            return new PremiumPackLicenseManager(_options, licenseChecker, _statisticsCollector, () => _activations++);
        }

        [Fact]
        public void ActivePackWhoseKeyIsRefusedIsDeactivatedAndReportsUninstall()
        {
            _options.PremiumPackActivated = true;

            var isValid = CreateManager(new RefusingLicenseChecker()).EnsureLicenseIsValid();

            Assert.False(isValid);
            Assert.False(_options.PremiumPackActivated);
            // Exactly one statistics message is sent, and the key is left as it was.
            Assert.Equal(1, _statisticsCollector.Messages);
            Assert.Equal(0, _activations);
            Assert.Equal("0123456789ABCDEF0123456789ABCDEF", _options.LicenseKey);
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void BlacklistedOrElsewhereActivatedKeyIsReplacedAndFlagCleared(bool blackListed, bool activatedOnOtherPc)
        {
            _options.PremiumPackActivated = true;
            // Each case sets exactly one refusal reason, and both lead to a replaced key.
            var checker = new LicenseChecker(blackListed, activatedOnOtherPc);

            Assert.False(CreateManager(checker).EnsureLicenseIsValid());

            Assert.Equal("0123456789ABCDEF0123456789ABCDEF", checker.CheckedKey);
            // The replacement has the same form as the original key: 32 uppercase hex characters.
            Assert.Matches("^[0-9A-F]{32}$", _options.LicenseKey);
            Assert.NotEqual(checker.CheckedKey, _options.LicenseKey);
            // The new key is written to the registry once.
            Assert.Equal(1, _options.Writes);
            Assert.False(_options.PremiumPackActivated);
        }

        [Fact]
        public void KeyThatWasNeverActiveSendsNothingAndIsCheckedOnce()
        {
            var checker = new LicenseChecker(false, false);
            var manager = CreateManager(checker);

            Assert.False(manager.EnsureLicenseIsValid());
            Assert.False(manager.EnsureLicenseIsValid());

            Assert.Equal(1, checker.Checks);
            // The pack was never active, so nothing is reported.
            Assert.Equal(0, _statisticsCollector.Messages);
            Assert.False(_options.PremiumPackActivated);
        }

        private class Options : IOptions
        {
            public string LicenseKey { get; set; }
            public bool PremiumPackActivated { get; set; }
            public int Writes { get; private set; }
            /// <summary>
            /// Counts writes, so a test can assert how many times the manager saved its options.
            /// </summary>
            public void WriteToRegistry() => Writes++;
        }

        private class StatisticsCollector : IStatisticsCollector
        {
            public int Messages { get; private set; }
            /// <summary>
            /// Counts calls instead of sending anything.
            /// </summary>
            public void SendMessage() => Messages++;
        }

        /// <summary>Refuses every key, as blacklisted or activated on another PC when told so.</summary>
        private class LicenseChecker : ILicenseChecker
        {
            private readonly bool _blackListed;
            private readonly bool _activatedOnOtherPc;

            public LicenseChecker(bool blackListed, bool activatedOnOtherPc)
            {
                _blackListed = blackListed;
                _activatedOnOtherPc = activatedOnOtherPc;
            }

            /// <summary>
            /// Empty accessors drop subscriptions, so `LicenseInvalid` never fires in these tests.
            /// </summary>
            public event EventHandler LicenseInvalid { add { } remove { } }
            public int Checks { get; private set; }
            public string CheckedKey { get; private set; }

            /// <summary>
            /// Records each call and the key checked, so tests can compare the old key with the one
            /// the manager stores afterwards.
            /// </summary>
            public KeyValidationResult CheckKey(string key, bool allowedToActivateAnyUiVersion)
            {
                Checks++;
                CheckedKey = key;
                // The constructor's two flags fill the second and fifth arguments, and the
                // remaining flags are false.
                return new KeyValidationResult(false, _blackListed, key, false, _activatedOnOtherPc, false);
            }
        }
    }
}
