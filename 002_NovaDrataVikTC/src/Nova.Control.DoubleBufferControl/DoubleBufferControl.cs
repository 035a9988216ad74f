using System.Windows.Forms;

namespace Nova.Control.DoubleBufferControl
{
    /// <summary>
    /// 双缓冲的用户控件，重绘时不闪烁
    /// </summary>
    public class DoubleBufferUserControl : UserControl
    {
        public DoubleBufferUserControl()
        {
            this.DoubleBuffered = true;
        }
    }

    /// <summary>
    /// 双缓冲的面板
    /// </summary>
    public class DoubleBufferPanel : Panel
    {
        public DoubleBufferPanel()
        {
            this.DoubleBuffered = true;
        }
    }

    /// <summary>
    /// 双缓冲的表格布局面板
    /// </summary>
    public class DoubleBufferTableLayoutPanel : TableLayoutPanel
    {
        public DoubleBufferTableLayoutPanel()
        {
            this.DoubleBuffered = true;
        }
    }

    /// <summary>
    /// 双缓冲的分组框
    /// </summary>
    public class DoublebufferGroupBox : GroupBox
    {
        public DoublebufferGroupBox()
        {
            this.DoubleBuffered = true;
        }
    }

    /// <summary>
    /// 双缓冲的表格，刷新进度时不闪烁
    /// </summary>
    public class DoublebufferDataGridView : DataGridView
    {
        public DoublebufferDataGridView()
        {
            this.DoubleBuffered = true;
        }
    }
}
