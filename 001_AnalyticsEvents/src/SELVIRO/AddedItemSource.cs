namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// Where the added item came from.
    /// Lists the ways a user can add items.
    /// </summary>
    public enum AddedItemSource
    {
        File,
        Clipboard,
        Button,
        Toolbar,
        MainWindowButtons,
        DragAndDrop,
        CommandLine,
        FileAssociation,
        ContextMenu
    }
}
