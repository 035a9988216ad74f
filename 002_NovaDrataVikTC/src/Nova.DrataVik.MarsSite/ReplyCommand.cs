using Nova.DrataVik.Common;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 命令的执行结果，随下次心跳发给服务器
    /// </summary>
    public class ReplyCommand
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="commandId">命令ID</param>
        /// <param name="cmdExcuteRes">结果码，0为成功</param>
        /// <param name="cmdExcuteResInfo">结果信息</param>
        public ReplyCommand(int commandId, int cmdExcuteRes, string cmdExcuteResInfo)
        {
            // 0 means success and 8 means the deadline passed, as in CmdExcuteResVal.
            CommandId = commandId;
            this.cmdExcuteRes = cmdExcuteRes;
            this.cmdExcuteResInfo = cmdExcuteResInfo;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="commandId">命令ID</param>
        /// <param name="cmdExcuteRes">结果</param>
        /// <param name="cmdExcuteResInfo">结果信息</param>
        public ReplyCommand(int commandId, CmdResInfo cmdExcuteRes, string cmdExcuteResInfo)
            : this(commandId, (int)cmdExcuteRes, cmdExcuteResInfo)
        {
        }

        /// <summary>
        /// Fixed at construction; AddCommand writes them into the next heartbeat XML.
        /// </summary>
        public int CommandId { get; private set; }
        public int cmdExcuteRes { get; private set; }
        public string cmdExcuteResInfo { get; private set; }
    }
}
