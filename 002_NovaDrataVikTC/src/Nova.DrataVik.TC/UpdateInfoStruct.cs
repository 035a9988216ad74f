using System;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 软件升级信息
    /// </summary>
    [Serializable]
    public struct UpdateInfoStruct
    {
        /// <summary>
        /// 当前版本
        /// </summary>
        public string CurrentVersion;

        /// <summary>
        /// 升级前的版本
        /// </summary>
        public string VersionBeforeUpdate;

        /// <summary>
        /// 服务器上的版本
        /// </summary>
        public string VersionInServer;

        /// <summary>
        /// 是否升级过
        /// </summary>
        public bool IsUpdated;

        /// <summary>
        /// 上次升级是否成功
        /// </summary>
        public bool IsUpdateOk;

        /// <summary>
        /// 是否为新版本
        /// </summary>
        public bool IsNewVersion;

        /// <summary>
        /// 上次升级失败的原因，UpdateFailReason的名字或值
        /// </summary>
        public string UpdateFailCause;

        /// <summary>
        /// 上次升级时间
        /// </summary>
        public DateTime UpdateTime;
    }
}
