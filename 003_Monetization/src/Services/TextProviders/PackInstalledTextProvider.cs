/*
 * Builds the pack installed window texts for one named pack by filling a placeholder in the title
 * and text resources.
 */
using System;
using Common;

namespace Monetization.Services.TextProviders
{
    public class PackInstalledTextProvider : IPackInstalledTextProvider
    {
        public PackInstalledTextProvider(string packName)
        {
            // Every %PackName% is replaced; for packName "Web", each occurrence in the title and
            // text becomes Web.
            PackInstalledWindowTitle = Resources.Monetization.PackInstalledWindowTitle.Replace("%PackName%", packName);

            PackInstalledWindowText = Resources.Monetization.PackInstalledWindowText.Replace("%PackName%", packName);

            PackInstalledButtonText = DravotoCommon.OK;
        }

        public string PackInstalledWindowTitle { get; private set; }
        public string PackInstalledWindowText { get; private set; }
        public string PackInstalledButtonText { get; private set; }
    }
}
