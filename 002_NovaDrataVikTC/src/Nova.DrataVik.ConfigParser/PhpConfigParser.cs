namespace Nova.DrataVik.ConfigParser
{
    /// <summary>
    /// 服务器页面路径配置：心跳页面的路径，其中的用户标识占位符由终端的用户标识替换
    /// </summary>
    public class PhpConfigParser
    {
        /// <summary>
        /// 心跳页面路径中的用户标识占位符
        /// </summary>
        public string UserIdentifierName
        {
            get { return "{UserIdentifier}"; }
        }

        /// <summary>
        /// 获取心跳页面路径（相对服务器地址）
        /// </summary>
        /// <param name="phpPath">心跳页面路径，含用户标识占位符</param>
        public void GetHeartBeatPhp(ref string phpPath)
        {
            phpPath = UserIdentifierName + "/heartbeat.php";
        }
    }
}
