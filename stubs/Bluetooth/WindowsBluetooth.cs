// Stand-in for the Windows Bluetooth LE stack and the gauges (the Windows API part).
// Why: BleCore is written against Windows.Devices.Bluetooth (WinRT), which does not exist under
// Mono/Linux, and there is no Bluetooth gauge here. These are the Windows types and members that
// BleCore calls, under their Windows names, and nothing more:
//   Windows.Devices.Bluetooth                         BluetoothLEDevice, BluetoothConnectionStatus
//   Windows.Devices.Bluetooth.Advertisement           BluetoothLEAdvertisementWatcher (+ filter, args)
//   Windows.Devices.Bluetooth.GenericAttributeProfile GATT services, characteristics, results
//   Windows.Devices.Enumeration                       DeviceInformation, pairing
// Behind them stand the simulated gauges of SimulatedGauges.cs (listed in a text file).

using System;
using System.Collections.Generic;
using System.Threading;
using DAS.Stubs.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Devices.Bluetooth
{
    public enum BluetoothConnectionStatus
    {
        Disconnected = 0,
        Connected = 1,
    }

    /// <summary>A handle on one Bluetooth LE device (here: one simulated gauge).</summary>
    public sealed class BluetoothLEDevice : IDisposable
    {
        private readonly SimulatedGauge gauge;
        private bool disposed;

        internal BluetoothLEDevice(SimulatedGauge gauge)
        {
            this.gauge = gauge;
            DeviceInformation = new DeviceInformation(gauge);
            gauge.AddHandle(this);
        }

        internal SimulatedGauge Gauge => gauge;

        public string DeviceId => gauge.Id;

        public string Name => gauge.Name;

        public ulong BluetoothAddress => gauge.Address;

        public DeviceInformation DeviceInformation { get; }

        /// <summary>The state of the radio link to the device (shared by all handles on it).</summary>
        public BluetoothConnectionStatus ConnectionStatus =>
            !disposed && gauge.IsLinkUp ? BluetoothConnectionStatus.Connected : BluetoothConnectionStatus.Disconnected;

        public event TypedEventHandler<BluetoothLEDevice, object> ConnectionStatusChanged;

        /// <summary>The device with this address, or null when the system does not know it.</summary>
        public static IAsyncOperation<BluetoothLEDevice> FromBluetoothAddressAsync(ulong bluetoothAddress)
        {
            // Waits a fixed 20 ms and then answers from GaugeRegistry, as the other operations
            // here wait fixed times; on Windows the time is not fixed and the answer comes from
            // the system's Bluetooth stack.
            return AsyncOperation.Run(() =>
            {
                SimulatedGauge g = GaugeRegistry.Find(bluetoothAddress);
                return g == null ? null : new BluetoothLEDevice(g);
            }, 20);
        }

        /// <summary>Connects (as Windows does on first GATT access) and looks up the service.</summary>
        public IAsyncOperation<GattDeviceServicesResult> GetGattServicesForUuidAsync(Guid serviceUuid)
        {
            return AsyncOperation.Run(() =>
            {
                if (disposed)
                {
                    throw new ObjectDisposedException(nameof(BluetoothLEDevice));
                }

                GattCommunicationStatus status = gauge.OpenSession(this);
                var services = new List<GattDeviceService>();
                if (status == GattCommunicationStatus.Success && serviceUuid == SimulatedGauge.ServiceUuid)
                {
                    services.Add(new GattDeviceService(this, serviceUuid));
                }
                return new GattDeviceServicesResult(status, services);
            }, 100);
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            ConnectionStatusChanged = null;
            gauge.RemoveHandle(this);
        }

        internal void RaiseConnectionStatusChanged()
        {
            if (!disposed)
            {
                ConnectionStatusChanged?.Invoke(this, null);
            }
        }
    }
}

namespace Windows.Devices.Bluetooth.Advertisement
{
    public enum BluetoothLEScanningMode
    {
        Passive = 0,
        Active = 1,
    }

    public sealed class BluetoothLEAdvertisement
    {
        public string LocalName { get; set; } = "";
    }

