// Stand-in for the Windows Bluetooth LE stack and the gauges (the gauges).
// Why: there is no Bluetooth radio nor any digital gauge on this machine, and the Windows API that
// BleCore uses does not exist here. The Windows types of WindowsBluetooth.cs talk to the simulated
// gauges below instead of a radio.
//
// The gauge file: the path in the environment variable DAS_BLE_DEVICES, else "ble-devices.txt"
// beside this assembly (DAS.Stubs.dll). Read once, when a gauge is first looked for. No file: no
// gauges. One gauge per line: the advertised name, then whitespace, then the MAC as six hex pairs
// separated by ':'; the MAC is the last word of the line, everything before it is the name
// (it may contain spaces). '#' starts a comment (whole line or the rest of a line); blank lines are
// skipped; a line without a valid MAC is reported on stderr and skipped. Example:
//     # name            MAC
//     Digital Tools     AA:BB:CC:DD:EE:01
//     Digital Tools     AA:BB:CC:DD:EE:02
//
// Each gauge advertises its name and MAC about once a second while it is reachable, pairs (no PIN),
// connects on the first GATT access, and speaks the gauge protocol: service 0000FEFE-0000-1000-8000-
// 00805F9B34FB, notify characteristic F001, write characteristic F002. A notification is 5 bytes:
// a big-endian IEEE float, then the unit byte (2 = mm with 3 digits live, 242 = the same recorded).
// Writes: 0xF2 -> one live reading; 0xF3 -> sync on: a recorded reading every 3 seconds (standing
// in for the operator pressing the gauge's data button); 0xF1 -> sync off. Readings are a random
// walk starting near 10.000 mm with steps of 0.01..0.05 mm either way. When the last connection to
// a gauge is closed (disconnect, dispose) its link goes down and sync stops.
// GaugeSimulator.DropLink lets a test break a link that nobody asked to close.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;

namespace DAS.Stubs.Bluetooth
{
    /// <summary>Test hooks on the simulated gauges.</summary>
    public static class GaugeSimulator
    {
        /// <summary>
        /// Breaks the link to the gauge with this MAC as a radio failure would (every handle sees
        /// ConnectionStatus Disconnected); the gauge is unreachable for the given time, then
        /// advertises and accepts connections again.
        /// </summary>
        public static void DropLink(string mac, int unreachableMilliseconds = 0)
        {
            SimulatedGauge gauge = GaugeRegistry.Find(GaugeRegistry.ParseMac(mac) ?? 0);
            if (gauge == null)
            {
                throw new ArgumentException("No simulated gauge has the MAC " + mac, nameof(mac));
            }
            gauge.DropLink(unreachableMilliseconds);
        }
    }

    internal static class GaugeRegistry
    {
        private static readonly object sync = new object();
        private static List<SimulatedGauge> gauges;

