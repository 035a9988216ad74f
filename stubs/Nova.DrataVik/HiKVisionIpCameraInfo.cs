// Stand-in for the HIKVision IP camera library (Nova.DrataVik HiKVisionIpCameraInfo,
// Nova.DrataVik.HIKVisionIpCamerAdapter, HIKVStreamProtocol; not available) and the camera kinds:
// the camera's description as the settings store it, the stream transport it names, and its
// adapter (see Nova.Camera.Common.CameraAdapter for what the stand-in adapters do).
using System;
using Nova.Camera.Common;

namespace Nova.DrataVik
{
    /// <summary>The kind of camera the terminal uses; the settings store it as a number.</summary>
    public enum CameraTypeEnum
    {
        None,
        YiView,
        USB,
        HiKVison,
    }

    [Serializable]
    public class HiKVisionIpCameraInfo : CameraInfo
    {
        public string ServerName;
        public string UserName;
        public string Password;
        public HIKVStreamProtocol.StreamTransType TranType;

        public HiKVisionIpCameraInfo(string id, int port, string serverName, string userName, string password, HIKVStreamProtocol.StreamTransType tranType)
            : base(id, port)
        {
            ServerName = serverName;
            UserName = userName;
            Password = password;
            TranType = tranType;
        }
    }
}

namespace Nova.DrataVik.HIKVisionIpCamerAdapter
{
    public class HIKVisionIpCameraAdapter : CameraAdapter
    {
        public HIKVisionIpCameraAdapter(HiKVisionIpCameraInfo cameraInfo)
            : base(cameraInfo)
        {
        }
    }
}

namespace HIKVStreamProtocol
{
    /// <summary>How the camera's stream is carried.</summary>
    public enum StreamTransType
    {
        TCP,
        UDP,
    }
}
