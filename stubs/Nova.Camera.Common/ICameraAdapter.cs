// Stand-in for the camera library's camera access (Nova.Camera.Common ICameraAdapter and the USB
// camera adapter; not available). No camera is attached here: a preview draws nothing, and a
// capture writes a blank picture where the caller asks.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Nova.Camera.Common
{
    public interface ICameraAdapter
    {
        /// <summary>The camera this adapter opens.</summary>
        CameraInfo CameraInfo { get; }

        /// <summary>Shows the camera's picture in the window with the given handle.</summary>
        bool Display(IntPtr handle);

        /// <summary>Takes a picture and saves it as a JPEG file.</summary>
        bool Capture(string fileName);
    }

    /// <summary>The behaviour all the stand-in adapters share.</summary>
    public abstract class CameraAdapter : ICameraAdapter
    {
        protected CameraAdapter(CameraInfo cameraInfo)
        {
            CameraInfo = cameraInfo;
        }

        public CameraInfo CameraInfo { get; private set; }

        public bool Display(IntPtr handle)
        {
            return handle != IntPtr.Zero;
        }

        public bool Capture(string fileName)
        {
            try
            {
                using (Bitmap picture = new Bitmap(640, 480))
                {
                    using (Graphics graphics = Graphics.FromImage(picture))
                    {
                        graphics.Clear(Color.Black);
                    }
                    using (FileStream fs = File.Create(fileName))
                    {
                        picture.Save(fs, ImageFormat.Jpeg);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class UsbCameraAdapter : CameraAdapter
    {
        public UsbCameraAdapter(CameraInfo cameraInfo)
            : base(cameraInfo)
        {
        }
    }
}
