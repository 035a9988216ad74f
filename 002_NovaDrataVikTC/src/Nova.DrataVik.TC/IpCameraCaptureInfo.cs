using System;
using System.Collections.Generic;
using Nova.Camera.Common;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 屏幕截图和摄像头采集的设置
    /// </summary>
    [Serializable]
    public class IpCameraCaptureInfo
    {
        /// <summary>
        /// 截图区域
        /// </summary>
        public ScreenInfo ScreenCaptureRegion;

        /// <summary>
        /// 图片上传地址及账户
        /// </summary>
        public Uri UpLoadUri;
        public string UpLoadUserName;
        public string UpLoadPwd;

        /// <summary>
        /// 摄像头类型
        /// </summary>
        public int CameraType;

        public bool IsEnableCameraCapture;
        public bool IsScreenCapture;
        public bool IsCameraCapture;

        /// <summary>
        /// 采集周期
        /// </summary>
        public int CaptureInterval;

        /// <summary>
        /// 最多保存的图片数
        /// </summary>
        public int MaxPicCount;

        /// <summary>
        /// 摄像头列表
        /// </summary>
        public List<CameraInfo> CameraInfoList;
    }
}
