namespace Analytics.Events.SELVIRO {
    /// <summary>
    /// Lists the ways a user can add items.
    /// </summary>
    public enum AddedItemSource {
        Toolbar,
        MainWindowButtons,
        DragAndDrop,
        Clipboard,
        CommandLine,
        FileAssociation,
        ContextMenu
    }
}
