// Replaces part of the maker's shared framework: a notification dialog.
namespace Common.DravotoDialogs
{
    public interface INotifyDialogShower
    {
        void Show();
    }
}
