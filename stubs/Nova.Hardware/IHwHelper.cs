// Stand-in for the LED controller library's helper interface (Nova.Hardware, not available): what
// TC calls on the controller through its vendor's server process, the events it waits for, and
// their event data, spelled as TC spells them.
using System;
using System.Collections.Generic;

namespace Nova.Hardware
{
    public interface IHwHelper : IDisposable
    {
        event EventHandler BeginConnectEquipEvent;
        event CompleteConnectEquipEventHandler CompleteConnectEquipEvent;
        event EventHandler EquipProxyCloseEvent;
        event EquipProxyNoResponseEventHandler EquipProxyNoResponseEvent;
        event CompleteDetectPointEventHandler CompleteDetectPointEvent;
        event CompleteSetScreenModeEventHandler CompleteSetScreenModeEvent;
        event CompleteSetScreenPowerEventHandler CompletSetScreenPowerEvent;
        event CompleteSetBrightnessEventHandler CompleteSetBrightnessEvent;
        event CompleteGetScreenInfoEventHandler CompleteGetScreenInfoEvent;

        /// <summary>Seconds between two status reads while IsReadStatusCycle is set.</summary>
        int ReadStatusPeriod { get; set; }
        bool IsReadStatusCycle { get; set; }
        /// <summary>File of the last status read, or null before the monitor has started.</summary>
        string HardwareStatusFileName { get; }
        DateTime LastReadStatusTime { get; }
        /// <summary>File of the LED screen information, written by BeginGetScreenInfo.</summary>
        string LedScreenInfoName { get; }
        /// <summary>File of the last point check, written by DetcetPoint.</summary>
        string DetectPointStatusFileName { get; }

        /// <summary>Connects to the controller's server process; 0 means connected.</summary>
        int ConnectEquipProxy(string serverProcessName, string serverExePath);
        void StartMonitor(int readStatusPeriod);
        void SetGlobalBrightness(object userToken, byte brightness);
        void DetcetPoint(object userToken);
        void BeginGetScreenInfo();
        void SetScreenPowerAuto(object userToken, List<PowerOperateTimeStruct> timeList, DateTime now);
        void SetScreenPowerManual(object userToken, List<SwitchPowerOperateType> operateList);
    }

    public delegate void CompleteConnectEquipEventHandler(object sender, OperResultEventArgs args);
    public delegate void EquipProxyNoResponseEventHandler(object sender, EquipProxyNoResponseEventArgs e);
    public delegate void CompleteDetectPointEventHandler(object sender, CompleteSetDetectPointEventArgs args);
    public delegate void CompleteSetScreenModeEventHandler(object sender, CompleteSetScreenModeEventArgs args);
    public delegate void CompleteSetScreenPowerEventHandler(object sender, CompleteSetScreenPowerEventArgs args);
    public delegate void CompleteSetBrightnessEventHandler(object sender, CompleteSetBrightnesEventArgs args);
    public delegate void CompleteGetScreenInfoEventHandler(object sender, CompletGetScreenInfoEventArgs args);

    public class OperResultEventArgs : EventArgs
    {
        public OperResultEventArgs(bool isSuccess)
        {
            IsSuccess = isSuccess;
        }

        public bool IsSuccess { get; private set; }
    }

    public class EquipProxyNoResponseEventArgs : EventArgs
    {
        public EquipProxyNoResponseEventArgs(int serverNoResponseTimes, bool isReconnectOK)
        {
            ServerNoResponseTimes = serverNoResponseTimes;
            IsReconnectOK = isReconnectOK;
        }

        public int ServerNoResponseTimes { get; private set; }
        public bool IsReconnectOK { get; private set; }
    }

    public class CompletGetScreenInfoEventArgs : EventArgs
    {
        public CompletGetScreenInfoEventArgs(bool isReadScreenInfoSuc)
        {
            IsReadScreenInfoSuc = isReadScreenInfoSuc;
        }

        public bool IsReadScreenInfoSuc { get; private set; }
    }

    public class CompleteSetBrightnesEventArgs : EventArgs
    {
        public CompleteSetBrightnesEventArgs(bool isSetBrightnessSucceed, object userToken)
        {
            IsSetBrightnessSucceed = isSetBrightnessSucceed;
            UserToken = userToken;
        }

        public bool IsSetBrightnessSucceed { get; private set; }
        public object UserToken { get; private set; }
    }

    public class CompleteSetDetectPointEventArgs : EventArgs
    {
        public CompleteSetDetectPointEventArgs(bool isSetDetectPointSucceed, object userToken)
        {
            IsSetDetectPointSucceed = isSetDetectPointSucceed;
            UserToken = userToken;
        }

        public bool IsSetDetectPointSucceed { get; private set; }
        public object UserToken { get; private set; }
    }

    public class CompleteSetScreenModeEventArgs : EventArgs
    {
        public CompleteSetScreenModeEventArgs(bool isSetScreenModeSucceed, object userToken)
        {
            IsSetScreenModeSucceed = isSetScreenModeSucceed;
            UserToken = userToken;
        }

        public bool IsSetScreenModeSucceed { get; private set; }
        public object UserToken { get; private set; }
    }

    public class CompleteSetScreenPowerEventArgs : EventArgs
    {
        public CompleteSetScreenPowerEventArgs(bool isSetScreenPowerSucceed, ScreenPowerCtrolMode powerCtrlMode, object userToken)
        {
            IsSetScreenPowerSucceed = isSetScreenPowerSucceed;
            PowerCtrlMode = powerCtrlMode;
            UserToken = userToken;
        }

        public bool IsSetScreenPowerSucceed { get; private set; }
        public ScreenPowerCtrolMode PowerCtrlMode { get; private set; }
        public object UserToken { get; private set; }
    }
}
