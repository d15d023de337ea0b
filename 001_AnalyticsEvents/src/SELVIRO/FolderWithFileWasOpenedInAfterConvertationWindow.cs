/*
 * Holds an empty IEvent class, so instances carry no values beyond their type.
 */
namespace Analytics.Events.SELVIRO
{
    public class FolderWithFileWasOpenedInAfterConvertationWindow : IEvent
    {
    }
}
