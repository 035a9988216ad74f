using System;

namespace Nova.Class
{
    /// <summary>
    /// 报警类型：温度过高、湿度过高，及其解除
    /// </summary>
    public enum AlarmTypes
    {
        bwatemp_h,
        bwatemp_h_exit,
        bwahumidity_t,
        bwahumidity_t_exit
    }

    /// <summary>
    /// 一条报警信息
    /// </summary>
    [Serializable]
    public class AlarmInfo
    {
        public AlarmTypes Type;
    }
}
