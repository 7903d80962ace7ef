/*
 * Holds a device's ID, name, MAC address and paired flag.
 */
namespace DAS_Main.Helper
{
    public class BleDeviceInfo
    {
        public string DeviceId { get; set; }
        public string DeviceName { get; set; }
        public string MacAddress { get; set; }
        public bool IsPaired { get; set; }
    }
}
