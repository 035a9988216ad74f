// Stand-in for the YiView IP camera library (Nova.Camera.YiView, Nova.Camera.YiViewIpCameraLib; not
// available): the camera's description as the settings store it, and its adapter (see
// Nova.Camera.Common.CameraAdapter for what the stand-in adapters do).
using System;
using Nova.Camera.Common;

namespace Nova.Camera.YiView
{
    [Serializable]
    public class YiViewIpCameraInfo : CameraInfo
    {
        public string ServerName;
        public string UserName;
        public string Password;
        public int TranType;

        public YiViewIpCameraInfo(string id, int port, string serverName, string userName, string password, int tranType)
            : base(id, port)
        {
            ServerName = serverName;
            UserName = userName;
            Password = password;
            TranType = tranType;
        }
    }
}

namespace Nova.Camera.YiViewIpCameraLib
{
    using Nova.Camera.YiView;

    public class YiViewIpCameraAdapter : CameraAdapter
    {
        public YiViewIpCameraAdapter(YiViewIpCameraInfo cameraInfo)
            : base(cameraInfo)
        {
        }
    }
}