        internal static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("DAS_BLE_DEVICES");
                if (!string.IsNullOrEmpty(path))
                {
                    return path;
                }
                string dir = Path.GetDirectoryName(typeof(GaugeRegistry).Assembly.Location) ?? ".";
                return Path.Combine(dir, "ble-devices.txt");
            }
        }

        internal static IReadOnlyList<SimulatedGauge> All
        {
            get
            {
                lock (sync)
                {
                    if (gauges == null)
                    {
                        gauges = Load(FilePath);
                    }
                    return gauges;
                }
            }
        }

        internal static SimulatedGauge Find(ulong address)
        {
            return All.FirstOrDefault(g => g.Address == address);
        }

        /// <summary>"AA:BB:CC:DD:EE:FF" to 0xAABBCCDDEEFF; null when it is not a MAC.</summary>
        internal static ulong? ParseMac(string text)
        {
            string hex = (text ?? "").Replace(":", "");
            if (hex.Length != 12 || !ulong.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out ulong value))
            {
                return null;
            }
            return value;
        }

        private static List<SimulatedGauge> Load(string path)
        {
            var list = new List<SimulatedGauge>();
            if (!File.Exists(path))
            {
                return list;
            }

            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                int hash = line.IndexOf('#');
                if (hash >= 0)
                {
                    line = line.Substring(0, hash);
                }
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }

                int split = line.LastIndexOfAny(new[] { ' ', '\t' });
                string name = split < 0 ? "" : line.Substring(0, split).Trim();
                string macText = split < 0 ? line : line.Substring(split + 1);
                ulong? address = ParseMac(macText);
                if (address == null || name.Length == 0)
                {
                    Console.Error.WriteLine("{0}:{1}: not \"NAME AA:BB:CC:DD:EE:FF\", skipped", path, i + 1);
                    continue;
                }
                list.Add(new SimulatedGauge(name, address.Value));
            }
            return list;
        }
    }

    /// <summary>One simulated digital gauge.</summary>
    internal sealed class SimulatedGauge
    {
        internal static readonly Guid ServiceUuid = new Guid("0000FEFE-0000-1000-8000-00805F9B34FB");
        internal static readonly Guid NotifyUuid = new Guid("0000F001-0000-1000-8000-00805F9B34FB");
        internal static readonly Guid WriteUuid = new Guid("0000F002-0000-1000-8000-00805F9B34FB");

        private const byte LiveUnit = 2;        // mm, 3 digits
        private const byte RecordedUnit = 242;  // mm, 3 digits, recorded
        private const int SyncPeriodMilliseconds = 3000;
        private const int ReplyDelayMilliseconds = 50;

        private readonly object sync = new object();
        private readonly List<BluetoothLEDevice> handles = new List<BluetoothLEDevice>();
        private readonly List<BluetoothLEDevice> sessions = new List<BluetoothLEDevice>();
        private readonly List<GattCharacteristic> subscribers = new List<GattCharacteristic>();
        private readonly Random random;
        private bool paired;
        private Timer syncTimer;
        private double value;
        private DateTime unreachableUntil = DateTime.MinValue;

        internal SimulatedGauge(string name, ulong address)
        {
            Name = name;
            Address = address;
            string mac = string.Join(":", Enumerable.Range(0, 6).Select(i => ((address >> (40 - 8 * i)) & 0xFF).ToString("x2")));
            Id = "BluetoothLE#BluetoothLE00:00:00:00:00:00-" + mac;
            random = new Random(unchecked((int)address ^ Environment.TickCount));
            value = Math.Round(10.0 + (random.NextDouble() - 0.5) * 0.1, 3);
        }

        internal string Name { get; }

        internal ulong Address { get; }

        internal string Id { get; }

        internal bool IsReachable
        {
            get { lock (sync) { return DateTime.UtcNow >= unreachableUntil; } }
        }

        internal bool IsLinkUp
        {
            get { lock (sync) { return sessions.Count > 0; } }
        }

        internal bool IsPaired
        {
            get { lock (sync) { return paired; } }
        }

        internal DevicePairingResultStatus Pair()
        {
            lock (sync)
            {
                if (DateTime.UtcNow < unreachableUntil)
                {
                    return DevicePairingResultStatus.NotReadyToPair;
                }
                if (paired)
                {
                    return DevicePairingResultStatus.AlreadyPaired;
                }
                paired = true;
                return DevicePairingResultStatus.Paired;
            }
        }

        internal void AddHandle(BluetoothLEDevice handle)
        {
            lock (sync)
            {
                handles.Add(handle);
            }
        }

        internal void RemoveHandle(BluetoothLEDevice handle)
        {
            bool linkDown;
            lock (sync)
            {
                handles.Remove(handle);
                linkDown = CloseSessionLocked(handle);
            }
            if (linkDown)
            {
                RaiseLinkChanged();
            }
        }

        /// <summary>A handle's first GATT access: the link comes up if it was down.</summary>
        internal GattCommunicationStatus OpenSession(BluetoothLEDevice handle)
        {
            bool linkUp;
            lock (sync)
            {
                if (DateTime.UtcNow < unreachableUntil)
                {
                    return GattCommunicationStatus.Unreachable;
                }
                if (sessions.Contains(handle))
                {
                    return GattCommunicationStatus.Success;
                }
                linkUp = sessions.Count == 0;
                sessions.Add(handle);
            }
            if (linkUp)
            {
                RaiseLinkChanged();
            }
            return GattCommunicationStatus.Success;
        }

        internal bool HasSession(BluetoothLEDevice handle)
        {
            lock (sync)
            {
                return sessions.Contains(handle);
            }
        }

        internal GattCommunicationStatus Subscribe(GattCharacteristic characteristic, bool on)
        {
            lock (sync)
            {
                if (!sessions.Contains(characteristic.Service.Device))
                {
                    return GattCommunicationStatus.Unreachable;
                }
                if (characteristic.Uuid != NotifyUuid)
                {
                    return GattCommunicationStatus.ProtocolError;
                }
                subscribers.Remove(characteristic);
                if (on)
                {
                    subscribers.Add(characteristic);
                }
                return GattCommunicationStatus.Success;
            }
        }

        internal void RemoveSubscriptions(GattDeviceService service)
        {
            lock (sync)
            {
                subscribers.RemoveAll(c => c.Service == service);
            }
        }

        /// <summary>A write to a characteristic: the gauge's commands.</summary>
        internal GattCommunicationStatus Write(GattCharacteristic characteristic, byte[] data)
        {
            lock (sync)
            {
                if (!sessions.Contains(characteristic.Service.Device))
                {
                    return GattCommunicationStatus.Unreachable;
                }
                if (characteristic.Uuid != WriteUuid)
                {
                    return GattCommunicationStatus.ProtocolError;
                }

                foreach (byte command in data)
                {
                    switch (command)
                    {
                        case 0xF2:
                            Task.Delay(ReplyDelayMilliseconds).ContinueWith(_ => SendReading(LiveUnit));
                            break;
                        case 0xF3:
                            if (syncTimer == null)
                            {
                                syncTimer = new Timer(_ => SendReading(RecordedUnit), null,
                                    SyncPeriodMilliseconds, SyncPeriodMilliseconds);
                            }
                            break;
                        case 0xF1:
                            StopSyncLocked();
                            break;
                    }
                }
                return GattCommunicationStatus.Success;
            }
        }

        internal void DropLink(int unreachableMilliseconds)
        {
            lock (sync)
            {
                unreachableUntil = DateTime.UtcNow.AddMilliseconds(Math.Max(0, unreachableMilliseconds));
                sessions.Clear();
                subscribers.Clear();
                StopSyncLocked();
            }
            RaiseLinkChanged();
        }

        private bool CloseSessionLocked(BluetoothLEDevice handle)
        {
            if (!sessions.Remove(handle))
            {
                return false;
            }
            subscribers.RemoveAll(c => c.Service.Device == handle);
            if (sessions.Count > 0)
            {
                return false;
            }
            StopSyncLocked();
            return true;
        }

        private void StopSyncLocked()
        {
            syncTimer?.Dispose();
            syncTimer = null;
        }

        /// <summary>Takes the next reading of the walk and notifies every subscriber.</summary>
        private void SendReading(byte unit)
        {
            byte[] data;
            GattCharacteristic[] targets;
            lock (sync)
            {
                if (unit == RecordedUnit && syncTimer == null)
                {
                    return;
                }
                double step = 0.01 + random.NextDouble() * 0.04;
                value = Math.Round(value + (random.Next(2) == 0 ? -step : step), 3);

                byte[] number = BitConverter.GetBytes((float)value);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(number);
                }
                data = new byte[] { number[0], number[1], number[2], number[3], unit };
                targets = subscribers.ToArray();
            }
            foreach (GattCharacteristic c in targets)
            {
                c.RaiseValueChanged(data);
            }
        }

        /// <summary>Tells every handle on this gauge that its ConnectionStatus changed.</summary>
        private void RaiseLinkChanged()
        {
            BluetoothLEDevice[] targets;
            lock (sync)
            {
                targets = handles.ToArray();
            }
            foreach (BluetoothLEDevice h in targets)
            {
                ThreadPool.QueueUserWorkItem(_ => h.RaiseConnectionStatusChanged());
            }
        }
    }
}
