using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using Nova.DrataVik.Common;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 心跳请求数据：终端的MAC、IP、密码、监控时间及状态、需求和命令执行结果，生成XML：
    /// &lt;HeartBeat&gt;&lt;Mac/&gt;&lt;Ip/&gt;&lt;Password/&gt;&lt;MonitorDateTime/&gt;&lt;MonitorInfo/&gt;
    /// &lt;Demands&gt;&lt;Demand&gt;&lt;Type/&gt;&lt;Info/&gt;&lt;/Demand&gt;&lt;/Demands&gt;
    /// &lt;Replies&gt;&lt;Reply&gt;&lt;CommandId/&gt;&lt;Result/&gt;&lt;Info/&gt;&lt;/Reply&gt;&lt;/Replies&gt;&lt;/HeartBeat&gt;
    /// </summary>
    public class HeartBeaterRequestParser
    {
        /// <summary>
        /// Empty defaults make every element appear in the XML even if a setter is never called.
        /// </summary>
        private string _mac = "";
        private string _ip = "";
        private string _password = "";
        private string _monitorInfo = "";
        /// <summary>
        /// Defaults to construction time in UTC until SetMonitorDateTime is called.
        /// </summary>
        private DateTime _monitorDateTime = DateTime.UtcNow;
        /// <summary>
        /// Demands stay until ClearDemandList and are sent with every beat; replies are emptied by
        /// each GetXmlString.
        /// </summary>
        private readonly List<XElement> _demandList = new List<XElement>();
        private readonly List<XElement> _replyList = new List<XElement>();

        /// <summary>
        /// 设置终端MAC地址
        /// </summary>
        public void SetMac(string mac)
        {
            _mac = mac;
        }

        /// <summary>
        /// 设置终端IP地址
        /// </summary>
        public void SetIp(string ip)
        {
            _ip = ip;
        }

        /// <summary>
        /// 设置终端密码
        /// </summary>
        public void SetPassword(string password)
        {
            _password = password;
        }

        /// <summary>
        /// 设置监控状态数据
        /// </summary>
        public void SetMonitorInfo(string monitorInfo)
        {
            _monitorInfo = monitorInfo;
        }

        /// <summary>
        /// 设置监控数据的读取时间（UTC）
        /// </summary>
        public void SetMonitorDateTime(DateTime monitorDateTime)
        {
            _monitorDateTime = monitorDateTime;
        }

        /// <summary>
        /// 清空需求列表
        /// </summary>
        public void ClearDemandList()
        {
            _demandList.Clear();
        }

        /// <summary>
        /// 添加需求
        /// </summary>
        /// <param name="demandType">需求类型</param>
        /// <param name="demandInfo">需求内容</param>
        public void AddDemand(DemandTypes demandType, string demandInfo)
        {
            _demandList.Add(new XElement("Demand", new XElement("Type", demandType.ToString()), new XElement("Info", demandInfo)));
        }

        /// <summary>
        /// 添加命令执行结果；结果只随下一次生成的XML发出，每次心跳由调用方重新添加
        /// </summary>
        public void AddCommand(ReplyCommand command)
        {
            // Result is written as an integer, with 0 meaning success.
            _replyList.Add(new XElement("Reply", new XElement("CommandId", command.CommandId),
                new XElement("Result", command.cmdExcuteRes), new XElement("Info", command.cmdExcuteResInfo)));
        }

        /// <summary>
        /// 生成心跳请求XML，并清空已写入的命令执行结果
        /// </summary>
        public string GetXmlString()
        {
            XElement root = new XElement("HeartBeat",
                new XElement("Mac", _mac),
                new XElement("Ip", _ip),
                new XElement("Password", _password),
                new XElement("MonitorDateTime", XmlConvert.ToString(_monitorDateTime, XmlDateTimeSerializationMode.RoundtripKind)),
                new XElement("MonitorInfo", _monitorInfo),
                new XElement("Demands", _demandList),
                new XElement("Replies", _replyList));
            // Replies are cleared even if the POST that follows fails, so they are not resent
            // unless added again.
            _replyList.Clear();
            // Single line with no indentation.
            return root.ToString(SaveOptions.DisableFormatting);
        }
    }
}
