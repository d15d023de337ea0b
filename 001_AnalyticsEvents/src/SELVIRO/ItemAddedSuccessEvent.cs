/*
 * Pairs an AddedItemSource with an AddedItemType in an immutable event, and adds extension methods
 * that turn each enum value into a fixed readable label. The two converters handle unlisted values
 * differently, so code that formats a source must pass only one of its seven named members.
 */
using System;

namespace Analytics.Events.SELVIRO
{
    public class ItemAddedSuccessEvent : IEvent
    {
        public ItemAddedSuccessEvent(AddedItemSource source, AddedItemType type)
        {
            Source = source;
            Type = type;
        }

        public AddedItemSource Source { get; }

        public AddedItemType Type { get; }
    }

    public static class AddedItemSourceExtensions
    {
        /// <summary>
        /// Each of the seven named sources maps to its own label. Any other value, such as an
        /// out-of-range integer cast to the enum, throws ArgumentOutOfRangeException instead of
        /// returning text.
        /// </summary>
        public static string ToAnalyticsString(this AddedItemSource source)
        {
            switch (source)
            {
                case AddedItemSource.Toolbar:
                    return "From toolbar";
                case AddedItemSource.MainWindowButtons:
                    return "From main window buttons";
                case AddedItemSource.DragAndDrop:
                    return "From drag and drop";
                case AddedItemSource.Clipboard:
                    return "From clipboard";
                case AddedItemSource.CommandLine:
                    return "From command line";
                case AddedItemSource.FileAssociation:
                    return "From file association";
                case AddedItemSource.ContextMenu:
                    return "From context menu";
                default:
                    throw new ArgumentOutOfRangeException(nameof(source), source, null);
            }
        }
    }

    public static class AddedItemTypeExtensions
    {
        /// <summary>
        /// The five named types map to labels, with Dvd and Url upper-cased as "DVD" and "URL".
        /// Every other value falls through to "Unknown", so this converter never throws.
        /// </summary>
        public static string ToAnalyticsString(this AddedItemType type)
        {
            switch (type)
            {
                case AddedItemType.Video:
                    return "Video";
                case AddedItemType.Audio:
                    return "Audio";
                case AddedItemType.Photo:
                    return "Photo";
                case AddedItemType.Dvd:
                    return "DVD";
                case AddedItemType.Url:
                    return "URL";
                default:
                    return "Unknown";
            }
        }
    }
}
