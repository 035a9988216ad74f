using System;
using System.Collections.Generic;
using Nova.Xml;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 本地回复文件：保存尚未送达服务器的命令执行结果
    /// </summary>
    public class XmlLocalReplyCmdFile : XmlFile
    {
        /// <summary>
        /// The field order matches the indexes in GetCommandList. CommandId at index 0 is the key
        /// for deletion.
        /// </summary>
        private static readonly string[] FieldNames = { "CommandId", "cmdExcuteRes", "cmdExcuteResInfo" };

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="flag">打开方式</param>
        /// <param name="success">文件读取或创建成功时为true</param>
        public XmlLocalReplyCmdFile(string path, XmlFileFlag flag, out bool success)
            : base(path, flag, "ReplyList", out success)
        {
            _szScales[1] = "Reply";
        }

        /// <summary>
        /// 添加回复
        /// </summary>
        public bool AddCommand(ReplyCommand cmd)
        {
            return AddRecord(FieldNames, new string[] { cmd.CommandId.ToString(), cmd.cmdExcuteRes.ToString(), cmd.cmdExcuteResInfo });
        }

        /// <summary>
        /// 删除指定命令ID的第一条回复（最早记录的那条）
        /// </summary>
        /// <returns>false：没有该回复或保存失败</returns>
        public bool DeleteCommandById(int commandId)
        {
            // Null values remove the matched record. When one ID has several replies, each call
            // removes one.
            return ReplaceRecord(FieldNames[0], commandId.ToString(), FieldNames, null);
        }

        /// <summary>
        /// 获取全部回复
        /// </summary>
        /// <param name="commandList">新建的回复列表</param>
        /// <returns>false：有回复无法解析</returns>
        public bool GetCommandList(ref List<ReplyCommand> commandList)
        {
            commandList = new List<ReplyCommand>();
            try
            {
                foreach (string[] v in GetRecords(FieldNames))
                {
                    // Fields 0 and 1 must parse as int. A bad record ends the read with false and
                    // a partial list.
                    commandList.Add(new ReplyCommand(int.Parse(v[0]), int.Parse(v[1]), v[2]));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
