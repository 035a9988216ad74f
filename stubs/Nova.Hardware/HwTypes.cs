// Stand-in for the LED controller library's data types (Nova.Hardware, not available): controller
// kinds, screen power settings and the monitor configuration, as TC names them.
using System;

namespace Nova.Hardware
{
    /// <summary>Controller kind as stored in the settings' HwController number.</summary>
    public enum HwControllerType
    {
        SecondHwController = 1,
    }

    /// <summary>Controller kind as the screen-layout code names it; Moonbase is controller 1.</summary>
    public enum HwController
    {
        Moonbase = 1,
    }

    public enum ScreenPowerCtrolMode
    {
        Auto,
        Manual,
    }

    /// <summary>One manual power operation; the command sends it as a number.</summary>
    public enum SwitchPowerOperateType
    {
        Off = 0,
        On = 1,
    }

    /// <summary>One automatic power period: the screen is switched on at OpenTime, off at CloseTime.</summary>
    public struct PowerOperateTimeStruct
    {
        public DateTime OpenTime;
        public DateTime CloseTime;
    }

    /// <summary>Monitor settings the controller's server reads; TC only loads and hands them on.</summary>
    [Serializable]
    public class MonitorSysData
    {
    }
}
