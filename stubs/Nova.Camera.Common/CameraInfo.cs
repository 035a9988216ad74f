// Stand-in for the camera library's camera description (Nova.Camera.Common, not available):
// the identity of one camera as the settings store it.
using System;

namespace Nova.Camera.Common
{
    [Serializable]
    public class CameraInfo
    {
        public string ID;
        public int Port;

        public CameraInfo(string id, int port)
        {
            ID = id;
            Port = port;
        }
    }
}
