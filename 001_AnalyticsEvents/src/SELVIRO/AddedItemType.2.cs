namespace Analytics.Events.SELVIRO {
    /// <summary>
    /// Unknown is the default value (0) when the item's kind is not set.
    /// </summary>
    public enum AddedItemType {
        Unknown,
        Video,
        Audio,
        Photo,
        Dvd,
        Url
    }
}
