namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 一条等待随心跳发给服务器的终端需求
    /// </summary>
    public class DemandTypeModel
    {
        /// <summary>
        /// 需求类型，DemandTypes的名字
        /// </summary>
        public string DemandType { get; set; }

        /// <summary>
        /// 需求内容
        /// </summary>
        public string DemandInfo { get; set; }

        /// <summary>
        /// 是否已发送，"True"或"False"
        /// </summary>
        public string SendSuc { get; set; }
    }
}