    public sealed class BluetoothLEAdvertisementFilter
    {
        public BluetoothLEAdvertisement Advertisement { get; set; } = new BluetoothLEAdvertisement();
    }

    public sealed class BluetoothLEAdvertisementReceivedEventArgs
    {
        internal BluetoothLEAdvertisementReceivedEventArgs(ulong address, string localName)
        {
            BluetoothAddress = address;
            Advertisement = new BluetoothLEAdvertisement { LocalName = localName };
        }

        public ulong BluetoothAddress { get; }

        public BluetoothLEAdvertisement Advertisement { get; }
    }

    /// <summary>Listens for advertisements: each reachable gauge advertises about once a second.</summary>
    public sealed class BluetoothLEAdvertisementWatcher
    {
        private const int AdvertisingIntervalMilliseconds = 1000;
        private readonly object sync = new object();
        private readonly object tickGate = new object();
        private Timer timer;

        /// <summary>
        /// ScanningMode is stored but never read here, so Active scanning changes nothing; on
        /// Windows, Active makes the watcher request scan responses from advertisers.
        /// </summary>
        public BluetoothLEScanningMode ScanningMode { get; set; } = BluetoothLEScanningMode.Passive;

        public BluetoothLEAdvertisementFilter AdvertisementFilter { get; set; } = new BluetoothLEAdvertisementFilter();

        public event TypedEventHandler<BluetoothLEAdvertisementWatcher, BluetoothLEAdvertisementReceivedEventArgs> Received;

        public void Start()
        {
            lock (sync)
            {
                if (timer == null)
                {
                    timer = new Timer(Tick, null, 100, AdvertisingIntervalMilliseconds);
                }
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                timer?.Dispose();
                timer = null;
            }
        }

        private void Tick(object state)
        {
            // Skip a round while the previous one is still in the handlers.
            if (!Monitor.TryEnter(tickGate))
            {
                return;
            }
            try
            {
                string wanted = AdvertisementFilter?.Advertisement?.LocalName;
                foreach (SimulatedGauge g in GaugeRegistry.All)
                {
                    lock (sync)
                    {
                        if (timer == null)
                        {
                            return;
                        }
                    }
                    if (!g.IsReachable || (!string.IsNullOrEmpty(wanted) && wanted != g.Name))
                    {
                        continue;
                    }
                    Received?.Invoke(this, new BluetoothLEAdvertisementReceivedEventArgs(g.Address, g.Name));
                }
            }
            finally
            {
                Monitor.Exit(tickGate);
            }
        }
    }
}

namespace Windows.Devices.Bluetooth.GenericAttributeProfile
{
    using Windows.Devices.Bluetooth;

    public enum GattCommunicationStatus
    {
        Success = 0,
        Unreachable = 1,
        ProtocolError = 2,
    }

    public enum GattClientCharacteristicConfigurationDescriptorValue
    {
        None = 0,
        Notify = 1,
    }

    public sealed class GattDeviceServicesResult
    {
        internal GattDeviceServicesResult(GattCommunicationStatus status, IReadOnlyList<GattDeviceService> services)
        {
            Status = status;
            Services = services;
        }

        public GattCommunicationStatus Status { get; }

        public IReadOnlyList<GattDeviceService> Services { get; }
    }

    public sealed class GattCharacteristicsResult
    {
        internal GattCharacteristicsResult(GattCommunicationStatus status, IReadOnlyList<GattCharacteristic> characteristics)
        {
            Status = status;
            Characteristics = characteristics;
        }

        public GattCommunicationStatus Status { get; }

        public IReadOnlyList<GattCharacteristic> Characteristics { get; }
    }

    /// <summary>The gauge's service FEFE: notify characteristic F001, write characteristic F002.</summary>
    public sealed class GattDeviceService : IDisposable
    {
        internal GattDeviceService(BluetoothLEDevice device, Guid uuid)
        {
            Device = device;
            Uuid = uuid;
        }

        internal BluetoothLEDevice Device { get; }

        internal bool IsDisposed { get; private set; }

        public Guid Uuid { get; }

