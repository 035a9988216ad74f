using System.Drawing;
using System.Windows.Forms;

namespace Nova.Drawing
{
    /// <summary>
    /// 切换语言时调整界面字体
    /// </summary>
    public static class FontAdjuster
    {
        /// <summary>
        /// 把控件及其所有子控件的字体换成给定的字体和字号，各控件保留自己的字形（粗体等）
        /// </summary>
        /// <param name="ctrl">控件</param>
        /// <param name="font">字体和字号</param>
        /// <param name="autoScaleMode">容器控件换字体前设定的缩放方式，None 时换字体不改变布局</param>
        public static void UpdateCtrlFont(System.Windows.Forms.Control ctrl, Font font, AutoScaleMode autoScaleMode)
        {
            ContainerControl container = ctrl as ContainerControl;
            if (container != null)
            {
                // This is set before Font changes, because a container scaling by font re-lays out
                // its children when its Font changes.
                container.AutoScaleMode = autoScaleMode;
            }
            // The style comes from the control's current font, so bold or italic survives.
            ctrl.Font = new Font(font.FontFamily, font.Size, ctrl.Font.Style);
            foreach (System.Windows.Forms.Control child in ctrl.Controls)
            {
                // The recursion reaches every nested child.
                UpdateCtrlFont(child, font, autoScaleMode);
            }
        }
    }
}
