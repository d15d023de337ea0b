namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// Whether the added item was a URL or a file, or which kind of media it was.
    /// Unknown is the default value (0) when the item's kind is not set.
    /// </summary>
    public enum AddedItemType
    {
        Unknown,
        Video,
        Audio,
        Photo,
        Dvd,
        Url,
        File
    }
}
