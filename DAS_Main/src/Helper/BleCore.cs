/*
 * Drives one Bluetooth LE gauge through the Windows Bluetooth APIs: a watcher finds advertisers,
 * the target may be paired and connected, a GATT service is opened with a notify and a write
 * characteristic, and notifications are decoded into readings. The public scan and connect methods
 * set flags under the sync lock, and Watcher_Received reads them for each advertisement before
 * calling Pairing or ConnectAddress. ConnectDevice, serialized by connectLock, is the only place
 * that stores the link fields, and ReleaseLink is the only place that clears them. A dropped link
 * may start a cancellable ReConnect loop, and Disconnect and Dispose stop scanning, cancel
 * reconnects and release the link.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DAS_Main.Common;
using DAS_Main.Models;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.Advertisement;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Security.Cryptography;

namespace DAS_Main.Helper
{
    /// <summary>
    /// 蓝牙BLE量具的扫描、配对、连接、收发与断线重连
    /// </summary>
    public class BleCore : IDisposable
    {
        /// <summary>
        /// 状态
        /// </summary>
        public enum StatusType
        {
            /// <summary>
            /// 停止（未扫描、未连接）
            /// </summary>
            Stop,
            /// <summary>
            /// 扫描中
            /// </summary>
            Scanning,
            /// <summary>
            /// 已连接
            /// </summary>
            Connected,
        }

        /// <summary>
        /// 日志类型
        /// </summary>
        public enum MsgType
        {
            /// <summary>
            /// 一般信息
            /// </summary>
            Info,
            /// <summary>
            /// 收发的数据
            /// </summary>
            Data,
            /// <summary>
            /// 错误
            /// </summary>
            Error,
        }

        /// <summary>
        /// 重连的间隔（毫秒）
        /// </summary>
        private const int ReConnectDelay = 1000;

        /// <summary>
        /// Guards watcher, the scan flags, foundAddresses, the link fields and reConnectCts. It is
        /// never held across an await.
        /// </summary>
        private readonly object sync = new object();
        /// <summary>
        /// Lets only one ConnectDevice run at a time, so a scan-triggered connect, a reconnect and
        /// a manual Connect cannot interleave their GATT setup.
        /// </summary>
        private readonly SemaphoreSlim connectLock = new SemaphoreSlim(1, 1);
        private readonly DeviceHelper deviceHelper = new DeviceHelper();
        /// <summary>
        /// 本次扫描中已报告过的设备地址
        /// </summary>
        private readonly HashSet<ulong> foundAddresses = new HashSet<ulong>();

        /// <summary>
        /// The current watcher, where null means not scanning. Events from a replaced watcher are
        /// dropped by comparing the sender with this field.
        /// </summary>
        private BluetoothLEAdvertisementWatcher watcher;
        private BluetoothLEDevice bleDevice;
        private GattDeviceService gattService;
        private GattCharacteristic notifyCharacteristic;
        private GattCharacteristic writeCharacteristic;
        /// <summary>
        /// Source for the running reconnect loop. It is cancelled and replaced when a newer loop
        /// starts, and it is nulled by CancelReConnect.
        /// </summary>
        private CancellationTokenSource reConnectCts;
        /// <summary>
        /// 扫描到目标设备后要配对
        /// </summary>
        private bool scanPair;
        /// <summary>
        /// 扫描到目标设备后要连接
        /// </summary>
        private bool scanConnect;
        /// <summary>
        /// 扫描到的目标设备正在连接
        /// </summary>
        private bool scanConnecting;
        /// <summary>
        /// Attempts made since the last successful connect. Only ConnectDevice resets it, so a
        /// later drop carries on from the current count.
        /// </summary>
        private int reConnectCount;
        /// <summary>
        /// Volatile because the async paths read it outside the lock.
        /// </summary>
        private volatile bool disposed;

        #region 属性

        /// <summary>
        /// 设备名称，扫描时只找广播此名称的设备
        /// </summary>
        public string DeviceName { get; set; } = "";

        /// <summary>
        /// 设备MAC，如 AA:BB:CC:DD:EE:FF
        /// </summary>
        public string DeviceMac { get; set; } = "";

        /// <summary>
        /// pc端的地址（保存于设备列表）
        /// </summary>
        public string DeviceAddress { get; set; } = "";

        /// <summary>
        /// 整型的蓝牙地址
        /// </summary>
        public ulong DeviceBluetoothAddress { get; set; }

        /// <summary>
        /// 系统的设备Id
        /// </summary>
        public string DeviceId { get; set; } = "";

        /// <summary>
        /// 是否同步模式（量具按数据键时主动上传记录值）
        /// </summary>
        public bool IsSync { get; set; }

        /// <summary>
        /// 断线后自动重连
        /// </summary>
        public bool IsAutoReconnect { get; set; }

        /// <summary>
        /// 最大重连次数
        /// </summary>
        public int MaxReConnect { get; set; } = 10;

        /// <summary>
        /// 连接后关闭扫描
        /// </summary>
        public bool IsConnectedCloseScan { get; set; } = true;

        /// <summary>
        /// 是否手动断开（手动断开不重连）；Disconnect 置为 true，Connect 与 StartScanConnect 置回 false
        /// </summary>
        public bool IsManualDisconnect { get; set; }

        /// <summary>
        /// 设备有效的测点列表，如 "1,2,3"
        /// </summary>
        public string PointListStr { get; set; } = "";

        /// <summary>
        /// 服务
        /// </summary>
        public Guid GuidService { get; set; }

        /// <summary>
        /// 通知特征，订阅后接收数据
        /// </summary>
        public Guid GuidCharacteristicNotify { get; set; }

        /// <summary>
        /// 读特征（本量具与通知特征相同，数值经通知送达）
        /// </summary>
        public Guid GuidCharacteristicRead { get; set; }

        /// <summary>
        /// 写特征，用来发送指令
        /// </summary>
        public Guid GuidCharacteristicWrite { get; set; }

        /// <summary>
        /// 自动采集的次数
        /// </summary>
        public int AutoCollectionNum { get; set; }

        /// <summary>
        /// 当前状态
        /// </summary>
        public StatusType Status
        {
            get
            {
                // IsConnected is checked first, so a connected object reports Connected even while
                // a watcher is still running, as happens when IsConnectedCloseScan is false.
                if (IsConnected)
                {
                    return StatusType.Connected;
                }
                lock (sync)
                {
                    return watcher != null ? StatusType.Scanning : StatusType.Stop;
                }
            }
        }

        /// <summary>
        /// 是否已连接（链路已连且可收发）
        /// </summary>
        public bool IsConnected
        {
            get
            {
                lock (sync)
                {
                    // writeCharacteristic is stored only after notifications are subscribed, so
                    // true means the link can both send and receive.
                    return bleDevice != null && writeCharacteristic != null &&
                           bleDevice.ConnectionStatus == BluetoothConnectionStatus.Connected;
                }
            }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 扫描到设备（每次扫描每个设备报告一次）
        /// </summary>
        public event Action<BluetoothLEDevice> DeviceFound;

        /// <summary>
        /// 日志
        /// </summary>
        public event Action<MsgType, string> Log;

        /// <summary>
        /// 设备连接成功
        /// </summary>
        public event Action<BluetoothLEDevice> DeviceConnected;

        /// <summary>
        /// 收到一个可解析的读数（用 ParseValue 解析）
        /// </summary>
        public event Action<BleCore, byte[]> ValueChanged;

        /// <summary>
        /// 设备配对成功
        /// </summary>
        public event Action<BluetoothLEDevice> PairSucceeded;

        #endregion

        #region 扫描

        /// <summary>
        /// 开始扫描，找到的设备经 DeviceFound 报告
        /// </summary>
        public void StartScan()
        {
            lock (sync)
            {
                // Clearing both flags makes this scan only report devices; it never pairs or
                // connects.
                scanPair = false;
                scanConnect = false;
            }
            StartWatcher();
        }

        /// <summary>
        /// 扫描并在找到本设备（按 DeviceMac / DeviceBluetoothAddress，未设置时按名称）后配对和/或连接
        /// </summary>
        /// <param name="isPair">找到后配对</param>
        /// <param name="isConnect">找到后连接</param>
        public void StartScanConnect(bool isPair, bool isConnect)
        {
            lock (sync)
            {
                scanPair = isPair;
                scanConnect = isConnect;
            }
            // Without this, a connect started by the scan would be cancelled by the
            // IsManualDisconnect check in ConnectDevice.
            IsManualDisconnect = false;
            StartWatcher();
        }

        /// <summary>
        /// 停止扫描
        /// </summary>
        public void StopScan()
        {
            BluetoothLEAdvertisementWatcher w;
            lock (sync)
            {
                // The watcher is detached under the lock and stopped outside it. Any advertisement
                // still being delivered then fails the sender check in Watcher_Received.
                w = watcher;
                watcher = null;
                scanPair = false;
                scanConnect = false;
            }
            // Calling StopScan while not scanning does nothing and logs nothing.
            if (w == null)
            {
                return;
            }
            w.Received -= Watcher_Received;
            w.Stop();
            OnLog(MsgType.Info, "停止扫描");
        }

        /// <summary>
        /// Builds a new active-mode watcher and swaps it in, then stops the old one. Each restart
        /// therefore empties foundAddresses, and every device is reported once again.
        /// </summary>
        private void StartWatcher()
        {
            if (disposed)
            {
                return;
            }

            BluetoothLEAdvertisementWatcher old;
            var w = new BluetoothLEAdvertisementWatcher();
            w.ScanningMode = BluetoothLEScanningMode.Active;
            // An empty DeviceName sets no name filter, so every advertising device passes.
            if (!string.IsNullOrEmpty(DeviceName))
            {
                w.AdvertisementFilter.Advertisement.LocalName = DeviceName;
            }
            w.Received += Watcher_Received;
            lock (sync)
            {
                old = watcher;
                watcher = w;
                // The set is cleared in the same locked step as the swap, so the first event from
                // the new watcher sees it empty.
                foundAddresses.Clear();
            }
            if (old != null)
            {
                old.Received -= Watcher_Received;
                old.Stop();
            }
            w.Start();
            OnLog(MsgType.Info, "开始扫描 " + DeviceName);
        }

        /// <summary>
        /// Decisions are taken once under the lock and the awaits run outside it. The handler is
        /// async void, so every exception is caught and logged here.
        /// </summary>
        private async void Watcher_Received(BluetoothLEAdvertisementWatcher sender, BluetoothLEAdvertisementReceivedEventArgs args)
        {
            try
            {
                ulong address = args.BluetoothAddress;
                bool isNew, isTarget, pair, connect;
                lock (sync)
                {
                    if (sender != watcher)
                    {
                        return;
                    }
                    // HashSet.Add returns false for an address already seen in this scan, which
                    // limits DeviceFound to once per device per scan.
                    isNew = foundAddresses.Add(address);
                    isTarget = (scanPair || scanConnect) && IsTarget(address);
                    pair = isTarget && scanPair;
                    // scanConnecting and the bleDevice null check let only one advertisement start
                    // a connect. Repeated advertisements seen during a connect are skipped.
                    connect = isTarget && scanConnect && !scanConnecting && bleDevice == null;
                    if (pair)
                    {
                        // The flag is cleared before the await, so pairing is tried once per
                        // StartScanConnect and a failure is not retried by later advertisements.
                        scanPair = false;
                    }
                    if (connect)
                    {
                        scanConnecting = true;
                    }
                }

                if (isNew)
                {
                    BluetoothLEDevice device = await BluetoothLEDevice.FromBluetoothAddressAsync(address);
                    if (device != null)
                    {
                        OnLog(MsgType.Info, "找到设备 " + device.Name + " " + address.BluetoothAddressToMacString());
                        DeviceFound?.Invoke(device);
                    }
                }

                if (pair)
                {
                    await Pairing(address);
                }

                if (connect)
                {
                    bool ok;
                    try
                    {
                        ok = await ConnectAddress(address);
                    }
                    finally
                    {
                        // The reset sits in finally so that even an exception lets a later
                        // advertisement try again.
                        lock (sync)
                        {
                            scanConnecting = false;
                        }
                    }
                    // On failure scanConnect stays set and bleDevice has been released, so the
                    // next advertisement from the target retries the connect.
                    if (ok)
                    {
                        lock (sync)
                        {
                            scanConnect = false;
                        }
                        if (IsConnectedCloseScan)
                        {
                            StopScan();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                OnLog(MsgType.Error, "扫描处理出错：" + e.Message);
            }
        }

        /// <summary>
        /// 是否本设备：有地址按地址，否则按名称（广播已按名称过滤）
        /// </summary>
        private bool IsTarget(ulong address)
        {
            // For example, with DeviceBluetoothAddress 0 and DeviceMac empty, own is 0 and any
            // advertiser counts, relying on the name filter set in StartWatcher.
            ulong own = OwnAddress();
            return own == 0 || own == address;
        }

        private ulong OwnAddress()
        {
            // The numeric address takes precedence over DeviceMac, and ConnectDevice overwrites it
            // after every successful connect.
            if (DeviceBluetoothAddress != 0)
            {
                return DeviceBluetoothAddress;
            }
            return string.IsNullOrEmpty(DeviceMac) ? 0 : DeviceMac.MacStringToBluetoothAddress();
        }

        #endregion

        #region 配对

        /// <summary>
        /// 配对设备，成功（或已配对）时触发 PairSucceeded
        /// </summary>
        /// <param name="bluetoothAddress">整型的蓝牙地址</param>
        public async Task<bool> Pairing(ulong bluetoothAddress)
        {
            try
            {
                BluetoothLEDevice device = await BluetoothLEDevice.FromBluetoothAddressAsync(bluetoothAddress);
                if (device == null)
                {
                    OnLog(MsgType.Error, "配对失败，找不到设备 " + bluetoothAddress.BluetoothAddressToMacString());
                    return false;
                }

                DeviceInformationPairing pairing = device.DeviceInformation.Pairing;
                // An already-paired device skips PairAsync, but PairSucceeded is still raised.
                if (!pairing.IsPaired)
                {
                    DevicePairingResult result = await pairing.PairAsync();
                    // AlreadyPaired is accepted as success along with Paired.
                    if (result.Status != DevicePairingResultStatus.Paired &&
                        result.Status != DevicePairingResultStatus.AlreadyPaired)
                    {
                        OnLog(MsgType.Error, "配对失败：" + result.Status);
                        return false;
                    }
                }

                OnLog(MsgType.Info, "配对成功 " + device.Name + " " + bluetoothAddress.BluetoothAddressToMacString());
                PairSucceeded?.Invoke(device);
                return true;
            }
            catch (Exception e)
            {
                OnLog(MsgType.Error, "配对出错：" + e.Message);
                return false;
            }
        }

        #endregion

        #region 连接

        /// <summary>
        /// 按地址连接设备
        /// </summary>
        /// <param name="mac">设备MAC，可为空</param>
        /// <param name="id">系统的设备Id（调用者都给了地址，不用它）</param>
        /// <param name="address">整型的蓝牙地址</param>
        public async Task<bool> Connect(string mac, string id, ulong address)
        {
            // An explicit connect clears the manual flag and cancels any background retry so the
            // two cannot race. The id argument is not used.
            IsManualDisconnect = false;
            CancelReConnect();

            if (!string.IsNullOrEmpty(mac))
            {
                DeviceMac = mac;
            }
            return await ConnectAddress(address);
        }

        /// <summary>
        /// 按 DeviceMac（或 DeviceBluetoothAddress）连接本设备
        /// </summary>
        /// <param name="isScan">连接不上（设备不在范围内）时扫描，找到后再连接</param>
        public async Task<bool> ConnectByMac(bool isScan)
        {
            ulong address = OwnAddress();
            // An address of 0 makes no attempt. With isScan the fallback scan then matches by name
            // only, because IsTarget accepts any address when its own address is 0.
            bool ok = address != 0 && await Connect("", DeviceId, address);
            if (!ok && isScan && !disposed)
            {
                StartScanConnect(false, true);
            }
            return ok;
        }

        /// <summary>
        /// Turns a failed lookup or any exception into a logged false.
        /// </summary>
        private async Task<bool> ConnectAddress(ulong address)
        {
            try
            {
                BluetoothLEDevice device = await BluetoothLEDevice.FromBluetoothAddressAsync(address);
                if (device == null)
                {
                    OnLog(MsgType.Error, "连接失败，找不到设备 " + address.BluetoothAddressToMacString());
                    return false;
                }
                return await ConnectDevice(device);
            }
            catch (Exception e)
            {
                OnLog(MsgType.Error, "连接出错：" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 取服务和特征、订阅通知；成功时触发 DeviceConnected。device 归本对象所有
        /// </summary>
        private async Task<bool> ConnectDevice(BluetoothLEDevice device)
        {
            GattDeviceService service = null;
            bool ok = false;
            await connectLock.WaitAsync();
            try
            {
                if (disposed)
                {
                    return false;
                }
                lock (sync)
                {
                    // The early return leaves ok false, so finally disposes the newly obtained
                    // device object and keeps the stored one. DeviceConnected is not raised again.
                    if (bleDevice != null && bleDevice.BluetoothAddress == device.BluetoothAddress &&
                        writeCharacteristic != null &&
                        bleDevice.ConnectionStatus == BluetoothConnectionStatus.Connected)
                    {
                        return true; // 已连接此设备
                    }
                }
                // ReleaseLink unhooks ConnectionStatusChanged before disposing, so dropping the
                // old link here does not trigger a reconnect.
                ReleaseLink();
                OnLog(MsgType.Info, "正在连接 " + device.Name + " " + device.BluetoothAddress.BluetoothAddressToMacString());

                GattDeviceServicesResult services = await device.GetGattServicesForUuidAsync(GuidService);
                if (services.Status != GattCommunicationStatus.Success || services.Services.Count == 0)
                {
                    OnLog(MsgType.Error, "连接失败，找不到服务 " + GuidService + "：" + services.Status);
                    return false;
                }
                // Only the first matching service is used, and GetCharacteristic likewise takes
                // the first match.
                service = services.Services[0];

                GattCharacteristic notify = await GetCharacteristic(service, GuidCharacteristicNotify);
                GattCharacteristic write = await GetCharacteristic(service, GuidCharacteristicWrite);
                if (notify == null || write == null)
                {
                    return false;
                }

                // Notifications are enabled through the client configuration descriptor before any
                // handler is attached.
                GattCommunicationStatus status = await notify.WriteClientCharacteristicConfigurationDescriptorAsync(
                    GattClientCharacteristicConfigurationDescriptorValue.Notify);
                if (status != GattCommunicationStatus.Success)
                {
                    OnLog(MsgType.Error, "连接失败，订阅通知失败：" + status);
                    return false;
                }

                // This check comes after the last await, so a Disconnect or Dispose made during
                // setup wins and finally disposes the device.
                if (disposed || IsManualDisconnect)
                {
                    OnLog(MsgType.Info, "连接已取消");
                    return false;
                }

                notify.ValueChanged += Characteristic_ValueChanged;
                device.ConnectionStatusChanged += Device_ConnectionStatusChanged;
                lock (sync)
                {
                    // The link is stored before the status check so that ReleaseLink can unhook
                    // and dispose it if it has already dropped.
                    bleDevice = device;
                    gattService = service;
                    notifyCharacteristic = notify;
                    writeCharacteristic = write;
                }
                if (device.ConnectionStatus != BluetoothConnectionStatus.Connected)
                {
                    OnLog(MsgType.Error, "连接失败，链路已断开");
                    ReleaseLink();
                    return false;
                }

                // Saving the address and id means later OwnAddress calls and reconnects target
                // exactly this device.
                DeviceBluetoothAddress = device.BluetoothAddress;
                DeviceId = device.DeviceId;
                if (string.IsNullOrEmpty(DeviceMac))
                {
                    DeviceMac = device.BluetoothAddress.BluetoothAddressToMacString();
                }
                reConnectCount = 0;
                ok = true;
            }
            catch (Exception e)
            {
                OnLog(MsgType.Error, "连接出错：" + e.Message);
                ReleaseLink();
                return false;
            }
            finally
            {
                // On any failure the service and device are disposed unless they are still the
                // stored link. The semaphore is released on every path.
                if (!ok)
                {
                    bool owned;
                    lock (sync)
                    {
                        owned = bleDevice == device;
                    }
                    if (!owned)
                    {
                        service?.Dispose();
                        device.Dispose();
                    }
                }
                connectLock.Release();
            }

            // Raised after connectLock is released, so a handler can call the connect methods
            // without waiting on the lock.
            OnLog(MsgType.Info, "连接成功 " + DeviceMac);
            DeviceConnected?.Invoke(device);
            return true;
        }

        /// <summary>
        /// Returns null after logging when the lookup fails or finds no match.
        /// </summary>
        private async Task<GattCharacteristic> GetCharacteristic(GattDeviceService service, Guid uuid)
        {
            GattCharacteristicsResult result = await service.GetCharacteristicsForUuidAsync(uuid);
            if (result.Status != GattCommunicationStatus.Success || result.Characteristics.Count == 0)
            {
                OnLog(MsgType.Error, "连接失败，找不到特征 " + uuid + "：" + result.Status);
                return null;
            }
            return result.Characteristics[0];
        }

        /// <summary>
        /// 链路状态改变：非手动的断线在 IsAutoReconnect 时重连，最多 MaxReConnect 次
        /// </summary>
        private void Device_ConnectionStatusChanged(BluetoothLEDevice sender, object args)
        {
            ulong address;
            lock (sync)
            {
                // Events from an older device object, and changes back to Connected, are ignored.
                if (sender != bleDevice || sender.ConnectionStatus == BluetoothConnectionStatus.Connected)
                {
                    return;
                }
                address = sender.BluetoothAddress;
            }

            OnLog(MsgType.Info, "连接断开 " + DeviceMac);
            // The link is released on every drop, even when no reconnect follows.
            ReleaseLink();

            if (disposed || IsManualDisconnect || !IsAutoReconnect)
            {
                return;
            }

            // Cancelling the previous source before storing the new one leaves at most one
            // reconnect loop running.
            var cts = new CancellationTokenSource();
            lock (sync)
            {
                reConnectCts?.Cancel();
                reConnectCts = cts;
            }
            Task.Run(() => ReConnect(address, cts));
        }

        /// <summary>
        /// Each attempt counts before its 1000 ms delay. For example, with MaxReConnect 10 and the
        /// counter at 0, attempts 1 to 10 run and the eleventh pass logs and stops. A success exits
        /// through ConnectDevice's reset.
        /// </summary>
        private async Task ReConnect(ulong address, CancellationTokenSource cts)
        {
            try
            {
                while (!cts.IsCancellationRequested && !disposed && IsAutoReconnect && !IsManualDisconnect)
                {
                    if (reConnectCount >= MaxReConnect)
                    {
                        OnLog(MsgType.Error, "已重连 " + reConnectCount + " 次，不再重连");
                        return;
                    }
                    reConnectCount++;
                    // Cancelling during the delay throws OperationCanceledException, which ends
                    // the loop quietly.
                    await Task.Delay(ReConnectDelay, cts.Token);
                    OnLog(MsgType.Info, "第 " + reConnectCount + " 次重连 " + DeviceMac);
                    if (await ConnectAddress(address))
                    {
                        return;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                lock (sync)
                {
                    // The field is cleared only if it still holds this loop's source, so a newer
                    // loop's source is not lost.
                    if (reConnectCts == cts)
                    {
                        reConnectCts = null;
                    }
                }
            }
        }

        private void CancelReConnect()
        {
            lock (sync)
            {
                reConnectCts?.Cancel();
                reConnectCts = null;
            }
        }

        /// <summary>
        /// 退订并释放服务和设备（不触发重连）
        /// </summary>
        private void ReleaseLink()
        {
            BluetoothLEDevice device;
            GattDeviceService service;
            GattCharacteristic notify;
            // The fields are nulled under the lock first, so IsConnected turns false at once and a
            // second caller finds nothing left to release.
            lock (sync)
            {
                device = bleDevice;
                service = gattService;
                notify = notifyCharacteristic;
                bleDevice = null;
                gattService = null;
                notifyCharacteristic = null;
                writeCharacteristic = null;
            }
            if (notify != null)
            {
                notify.ValueChanged -= Characteristic_ValueChanged;
            }
            if (device != null)
            {
                device.ConnectionStatusChanged -= Device_ConnectionStatusChanged;
            }
            service?.Dispose();
            device?.Dispose();
        }

        /// <summary>
        /// 手动断开连接（不重连），并停止扫描
        /// </summary>
        public void Disconnect()
        {
            // The manual flag is set first so that a connect still in setup or a pending status
            // event does not start a reconnect.
            IsManualDisconnect = true;
            CancelReConnect();
            StopScan();
            bool wasLinked;
            lock (sync)
            {
                wasLinked = bleDevice != null;
            }
            ReleaseLink();
            if (wasLinked)
            {
                OnLog(MsgType.Info, "已断开 " + DeviceMac);
            }
        }

        #endregion

        #region 收发

        /// <summary>
        /// 写入指令（写特征），如 0xF2 读一次实时值，0xF3 开同步，0xF1 关同步
        /// </summary>
        /// <param name="data">指令字节</param>
        public async Task<bool> Write(byte[] data)
        {
            GattCharacteristic characteristic;
            lock (sync)
            {
                // A snapshot is taken so a concurrent ReleaseLink cannot null the characteristic
                // mid-call. A null snapshot means not connected, and the call returns false.
                characteristic = writeCharacteristic;
            }
            if (characteristic == null)
            {
                OnLog(MsgType.Error, "未连接，无法写入 " + DeviceMac);
                return false;
            }
            try
            {
                GattCommunicationStatus status = await characteristic.WriteValueAsync(CryptographicBuffer.CreateFromByteArray(data));
                if (status != GattCommunicationStatus.Success)
                {
                    OnLog(MsgType.Error, "写入失败：" + status);
                    return false;
                }
                OnLog(MsgType.Data, "写入 " + CommonHelper.byteToHexStr(data));
                return true;
            }
            catch (Exception e)
            {
                OnLog(MsgType.Error, "写入出错：" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// 收到通知：可解析的读数触发 ValueChanged，不可解析的只记日志
        /// </summary>
        private void Characteristic_ValueChanged(GattCharacteristic sender, GattValueChangedEventArgs args)
        {
            CryptographicBuffer.CopyToByteArray(args.CharacteristicValue, out byte[] data);
            OnLog(MsgType.Data, "收到 " + CommonHelper.byteToHexStr(data));
            // ParseValue already logs the reason for a bad frame, so ValueChanged only sees 5-byte
            // frames with a known unit. Subscribers call ParseValue again to get the value.
            if (ParseValue(data) == null)
            {
                return;
            }
            try
            {
                ValueChanged?.Invoke(this, data);
            }
            catch (Exception e)
            {
                // 断开前已在途的读数可能遇到正在关闭的窗口，不能让收数据的线程出错
                OnLog(MsgType.Error, "处理读数出错：" + e.Message);
            }
        }

        /// <summary>
        /// 解析读数：4字节大端浮点数 + 1字节单位（0~8 实时值，240~248 记录值）；不能解析时记日志并返回null
        /// </summary>
        /// <param name="data">通知的5个字节</param>
        public TermaValue ParseValue(byte[] data)
        {
            // Bytes 0 to 3 become a float through ByteArraysToSingle, and byte 4 selects the unit
            // and digit count through GetUnitBit.
            if (data == null || data.Length != 5)
            {
                OnLog(MsgType.Error, "数据长度不对：" + CommonHelper.byteToHexStr(data));
                return null;
            }

            UnitDigitStatus unit = deviceHelper.GetUnitBit(data[4]);
            // A null result means GetUnitBit does not recognise the unit byte.
            if (unit == null)
            {
                OnLog(MsgType.Error, "未知的单位：" + CommonHelper.byteToHexStr(data));
                return null;
            }

            decimal val;
            try
            {
                // The value is rounded to the unit's digit count, for example 12.3456 with 2
                // digits gives 12.35. Convert.ToDecimal throws OverflowException for NaN, infinity
                // or a value beyond decimal's range.
                val = Convert.ToDecimal(Math.Round(deviceHelper.ByteArraysToSingle(data, 0), unit.Digit));
            }
            catch (OverflowException)
            {
                OnLog(MsgType.Error, "数值异常：" + CommonHelper.byteToHexStr(data)); // NaN、无穷大或超出范围
                return null;
            }

            return new TermaValue
            {
                Val = val,
                Unit = unit.Unit,
                Digit = unit.Digit,
                Saved = unit.Status,
            };
        }

        /// <summary>
        /// 自动采集次数清零
        /// </summary>
        public void ClearAutoCollectionNum()
        {
            // Nothing in this class increments the counter; only this reset writes it.
            AutoCollectionNum = 0;
        }

        #endregion

        private void OnLog(MsgType type, string msg)
        {
            try
            {
                // Listener exceptions are swallowed so that logging never breaks a scan, connect
                // or receive thread.
                Log?.Invoke(type, msg);
            }
            catch (Exception)
            {
                // 调用者的窗口可能正在关闭，日志不能让扫描或连接的线程出错
            }
        }

        /// <summary>
        /// 释放：停止扫描、断开连接、不再重连
        /// </summary>
        public void Dispose()
        {
            // Dispose is idempotent. The flag is set before Disconnect so StartWatcher,
            // ConnectDevice, ReConnect and ConnectByMac see it and stop.
            if (disposed)
            {
                return;
            }
            disposed = true;
            Disconnect();
        }
    }
}
