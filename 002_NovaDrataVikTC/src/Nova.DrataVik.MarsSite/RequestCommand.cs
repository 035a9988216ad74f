using System;
using Nova.DrataVik.Common;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 服务器下发的命令，时间均为UTC
    /// </summary>
    public class RequestCommand
    {
        /// <summary>
        /// 构造函数；下次执行时间为执行时间，尚未执行
        /// </summary>
        /// <param name="commandId">命令ID</param>
        /// <param name="commandType">命令类型</param>
        /// <param name="commandMode">命令模式</param>
        /// <param name="commandStatus">命令状态</param>
        /// <param name="commandPara">命令参数</param>
        /// <param name="executeDateTime">执行时间</param>
        /// <param name="overDueDateTime">截止时间</param>
        public RequestCommand(int commandId, CmdTypes commandType, CmdModeTypes commandMode, CmdStatus commandStatus,
            string commandPara, DateTime executeDateTime, DateTime overDueDateTime)
        {
            CommandId = commandId;
            CommandType = commandType;
            CommandMode = commandMode;
            CommandStatus = commandStatus;
            CommandPara = commandPara;
            ExecuteDateTime = executeDateTime;
            OverDueDateTime = overDueDateTime;
            // NextExecuteTime starts equal to ExecuteDateTime, so a new command becomes due at its
            // execute time. Only later scheduling moves it.
            NextExecuteTime = executeDateTime;
            // -1 marks a command still waiting for its first run in this cycle. Retry counting
            // starts from this value.
            RetryTime = -1;
        }

        public int CommandId { get; private set; }
        public CmdTypes CommandType { get; private set; }
        public CmdModeTypes CommandMode { get; private set; }
        public CmdStatus CommandStatus { get; private set; }
        /// <summary>
        /// CommandPara is the only constructor-set value that stays publicly settable. Changes
        /// reach the file only through ModifyCommand.
        /// </summary>
        public string CommandPara { get; set; }
        public DateTime ExecuteDateTime { get; private set; }
        public DateTime OverDueDateTime { get; private set; }

        /// <summary>
        /// 下次执行时间
        /// </summary>
        public DateTime NextExecuteTime { get; set; }

        /// <summary>
        /// 是否正在执行
        /// </summary>
        public bool IsExecuting { get; set; }

        /// <summary>
        /// 本周期内的重试次数，-1表示等待执行
        /// </summary>
        public int RetryTime { get; set; }

        /// <summary>
        /// 上次执行失败的原因，null表示没有失败过
        /// </summary>
        public string LastFailInfo { get; set; }
    }
}
