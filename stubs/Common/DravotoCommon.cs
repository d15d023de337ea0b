// Replaces part of the maker's shared framework: its shared resource strings.
namespace Common
{
    public static class DravotoCommon
    {
        public static string OK => "OK";

        public static string ReactivateButton => "Reactivate";

        public static string ReactivateSuccessTitle => "Key reactivated";

        public static string ReactivateSuccessText => "Your key has been reactivated on this computer.";

        public static string ReactivateFailedTitle => "Reactivation failed";

        public static string ReactivateFailedText => "The key could not be reactivated. Please check the key and try again.";

        public static string MegaPackInstalledSuccessButton => "Great!";
    }
}
