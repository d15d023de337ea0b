// Replaces part of the maker's shared framework: the registry hives the code opens.
namespace Common.Tools
{
    public enum Hive
    {
        CurrentUser
    }
}
