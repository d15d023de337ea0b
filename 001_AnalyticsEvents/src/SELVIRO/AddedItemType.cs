namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// Whether the added item was a URL or a file.
    /// </summary>
    public enum AddedItemType
    {
        Url,
        File
    }
}
