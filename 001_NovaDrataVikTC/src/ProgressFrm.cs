using System.Drawing;
using System.Windows.Forms;

namespace Nova.DrataVik.TC
{
    /// <summary>
    /// 离线导入时盖在屏上显示导入进度的窗口
    /// </summary>
    public class ProgressFrm : Form
    {
        private Label label_progress;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ProgressFrm()
        {
            label_progress = new Label();
            label_progress.Dock = DockStyle.Fill;
            label_progress.TextAlign = ContentAlignment.MiddleCenter;
            label_progress.Font = new Font(label_progress.Font.FontFamily, 20f);
            label_progress.ForeColor = Color.White;
            Controls.Add(label_progress);
            BackColor = Color.Black;
            // With no border there is no title bar, so the user cannot drag or close it that way.
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            // With a manual start position, the form opens at whatever Location the caller sets
            // before showing it.
            StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// 显示进度文字
        /// </summary>
        /// <param name="text">进度文字</param>
        public void UpdateProgress(string text)
        {
            label_progress.Text = text;
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void CloseFrm()
        {
            Close();
        }
    }
}
