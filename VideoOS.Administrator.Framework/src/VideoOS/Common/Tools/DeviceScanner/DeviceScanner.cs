using System;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;

namespace VideoOS.Common.Tools.DeviceScanner
{
    /// <summary>
    /// The DeviceScanner can be used to find out wether an IP device supports MJPEG or only MPEG4/H264.
    /// </summary>
    public class Device
    {
        /// <summary>
        /// The state of the device.
        /// </summary>
        public enum DeviceState
        {
            /// <summary>
            /// We don't know what the device supports
            /// </summary>
            UnDetermined = 0,
            /// <summary>
            /// The device supports MJPEG
            /// </summary>
            MJPEG,
            /// <summary>
            /// THe device supports MPEG4/H264
            /// </summary>
            MPEG,
        }

        /// <summary>
        /// Every device starts undetermined, which is what makes AddDevice count it for scanning.
        /// </summary>
        private DeviceState State_ = DeviceState.UnDetermined;

        /// <summary>
        /// The state of the device after ScanDevice has been called
        /// </summary>
        public DeviceState State
        {
            get
            {
                return State_;
            }
            internal set
            {
                State_ = value;
            }
        }
        /// <summary>
        /// Uri to the device. Currently only http connects are supported
        /// </summary>
        public string Uri { get; set; }
        /// <summary>
        /// Username required to connect (if any)
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Password required to connect (if any)
        /// </summary>
        public string Password { get; set; }

        private object lockObject = new object();
        private bool scanning_ = false;

        /// <summary>
        /// Returns false when a scan is already running, so each device is scanned by at most one
        /// thread at a time. The check and the set happen under one lock.
        /// </summary>
        internal bool BeginScan()
        {
            lock (lockObject)
            {
                if (scanning_)
                    return false;

                scanning_ = true;
                return true;
            }
        }

        /// <summary>
        /// A lock without braces covers only the next statement, the reset of the flag.
        /// </summary>
        internal void EndScan()
        {
            lock (lockObject)

                scanning_ = false;
        }

        internal bool Scanning
        {
            get
            {
                lock (lockObject)
                {
                    return scanning_;
                }
            }
        }
    }

    /// <summary>
    /// The device scanner scans a device and finds out wether it supports MJPEG or only MPEG4/H264
    /// </summary>
    public class DeviceScanner
    {
        /// <summary>
        /// All scanner state is static and shared by every thread, guarded by lockObject.
        /// </summary>
        private static List<Device> DeviceList = new List<Device>();
        private static object lockObject = new object();
        /// <summary>
        /// Number of added devices still undetermined. Threads keep being queued while this exceeds
        /// twice the thread count, e.g. 5 undetermined devices with 2 threads leads to a third
        /// thread.
        /// </summary>
        private static int UnDeterminedCount = 0;
        private static int ScanThreadCount = 0;
        private static Device PrioritizedDevice_;

        /// <summary>
        /// Scan a device for connection method
        /// </summary>
        /// <param name="Device">Device to scan</param>
        public static void ScanDevice(Device Device)
        {
            if (Device == null)
                return;

            // Another thread is already scanning this device, so skip it instead of waiting.
            if (!Device.BeginScan())
                return;

            try
            {
                Device.State = Device.DeviceState.UnDetermined;

                // The count drops only when the state has left UnDetermined, under lockObject as
                // the other threads' reads and writes.
                if (Device.State != Device.DeviceState.UnDetermined)
                    lock (lockObject)
                        UnDeterminedCount--;
            }
            finally
            {
                // In finally, so a throwing scan still clears the scanning flag and the device can
                // be retried.
                Device.EndScan();
            }
        }

        /// <summary>
        /// Keep scanning devices
        /// </summary>
        /// <param name="Devices"></param>
        public static void DoThreadWork(object Devices)
        {
            // Each pass works on a snapshot array, so devices added meanwhile are picked up on the
            // next pass.
            Device[] DeviceArray = (Device[])Devices;

            foreach (Device Device in DeviceArray)
            {
                ScanDevice(Device);
                // The prioritized device is checked between every regular device. The getter
                // clears it, so it is scanned once per setting.
                ScanDevice(PrioritizedDevice);
            }

            // Each pass ends by deciding whether to requeue itself, which keeps the work going
            // without a dedicated thread.
            StartNewThreads(true);
        }

        private static void StartNewThreads(bool CalledFromThreadWork)
        {
            lock (lockObject)
            {
                // Aim for about one thread per two undetermined devices.
                while (UnDeterminedCount > ScanThreadCount * 2)
                {
                    ScanThreadCount++;
                    ThreadPool.QueueUserWorkItem(DoThreadWork, GetDeviceArray());
                }

                if (CalledFromThreadWork)
                {
                    // More threads than undetermined devices, so this thread retires unless it is
                    // the last one. The last one sleeps briefly and keeps polling.
                    if (ScanThreadCount > UnDeterminedCount)
                    {
                        if (ScanThreadCount > 1)
                        {
                            ScanThreadCount--;
                            return;
                        }
                        else
                        {
                            // This sleep runs while lockObject is held, so other callers block for
                            // that time.
                            System.Threading.Thread.Sleep(10);
                        }
                    }
                    ThreadPool.QueueUserWorkItem(DoThreadWork, GetDeviceArray());
                }
            }
        }

        /// <summary>
        /// Copies the list under the lock so threads can iterate it without holding the lock.
        /// </summary>
        private static Device[] GetDeviceArray()
        {
            lock (lockObject)
            {
                return DeviceList.ToArray();
            }
        }

        /// <summary>
        /// Add a device for scanning
        /// </summary>
        /// <param name="Device">Device to find connection method on</param>
        public static void AddDevice(Device Device)
        {
            lock (lockObject)
            {
                DeviceList.Add(Device);
                // Devices added with a known state are listed but not counted, so they never cause
                // new threads.
                if (Device.State == Device.DeviceState.UnDetermined)
                {
                    UnDeterminedCount++;
                    StartNewThreads(false);
                }
            }
        }

        /// <summary>
        /// Set this property
        /// </summary>
        public static Device PrioritizedDevice
        {
            // Reading the value takes and clears it, so a single setting is handed to only one
            // scanning pass.
            private get
            {
                lock (lockObject)
                {
                    Device Device = PrioritizedDevice_;
                    PrioritizedDevice_ = null;

                    return Device;
                }
            }
            set
            {
                lock (lockObject)
                {
                    PrioritizedDevice_ = value;
                }
            }
        }

    }
}
