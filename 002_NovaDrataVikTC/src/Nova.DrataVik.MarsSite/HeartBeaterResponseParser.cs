using System;
using System.Xml;
using System.Xml.Linq;
using Nova.DrataVik.Common;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 解析服务器的心跳应答XML：
    /// &lt;HeartBeatResponse&gt;&lt;ErrorCode&gt;OK&lt;/ErrorCode&gt;&lt;Commands&gt;&lt;Command&gt;
    /// &lt;CommandId/&gt;&lt;CommandType/&gt;&lt;CommandMode/&gt;&lt;CommandStatus/&gt;&lt;CommandPara/&gt;
    /// &lt;ExecuteDateTime/&gt;&lt;OverDueDateTime/&gt;&lt;/Command&gt;&lt;/Commands&gt;&lt;/HeartBeatResponse&gt;
    /// </summary>
    public static class HeartBeaterResponseParser
    {
        /// <summary>
        /// 解析应答；内容不合格式时抛出异常
        /// </summary>
        /// <param name="xml">应答XML</param>
        /// <returns>通讯成功的应答参数</returns>
        public static HeartBeatResponseEventArgs Parse(string xml)
        {
            // Malformed XML throws here; HeartBeater turns any exception into a failed response.
            XElement root = XElement.Parse(xml);
            HeartBeatResponseEventArgs args = new HeartBeatResponseEventArgs();
            args.IsCommunicateOk = true;
            // Case-sensitive name match; a missing ErrorCode element or an unknown name throws.
            args.ErrorCode = (SysErrorCode)Enum.Parse(typeof(SysErrorCode), (string)root.Element("ErrorCode"));
            XElement commands = root.Element("Commands");
            // No Commands element is still a successful response, just with no commands.
            if (commands == null)
            {
                return args;
            }
            foreach (XElement cmd in commands.Elements("Command"))
            {
                // One bad command fails the whole response. A missing CommandId, type, mode or
                // status throws, but a missing CommandPara becomes "".
                args.CommandList.Add(new RequestCommand((int)cmd.Element("CommandId"),
                    (CmdTypes)Enum.Parse(typeof(CmdTypes), (string)cmd.Element("CommandType")),
                    (CmdModeTypes)Enum.Parse(typeof(CmdModeTypes), (string)cmd.Element("CommandMode")),
                    (CmdStatus)(int)cmd.Element("CommandStatus"),
                    (string)cmd.Element("CommandPara") ?? "",
                    ToDateTime((string)cmd.Element("ExecuteDateTime")),
                    ToDateTime((string)cmd.Element("OverDueDateTime"))));
            }
            return args;
        }

        private static DateTime ToDateTime(string text)
        {
            // A Z suffix gives a UTC value and an offset gives a local one; with neither the Kind
            // is Unspecified.
            return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
        }
    }
}
