// Stand-in for the watchdog client and Win32 helpers of the assistant library (Nova.Assistant, not
// available). The watchdog is a separate program, NovaSoftwareDog, that restarts the software when
// it stops answering; it is not here, so registering with it fails and nothing watches the software.
// FindWindow finds no window of that name and TerminateProcess ends nothing (the processes it is
// used on do not exist here).
using System;

namespace Nova.Assistant
{
    public delegate void SoftwareDogNoExistEventHandler(object sender);

    public class MonitoredSoftware
    {
        private readonly int _hwnd;
        private readonly string _moduleName;
        private readonly int _processId;
        private readonly string _exePath;

        public MonitoredSoftware(int hwnd, string moduleName, int processId, string exePath)
        {
            _hwnd = hwnd;
            _moduleName = moduleName;
            _processId = processId;
            _exePath = exePath;
        }

        /// <summary>Raised when the watchdog goes away while registered; never, as it never registers.</summary>
        public event SoftwareDogNoExistEventHandler DogNoExist;

        public int MaxWaitReplySec { get; set; }

        /// <summary>Registers with the watchdog whose window has the given title; false when there is none.</summary>
        public bool RegisterToDog(string dogName)
        {
            return FunctionAPI.FindWindow(null, dogName) != 0;
        }

        public void UnRegisterFromDog()
        {
        }
    }

    public static class FunctionAPI
    {
        /// <summary>Handle of the top-level window with the given class and title; 0 when there is none.</summary>
        public static int FindWindow(string className, string windowName)
        {
            return 0;
        }

        /// <summary>Ends the process with the given Windows handle; false, as no such handle exists here.</summary>
        public static bool TerminateProcess(int handle, int exitCode)
        {
            return false;
        }
    }
}
