// Replaces part of the maker's shared framework: URL encoding of query values.
namespace Common.Tools.Utils
{
    public static class HttpUtility
    {
        public static string UrlEncode(string value)
        {
            return System.Web.HttpUtility.UrlEncode(value);
        }
    }
}
