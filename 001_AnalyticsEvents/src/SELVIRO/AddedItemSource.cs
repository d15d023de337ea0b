namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// Where the added item came from.
    /// </summary>
    public enum AddedItemSource
    {
        File,
        Clipboard,
        Button
    }
}
