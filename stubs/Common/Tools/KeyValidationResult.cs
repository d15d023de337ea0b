// Replaces part of the maker's shared framework: the result of a licence key check, with only
// the members the parts read.
namespace Common.Tools
{
    public class KeyValidationResult
    {
        public KeyValidationResult(bool valid, bool alreadyActivated, string key,
            bool hasAlreadyInstalledOnCurrentPc, bool hasAlreadyBeenActivated, bool expired)
        {
            IsKeyValid = valid;
            IsKeyBlackListed = alreadyActivated;
            Key = key;
            IsKeyActivatedOnThisPc = hasAlreadyInstalledOnCurrentPc;
            IsKeyActivatedOnOtherPc = hasAlreadyBeenActivated;
            IsKeyExpired = expired;
        }

        public string Key { get; }

        public bool IsKeyValid { get; }

        public bool IsKeyBlackListed { get; }

        public bool IsKeyActivatedOnOtherPc { get; }

        public bool IsKeyActivatedOnThisPc { get; set; }

        public bool IsKeyExpired { get; }

        /// <summary>
        /// The user typed an email address where the key belongs.
        /// </summary>
        public bool IsMail => !string.IsNullOrEmpty(Key) && Key.Contains("@");

        /// <summary>
        /// A key held by another PC can be moved to this one.
        /// </summary>
        public bool CanReactivate => IsKeyActivatedOnOtherPc;
    }
}
