using System;
using System.Collections.Generic;
using Nova.DrataVik.Common;
using Nova.Xml;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 本地命令文件：保存尚未执行完的服务器命令，重启后继续执行
    /// </summary>
    public class XmlLocalCommandFile : XmlFile
    {
        /// <summary>
        /// The order of these names is the record layout. ToValues and GetCommandList index these
        /// positions, so all three must change together. Index 0 is the key for finding a command.
        /// </summary>
        private static readonly string[] FieldNames = { "CommandId", "CommandType", "CommandMode", "CommandStatus",
            "CommandPara", "ExecuteDateTime", "OverDueDateTime", "NextExecuteTime", "IsExecuting", "RetryTime", "LastFailInfo" };

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="flag">打开方式</param>
        /// <param name="success">文件读取或创建成功时为true</param>
        public XmlLocalCommandFile(string path, XmlFileFlag flag, out bool success)
            : base(path, flag, "CommandList", out success)
        {
            // This is set after the base constructor has already read or created the file under
            // the "CommandList" root.
            _szScales[1] = "Command";
        }

        /// <summary>
        /// 添加命令
        /// </summary>
        public bool AddCommand(RequestCommand cmd)
        {
            return AddRecord(FieldNames, ToValues(cmd));
        }

        /// <summary>
        /// 修改指定ID的命令
        /// </summary>
        /// <returns>false：没有该命令或保存失败</returns>
        public bool ModifyCommand(int commandId, RequestCommand cmd)
        {
            // The ID is matched as its decimal string against the CommandId field.
            return ReplaceRecord(FieldNames[0], commandId.ToString(), FieldNames, ToValues(cmd));
        }

        /// <summary>
        /// 删除指定ID的命令
        /// </summary>
        /// <returns>false：没有该命令或保存失败</returns>
        public bool DeleteCommandById(int commandId)
        {
            // Passing null values removes the matched record instead of replacing it.
            return ReplaceRecord(FieldNames[0], commandId.ToString(), FieldNames, null);
        }

        /// <summary>
        /// 获取全部命令
        /// </summary>
        /// <param name="commandList">新建的命令列表</param>
        /// <returns>false：有命令无法解析</returns>
        public bool GetCommandList(ref List<RequestCommand> commandList)
        {
            // The list is recreated before parsing. On false it holds only the commands read
            // before the unparsable one.
            commandList = new List<RequestCommand>();
            try
            {
                foreach (string[] v in GetRecords(FieldNames))
                {
                    // Enum fields hold member names written by ToString in ToValues. Renaming a
                    // member makes stored commands unreadable, and this method then returns false.
                    RequestCommand cmd = new RequestCommand(int.Parse(v[0]), (CmdTypes)Enum.Parse(typeof(CmdTypes), v[1]),
                        (CmdModeTypes)Enum.Parse(typeof(CmdModeTypes), v[2]), (CmdStatus)Enum.Parse(typeof(CmdStatus), v[3]),
                        v[4], StringToDateTime(v[5]), StringToDateTime(v[6]));
                    // The saved NextExecuteTime replaces the constructor's default, so a restart
                    // resumes the stored schedule.
                    cmd.NextExecuteTime = StringToDateTime(v[7]);
                    cmd.IsExecuting = bool.Parse(v[8]);
                    cmd.RetryTime = int.Parse(v[9]);
                    cmd.LastFailInfo = v[10];
                    commandList.Add(cmd);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Values follow FieldNames order. CommandPara and LastFailInfo may be null.
        /// </summary>
        private static string[] ToValues(RequestCommand cmd)
        {
            return new string[] { cmd.CommandId.ToString(), cmd.CommandType.ToString(), cmd.CommandMode.ToString(),
                cmd.CommandStatus.ToString(), cmd.CommandPara, DateTimeToString(cmd.ExecuteDateTime),
                DateTimeToString(cmd.OverDueDateTime), DateTimeToString(cmd.NextExecuteTime), cmd.IsExecuting.ToString(),
                cmd.RetryTime.ToString(), cmd.LastFailInfo };
        }
    }
}
