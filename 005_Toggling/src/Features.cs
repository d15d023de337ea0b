/*
 * Declares feature toggles. Each CommandLineBasedIncompleteFeature subclass passes its own class
 * name to the base through nameof, so renaming a class changes that string. NotOrganicConfigToggle
 * is a config toggle whose IsEnabled is fixed at construction.
 */
namespace Toggling {
    public class AbcSelviroMonetizationFeature : CommandLineBasedIncompleteFeature {
        public AbcSelviroMonetizationFeature() : base(nameof(AbcSelviroMonetizationFeature)) { }
    }

    public class DvdPackFeature : CommandLineBasedIncompleteFeature {
        public DvdPackFeature() : base(nameof(DvdPackFeature)) { }
    }

    public class NewMp3PackFeature : CommandLineBasedIncompleteFeature {
        public NewMp3PackFeature() : base(nameof(NewMp3PackFeature)) { }
    }

    /// <summary>
    /// Holds the flag given to its constructor; the get-only property cannot change afterwards.
    /// </summary>
    public class NotOrganicConfigToggle : IConfigToggle {
        public bool IsEnabled { get; }

        public NotOrganicConfigToggle(bool isEnabled) {
            IsEnabled = isEnabled;
        }
    }

    public class RemoteExperimentFeature : CommandLineBasedIncompleteFeature {
        public RemoteExperimentFeature() : base(nameof(RemoteExperimentFeature)) { }
    }

    public class ShareWithFriendsFeature : CommandLineBasedIncompleteFeature {
        public ShareWithFriendsFeature() : base(nameof(ShareWithFriendsFeature)) { }
    }

    public class SoftRemoveBrandingFeature : CommandLineBasedIncompleteFeature {
        public SoftRemoveBrandingFeature() : base(nameof(SoftRemoveBrandingFeature)) { }
    }
}
