// Replaces part of the maker's shared framework: the host hands in what opens a link (the browser).
using System;

namespace Common.Tools.Web
{
    public interface IUrlOpener
    {
        void OpenUrl(Uri url);
    }
}
