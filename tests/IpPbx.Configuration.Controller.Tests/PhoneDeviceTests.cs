/*
 * Checks the DCF adapter's phone-device handling, where keys are addressed by user ID, MAC
 * address, key module and key index. Also checks the parser that normalises MAC addresses from
 * hex.
 */
using System.Linq;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model.Entities;
using Xunit;

namespace IpPbx.Configuration.Controller.Tests
{
    public class PhoneDeviceTests
    {
        [Fact]
        public void NewDeviceGetsAPinAndBusyLampKeysKeepTheirNumber()
        {
            var adapter = new MemDcfDataAdapter(new MemoryDatabase());
            var device = new UserDcfDevice { UserID = 5, MacAddress = "00:15:65:AA:BB:CC" };
            adapter.AddUserPhoneDevice(device);

            var stored = adapter.GetUserPhoneDevice("00:15:65:AA:BB:CC");
            // A device added without a PIN gets an eight-digit one and a default vendor type.
            Assert.Matches("^[0-9]{8}$", stored.Pin);
            Assert.Equal(VendorType.DinstarT41S, stored.VendorType);

            Assert.True(adapter.PutDcfDevicePhoneKey(5, device.MacAddress, new UserDcfPhoneKey { KeyModule = 0, KeyIndex = 3, Function = PhoneKeyFunction.DirectCallBusyLamp, Label = "x", InternalNumber = "204" }));
            adapter.PutDcfDevicePhoneKey(5, device.MacAddress, new UserDcfPhoneKey { KeyModule = 0, KeyIndex = 4, Function = PhoneKeyFunction.SpeedDial, Label = "Boss", SpeedDialIndex = 2 });

            var keys = adapter.GetDcfDevicePhoneKeys(5, device.MacAddress).OrderBy(k => k.KeyIndex).ToList();
            // The busy-lamp key was stored with "x" as its label but reads back labelled with its
            // internal number, while the speed-dial key keeps its own label.
            Assert.Equal(new[] { "204", "Boss" }, keys.Select(k => k.Label));
            Assert.Equal("204", keys[0].InternalNumber);

            Assert.True(adapter.DeleteDcfDevicePhoneKey(5, device.MacAddress, 0, 3));
            Assert.Null(adapter.GetDcfDevicePhoneKey(5, device.MacAddress, 0, 3));
            // Deleting a key stamps LastKeyModification on the device.
            Assert.NotNull(adapter.GetUserPhoneDevice(device.MacAddress).LastKeyModification);
        }

        [Theory]
        [InlineData("0015-65aa-bbcc", true, "00:15:65:aa:bb:cc")]
        [InlineData("0015", false, "")]
        public void MacAddressesAreNormalisedFromHex(string input, bool ok, string normalised)
        {
            string result;
            // "0015" is too short and fails with an empty, not null, result; valid input comes
            // back lower-case and colon-separated.
            Assert.Equal(ok, MacAddress.TryParseFromHexString(input, out result));
            Assert.Equal(normalised, result);
        }
    }
}
