using System.Collections.Generic;
using Nova.Xml;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 本地终端需求文件：每种需求一条，记录最新内容及是否已随心跳发出
    /// </summary>
    public class XmlLocalDemandTypeListFile : XmlFile
    {
        /// <summary>
        /// DemandType at index 0 is the key. SendSuc is stored as bool.ToString text.
        /// </summary>
        private static readonly string[] FieldNames = { "DemandType", "DemandInfo", "SendSuc" };

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="flag">打开方式</param>
        /// <param name="success">文件读取或创建成功时为true</param>
        public XmlLocalDemandTypeListFile(string path, XmlFileFlag flag, out bool success)
            : base(path, flag, "DemandTypeList", out success)
        {
            _szScales[1] = "Demand";
        }

        /// <summary>
        /// 添加需求；同类需求已存在时替换之
        /// </summary>
        /// <param name="demandType">需求类型</param>
        /// <param name="sendSuc">是否已发送</param>
        /// <param name="demandInfo">需求内容</param>
        /// <returns>true：保存成功</returns>
        public bool AddDemandType(string demandType, bool sendSuc, string demandInfo)
        {
            string[] values = { demandType, demandInfo, sendSuc.ToString() };
            // The document lock is held across replace-then-add. This stops two concurrent calls
            // for the same type from both adding a record.
            lock (_XmlDoc)
            {
                // Add runs only when replace returns false, that is, when no record of this type
                // exists or saving the replacement failed.
                return ReplaceRecord(FieldNames[0], demandType, FieldNames, values) || AddRecord(FieldNames, values);
            }
        }

        /// <summary>
        /// 修改需求，如标为已发送
        /// </summary>
        /// <returns>false：没有该类需求或保存失败</returns>
        public bool ModifyDemandType(DemandTypeModel demand)
        {
            // SendSuc is written as given. It must equal true.ToString(), which is "True", for the
            // demand to count as sent.
            return ReplaceRecord(FieldNames[0], demand.DemandType, FieldNames,
                new string[] { demand.DemandType, demand.DemandInfo, demand.SendSuc });
        }

        /// <summary>
        /// 获取尚未发送的需求
        /// </summary>
        /// <param name="demandList">新建的需求列表</param>
        public void GetDemandTypeList(out List<DemandTypeModel> demandList)
        {
            demandList = new List<DemandTypeModel>();
            foreach (string[] v in GetRecords(FieldNames))
            {
                // The comparison is exact and case-sensitive, so any other text, including "true",
                // counts as unsent.
                if (v[2] != true.ToString())
                {
                    demandList.Add(new DemandTypeModel { DemandType = v[0], DemandInfo = v[1], SendSuc = v[2] });
                }
            }
        }
    }
}
