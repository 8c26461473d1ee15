using Xunit;

namespace Classroom
{
    public class SettingsTests
    {
        /// <summary>
        /// Job 6: the classroom configuration is read from the shipped key:value text and written
        /// back in the same form; the permission words round-trip through the settings; the XML
        /// store keeps one element per name under Root.
        /// </summary>
        [Fact]
        public void ConfigPermissionsAndXmlStoreAreReadAndWritten()
        {
            using Side device = new Side("device");
            device.Call("Device.Settings", 15100, "00-00-00-00-00-01");

            Assert.Equal("True|Server|False|600|VT_PICO|False", device.Get<string>("Settings.ReadShipped"));
            Assert.Equal(":Client\nrTeb0FY2H:True\n", device.Get<string>("Settings.Write").Replace("\r", "").TrimEnd('\n') + "\n");

            Assert.Equal("455", device.Get<string>("Settings.Permissions", 0x1C7L));
            Assert.Contains("<Jurisdiction id=\"10\">455</Jurisdiction>", device.Get<string>("Device.SettingsText"));

            string xml = device.Get<string>("Settings.Xml");
            Assert.Contains("<Teacher>t2</Teacher>", xml);
            Assert.Contains("<Lesson>l1</Lesson>", xml);
            Assert.DoesNotContain("t1", xml);
            Assert.DoesNotContain("Ignored", xml);
        }
    }
}
