/*
 * Checks that the loopback address counts as local and matches only itself, and that a name under
 * the reserved .invalid domain, which never resolves, is neither local nor identical even to
 * itself.
 */
using Ixvetia.Framework.Network;
using Xunit;

namespace Rennetix.Tests.Base
{
    public class NetworkToolboxTests
    {
        [Fact]
        public void LoopbackNamesAreLocalAndMatchEachOther()
        {
            Assert.True(Toolbox.IsLocalIpAddress("127.0.0.1"));
            Assert.True(Toolbox.AreIPOrHostsIdentical("127.0.0.1", "127.0.0.1"));
            Assert.False(Toolbox.AreIPOrHostsIdentical("127.0.0.1", "127.0.0.2"));
        }

        [Fact]
        public void AnUnresolvableHostIsNeitherLocalNorIdentical()
        {
            Assert.False(Toolbox.IsLocalIpAddress("no-such-host.invalid"));
            Assert.False(Toolbox.AreIPOrHostsIdentical("no-such-host.invalid", "no-such-host.invalid"));
        }
    }
}
