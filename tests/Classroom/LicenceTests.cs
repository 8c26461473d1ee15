using System.Net;
using LicenceServer;
using Xunit;

namespace Classroom
{
    public class LicenceTests
    {
        /// <summary>
        /// Job 8: the licence client, pointed at this machine through its address dialog,
        /// connects to the licence-server stand-in and is refused; it can't read the answers, as
        /// its key strPW is not in the source (GetBytes(null) ends its receive thread), and it
        /// stays locked.
        /// </summary>
        [Fact]
        public void LicenceClientIsRefusedAndStaysLocked()
        {
            using RefusingLicenceServer server = new RefusingLicenceServer(IPAddress.Loopback, 0);
            using Side lab = new Side("lab");
            lab.Call("Licence.AddressDialog", "127.0.0.1", server.Port);
            Assert.True(Side.Until(() => server.Connections >= 1, 10000, lab));
            Assert.True(Side.Until(() => lab.Get<string>("Licence.Failed").Contains("ArgumentNullException"), 10000, lab));
            Assert.Contains("at TcpClient_S.SocketReceiveLoop()", lab.Get<string>("Licence.Failed"));
            Assert.False(lab.Get<bool>("Licence.Unlocked"));
        }

        /// <summary>
        /// Job 8: the serial-number activation sends the entered serial number and e-mail to the
        /// stand-in, which refuses; the dialog shows the refusal and nothing is unlocked.
        /// </summary>
        [Fact]
        public void SerialNumberActivationIsRefusedAndShowsIt()
        {
            using RefusingLicenceServer server = new RefusingLicenceServer(IPAddress.Loopback, 0);
            using Side lab = new Side("lab");
            lab.Call("Licence.SerialDialog", "127.0.0.1", server.Port, "1234567890123456", "user@school.example");
            Assert.True(Side.Until(() => lab.Get<string>("Licence.Notes") == _SN_User_Setting_S.textJC, 10000, lab));
            Assert.Equal("SN:1234567890123456;EMAIL:user@school.example", server.LastRequest);
            Assert.False(lab.Get<bool>("Licence.Unlocked"));
        }
    }
}
