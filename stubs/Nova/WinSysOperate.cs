// Stand-in for the Windows system operations helper (WinSysOperate, ExitWindowsEx; not available).
// The machine is not rebooted: the request is recorded and reported as made.
namespace Nova
{
    public static class WinSysOperate
    {
        /// <summary>Set once a reboot has been requested.</summary>
        public static bool RebootRequested { get; private set; }

        public static bool REBOOT()
        {
            RebootRequested = true;
            return true;
        }
    }
}