        public IAsyncOperation<GattCharacteristicsResult> GetCharacteristicsForUuidAsync(Guid characteristicUuid)
        {
            return AsyncOperation.Run(() =>
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(nameof(GattDeviceService));
                }

                var list = new List<GattCharacteristic>();
                if (!Device.Gauge.HasSession(Device))
                {
                    return new GattCharacteristicsResult(GattCommunicationStatus.Unreachable, list);
                }
                if (characteristicUuid == SimulatedGauge.NotifyUuid || characteristicUuid == SimulatedGauge.WriteUuid)
                {
                    list.Add(new GattCharacteristic(this, characteristicUuid));
                }
                return new GattCharacteristicsResult(GattCommunicationStatus.Success, list);
            }, 20);
        }

        public void Dispose()
        {
            if (!IsDisposed)
            {
                IsDisposed = true;
                Device.Gauge.RemoveSubscriptions(this);
            }
        }
    }

    public sealed class GattCharacteristic
    {
        internal GattCharacteristic(GattDeviceService service, Guid uuid)
        {
            Service = service;
            Uuid = uuid;
        }

        internal GattDeviceService Service { get; }

        public Guid Uuid { get; }

        public event TypedEventHandler<GattCharacteristic, GattValueChangedEventArgs> ValueChanged;

        public IAsyncOperation<GattCommunicationStatus> WriteClientCharacteristicConfigurationDescriptorAsync(
            GattClientCharacteristicConfigurationDescriptorValue clientCharacteristicConfigurationDescriptorValue)
        {
            return AsyncOperation.Run(() =>
            {
                CheckService();
                return Service.Device.Gauge.Subscribe(this,
                    clientCharacteristicConfigurationDescriptorValue != GattClientCharacteristicConfigurationDescriptorValue.None);
            }, 20);
        }

        public IAsyncOperation<GattCommunicationStatus> WriteValueAsync(IBuffer value)
        {
            // The buffer is cast to the ByteBuffer made by
            // CryptographicBuffer.CreateFromByteArray, so any other IBuffer throws
            // InvalidCastException at once, before the operation starts; Windows accepts any
            // IBuffer.
            byte[] data = ((ByteBuffer)value).ToArray();
            return AsyncOperation.Run(() =>
            {
                CheckService();
                return Service.Device.Gauge.Write(this, data);
            }, 10);
        }

        internal void RaiseValueChanged(byte[] data)
        {
            ValueChanged?.Invoke(this, new GattValueChangedEventArgs(new ByteBuffer(data)));
        }

        private void CheckService()
        {
            if (Service.IsDisposed)
            {
                throw new ObjectDisposedException(nameof(GattDeviceService));
            }
        }
    }

    public sealed class GattValueChangedEventArgs
    {
        internal GattValueChangedEventArgs(IBuffer value)
        {
            CharacteristicValue = value;
        }

        public IBuffer CharacteristicValue { get; }
    }
}

namespace Windows.Devices.Enumeration
{
    public enum DevicePairingResultStatus
    {
        Paired = 0,
        NotReadyToPair = 1,
        AlreadyPaired = 3,
    }

    public sealed class DeviceInformation
    {
        internal DeviceInformation(SimulatedGauge gauge)
        {
            Pairing = new DeviceInformationPairing(gauge);
        }

        public DeviceInformationPairing Pairing { get; }
    }

    public sealed class DeviceInformationPairing
    {
        private readonly SimulatedGauge gauge;

        internal DeviceInformationPairing(SimulatedGauge gauge)
        {
            this.gauge = gauge;
        }

        public bool IsPaired => gauge.IsPaired;

        /// <summary>Pairs with the gauge (the simulated gauges ask for no PIN).</summary>
        public IAsyncOperation<DevicePairingResult> PairAsync()
        {
            return AsyncOperation.Run(() => new DevicePairingResult(gauge.Pair()), 300);
        }
    }

    public sealed class DevicePairingResult
    {
        internal DevicePairingResult(DevicePairingResultStatus status)
        {
            Status = status;
        }

        public DevicePairingResultStatus Status { get; }
    }
}
