using Nova.Algorithms.CheckCodes;

namespace Nova.Studio.Codec
{
    /// <summary>
    /// 下载文件时校验MD5所用的设置，由命令参数给出，下载器按它计算
    /// </summary>
    public static class FileMd5Caculator
    {
        /// <summary>
        /// 只算文件开头时的字节数
        /// </summary>
        public static int Md5CaculateLength = 5616;

        /// <summary>
        /// 计算范围
        /// </summary>
        public static MD5Helper.CaculateMode Md5CaculateMode = MD5Helper.CaculateMode.all;
    }
}
