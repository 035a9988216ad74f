using System;
using System.Collections.Generic;
using System.Xml;
using Nova.Xml;

namespace Nova.DrataVik
{
    /// <summary>
    /// 紧急插播清单文件：每条记录一个待播的紧急播放列表
    /// </summary>
    public class EmergencyPlayParser : XmlFile
    {
        /// <summary>
        /// The order here is the order of each record's values. GetEmergencyList reads v[0..4] in
        /// it and AddEmergency writes in it, so keep all three in step.
        /// </summary>
        private static readonly string[] FieldNames = { "EmergencyId", "PlayPath", "MediaPath", "ExecutDateTime", "PlyDuration" };

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="flag">打开方式</param>
        /// <param name="success">文件读取或创建成功时为true</param>
        public EmergencyPlayParser(string path, XmlFileFlag flag, out bool success)
            : base(path, flag, "EmergencyList", out success)
        {
            _szScales[1] = "Emergency";
        }

        /// <summary>
        /// 获取全部紧急插播记录
        /// </summary>
        /// <param name="emergencyList">新建的记录列表</param>
        /// <returns>false：有记录无法解析</returns>
        public bool GetEmergencyList(ref List<EmergencyModel> emergencyList)
        {
            emergencyList = new List<EmergencyModel>();
            try
            {
                foreach (string[] v in GetRecords(FieldNames))
                {
                    // The duration is an xsd:duration, the same form XmlConvert.ToString writes in
                    // AddEmergency. For example, "PT1M30S" is 90 seconds.
                    emergencyList.Add(new EmergencyModel(int.Parse(v[0]), v[1], v[2],
                        StringToDateTime(v[3]), XmlConvert.ToTimeSpan(v[4])));
                }
                return true;
            }
            catch (Exception)
            {
                // One bad record fails the whole call. The list still holds the records read
                // before it.
                return false;
            }
        }

        /// <summary>
        /// 添加紧急插播记录
        /// </summary>
        public bool AddEmergency(EmergencyModel emergency)
        {
            return AddRecord(FieldNames, new string[] { emergency.EmergencyId.ToString(), emergency.PlayPath, emergency.MediaPath,
                DateTimeToString(emergency.ExecutDateTime),
                XmlConvert.ToString(emergency.PlyDuration) });
        }

        /// <summary>
        /// 删除指定ID的紧急插播记录
        /// </summary>
        /// <returns>false：没有该记录或保存失败</returns>
        public bool DeleteEmergencyById(int emergencyId)
        {
            // Records match on the id's ToString text, the same form AddEmergency wrote.
            return ReplaceRecord(FieldNames[0], emergencyId.ToString(), FieldNames, null);
        }
    }
}
