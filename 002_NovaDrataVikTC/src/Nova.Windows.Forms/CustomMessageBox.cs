using System.Windows.Forms;

namespace Nova.Windows.Forms
{
    /// <summary>
    /// 消息框
    /// </summary>
    public static class CustomMessageBox
    {
        /// <summary>
        /// 显示模态消息框，返回用户按下的按钮
        /// </summary>
        /// <param name="owner">所属窗体，可为 null</param>
        /// <param name="text">消息内容</param>
        /// <param name="caption">标题</param>
        /// <param name="buttons">显示的按钮</param>
        public static DialogResult ShowCustomMessageBox(Form owner, string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }
    }
}
