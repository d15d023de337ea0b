using System;
using Common.Tools.Web;

namespace Example
{
    /// <summary>
    /// The host's URL opener: prints the link where a host would open the browser.
    /// </summary>
    public class PrintingUrlOpener : IUrlOpener
    {
        public void OpenUrl(Uri url)
        {
            Console.WriteLine($"  [browser] {url}");
        }
    }
}
