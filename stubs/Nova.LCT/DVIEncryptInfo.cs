// Stand-in for the DVI encryption accessor of the LED controller library
// (Nova.LCT.GigabitSystem.DVIEncryptAccessor, not available): the heartbeat it passes on to the
// controller server's plugins, and the results of an encryption-card operation.
namespace Nova.LCT.GigabitSystem.DVIEncryptAccessor
{
    public static class DVIEncryptInfo
    {
        /// <summary>No controller server and so no plugins run here: there is nobody to tell.</summary>
        public static void TriggerServicePluginsHearBeat()
        {
        }
    }

    public enum OperEncryptInfoResult
    {
        Succeed,
        Failed,
        ReadFailed,
        WriteFailed,
        TimeOut,
        PasswordError,
        NotSupport,
        NoDevice,
    }
}
