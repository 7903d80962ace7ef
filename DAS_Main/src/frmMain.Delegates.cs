/*
 * Declares the delegate types that frmMain uses, grouped by area: Bluetooth device list changes,
 * data monitoring, alert sounds and popups, config saving, charts, data collection and the
 * right-side panel's list refresh.
 */
using DAS_Models;
using System.Collections.Concurrent;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Windows.Devices.Bluetooth;
using Windows.Devices.Bluetooth.GenericAttributeProfile;
using Windows.Devices.Enumeration;
using Windows.Storage.Streams;

namespace DAS_Main
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /* 藍牙：裝置新增刪除修改 */
        public delegate void BleDeviceAddNewDelegate(BleDeviceList row);
        public delegate void BleDeviceModifyDelegate(BleDeviceList row);
        /// <summary>
        /// A deleted device is identified only by its MAC string, not by a full row.
        /// </summary>
        public delegate void BleDeviceDeleteDelegate(string deviceMac);
        /// <summary>
        /// Has the same signature as the add and modify delegates, so a method fitting one fits all
        /// three.
        /// </summary>
        public delegate void BleDevicePairDelegate(BleDeviceList row); // 配對/解除偵測

        /* 藍牙：資料監控相關事件 */
        public delegate void checkDataMonitorDelegate(string pointName, decimal pointVal);
        /// <summary>
        /// Same signature as the monitor delegate: a point name and its decimal value.
        /// </summary>
        public delegate void checkDataAlertDelegate(string pointName, decimal pointVal);
        /// <summary>
        /// Takes the Windows BluetoothLEDevice itself rather than a BleDeviceList row.
        /// </summary>
        private delegate void bleDeviceStatusChangedDelegate(BluetoothLEDevice ble);

        /* 警報：音效播放 */
        public delegate void PlayAlertWavOnceDelegate(string wavPath);

        /* 警報：彈跳視窗相關事件 */
        public delegate void ShowAlertMessageDelegate(string deviceMac, int errStatus);
        public delegate void ClosePlayerWindowDelegate();

        /* 設定檔：設定資料儲存 */
        private delegate void saveConfigDataDelegate();

        /* 圖表：圖表相關 */
        private delegate void CalcStatisticsDelegate();
        /// <summary>
        /// Identifies the point by an int, not by the string name the monitor delegates use.
        /// </summary>
        private delegate void ChartPointAddValueDelegate(int point, decimal val);

        /* 資料收集：收集資料 */
        private delegate void UpdateDeviceDataTableDelegate(string nowPortName, Models.CollectionData data);

        /* 右側功能列：套件 */
        private delegate void dgListAutoRefreshDelegate();
    }
}
