/*
 * Tests the edges of ProjectCheck: an octet of 256 fails, ports 0 and 65536 sit just outside 1 to
 * 65535, and non-numeric text fails.
 */
using WebGate.Utility;
using Xunit;

namespace WebGate.Tests
{
    public class ProjectCheckTests
    {
        [Fact]
        public void TargetAddressChecksAcceptOnlyIpv4AndPortRange()
        {
            Assert.True(ProjectCheck.IpCheck("192.168.0.1"));
            Assert.False(ProjectCheck.IpCheck("192.168.0.256"));
            Assert.True(ProjectCheck.PortCheck("8080"));
            Assert.False(ProjectCheck.PortCheck("0"));
            Assert.False(ProjectCheck.PortCheck("65536"));
            Assert.False(ProjectCheck.PortCheck("http"));
        }
    }
}
