// Stand-in for the LED controller helpers (Nova.Hardware SecondHwHelper and ThirdHwHelper, which
// drive the controller through the vendor's LCT or Mars server process; not available). No server
// and no controller are here: connecting succeeds, each setting is kept and answered as done, with
// the caller's token, on a pool thread as a device's answer would come, and the status,
// screen-information and point-check files are small text files written from what the helper was
// given (one line per display: it drives one).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Nova.Hardware
{
    public abstract class HwHelper : IHwHelper
    {
        private readonly string _dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HwHelper");
        private readonly object _fileLock = new object();
        private Timer _readTimer;
        private int _readStatusPeriod;
        private byte _brightness = 255;
        private string _power = "";
        private string _statusFileName;

        public event EventHandler BeginConnectEquipEvent;
        public event CompleteConnectEquipEventHandler CompleteConnectEquipEvent;
        public event EventHandler EquipProxyCloseEvent;
        public event EquipProxyNoResponseEventHandler EquipProxyNoResponseEvent;
        public event CompleteDetectPointEventHandler CompleteDetectPointEvent;
        public event CompleteSetScreenModeEventHandler CompleteSetScreenModeEvent;
        public event CompleteSetScreenPowerEventHandler CompletSetScreenPowerEvent;
        public event CompleteSetBrightnessEventHandler CompleteSetBrightnessEvent;
        public event CompleteGetScreenInfoEventHandler CompleteGetScreenInfoEvent;

        public int ReadStatusPeriod
        {
            get { return _readStatusPeriod; }
            set
            {
                _readStatusPeriod = value;
                if (_readTimer != null)
                {
                    _readTimer.Change(ReadStatusPeriodMs, ReadStatusPeriodMs);
                }
            }
        }

        public bool IsReadStatusCycle { get; set; }

        public string HardwareStatusFileName
        {
            get { return _statusFileName; }
        }

        public DateTime LastReadStatusTime { get; private set; }

        public string LedScreenInfoName
        {
            get { return Path.Combine(_dir, "LedScreenInfo.txt"); }
        }

        public string DetectPointStatusFileName
        {
            get { return Path.Combine(_dir, "DetectPointStatus.txt"); }
        }

        private int ReadStatusPeriodMs
        {
            get { return Math.Max(1, _readStatusPeriod) * 1000; }
        }

        public int ConnectEquipProxy(string serverProcessName, string serverExePath)
        {
            BeginConnectEquipEvent?.Invoke(this, EventArgs.Empty);
            CompleteConnectEquipEvent?.Invoke(this, new OperResultEventArgs(true));
            return 0;
        }

        /// <summary>Reads the status once now, then every ReadStatusPeriod seconds while IsReadStatusCycle is set.</summary>
        public void StartMonitor(int readStatusPeriod)
        {
            _readStatusPeriod = readStatusPeriod;
            ReadStatus();
            if (_readTimer == null)
            {
                _readTimer = new Timer(delegate
                {
                    if (IsReadStatusCycle)
                    {
                        ReadStatus();
                    }
                }, null, ReadStatusPeriodMs, ReadStatusPeriodMs);
            }
        }

        public void SetGlobalBrightness(object userToken, byte brightness)
        {
            _brightness = brightness;
            ThreadPool.QueueUserWorkItem(delegate
            {
                CompleteSetBrightnessEvent?.Invoke(this, new CompleteSetBrightnesEventArgs(true, userToken));
            });
        }

        public void DetcetPoint(object userToken)
        {
            WriteState(DetectPointStatusFileName);
            ThreadPool.QueueUserWorkItem(delegate
            {
                CompleteDetectPointEvent?.Invoke(this, new CompleteSetDetectPointEventArgs(true, userToken));
            });
        }

        public void BeginGetScreenInfo()
        {
            WriteState(LedScreenInfoName);
            ThreadPool.QueueUserWorkItem(delegate
            {
                CompleteGetScreenInfoEvent?.Invoke(this, new CompletGetScreenInfoEventArgs(true));
            });
        }

        public void SetScreenPowerAuto(object userToken, List<PowerOperateTimeStruct> timeList, DateTime now)
        {
            List<string> periods = timeList.ConvertAll(t => t.OpenTime.ToString("HH:mm") + "-" + t.CloseTime.ToString("HH:mm"));
            _power = "Auto " + string.Join(",", periods);
            RaisePowerSet(ScreenPowerCtrolMode.Auto, userToken);
        }

        public void SetScreenPowerManual(object userToken, List<SwitchPowerOperateType> operateList)
        {
            _power = "Manual " + string.Join(",", operateList);
            RaisePowerSet(ScreenPowerCtrolMode.Manual, userToken);
        }

        public void Dispose()
        {
            if (_readTimer != null)
            {
                _readTimer.Dispose();
                _readTimer = null;
            }
        }

        private void RaisePowerSet(ScreenPowerCtrolMode mode, object userToken)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                CompletSetScreenPowerEvent?.Invoke(this, new CompleteSetScreenPowerEventArgs(true, mode, userToken));
            });
        }

        private void ReadStatus()
        {
            string fileName = Path.Combine(_dir, "HardwareStatus.txt");
            WriteState(fileName);
            LastReadStatusTime = DateTime.Now;
            _statusFileName = fileName;
        }

        private void WriteState(string fileName)
        {
            lock (_fileLock)
            {
                Directory.CreateDirectory(_dir);
                File.WriteAllText(fileName, "Display0 Brightness=" + _brightness + " Power=" + _power + Environment.NewLine);
            }
        }
    }

    public class SecondHwHelper : HwHelper
    {
    }

    public class ThirdHwHelper : HwHelper
    {
        public MonitorSysData MonitorConfigInfo { get; set; }
    }
}
