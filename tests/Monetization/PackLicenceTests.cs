using Common.Tools.License;
using Monetization.Packs;
using Monetization.Services;
using Xunit;

namespace Tests.Monetization
{
    public class PackLicenceTests
    {
        [Fact]
        public void RefusedKeysInstallNothingAndTheStoredOneIsDeleted()
        {
            var machine = new MemoryLicenseStorage { Key = "MACHINE-KEY" };
            var user = new MemoryLicenseStorage { Key = "USER-KEY" };
            var storage = new BusinessLicenseStorage(machine, user);
            Assert.Equal("MACHINE-KEY", storage.Read());

            machine.Key = null;
            var pack = new GoldPack(storage, new RefusingLicenseChecker());
            Assert.False(pack.IsInstalled);
            Assert.Null(user.Key);

            var activated = false;
            pack.Activated += p => activated = true;
            new PackLicenseKeySetter(pack).SetLicenseKey("TYPED-KEY");

            Assert.False(pack.IsInstalled);
            Assert.False(activated);
            Assert.Null(storage.Read());
        }
    }
}
