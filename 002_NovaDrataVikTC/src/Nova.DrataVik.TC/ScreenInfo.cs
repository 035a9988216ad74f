using System;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 屏体的位置和大小（像素）；新建的屏体为1920×1080，位于(0,0)
    /// </summary>
    [Serializable]
    public class ScreenInfo
    {
        public int X;
        public int Y;
        public int Width = 1920;
        public int Height = 1080;
    }

    /// <summary>
    /// 播放器属性，默认使用高级渲染模式
    /// </summary>
    [Serializable]
    public class PlaySetting
    {
        /// <summary>
        /// 特效是否垂直同步
        /// </summary>
        public bool IsVsyncDrawEffect;

        /// <summary>
        /// 视频是否用普通模式渲染
        /// </summary>
        public bool IsNormalRender;

        /// <summary>
        /// 是否防止视频卡顿
        /// </summary>
        public bool IsPreventVideoStuck;
    }
}
