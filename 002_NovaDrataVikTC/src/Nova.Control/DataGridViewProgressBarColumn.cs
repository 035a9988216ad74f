using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nova.Control
{
    /// <summary>
    /// 进度条列：单元格的整数值在 Mimimum 和 Maximum 之间画成进度条，并写出百分比
    /// </summary>
    public class DataGridViewProgressBarColumn : DataGridViewColumn
    {
        private int _maximum = 100;
        private int _mimimum;

        public DataGridViewProgressBarColumn()
            : base(new DataGridViewProgressBarCell())
        {
        }

        /// <summary>
        /// 最大值（进度满格）
        /// </summary>
        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

        /// <summary>
        /// 最小值（进度为空）
        /// </summary>
        public int Mimimum
        {
            get { return _mimimum; }
            set { _mimimum = value; }
        }
    }

    /// <summary>
    /// 进度条单元格
    /// </summary>
    internal class DataGridViewProgressBarCell : DataGridViewTextBoxCell
    {
        public override Type ValueType
        {
            get { return typeof(int); }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // 背景、边框和选中色照常画，文字由进度条代替
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts & ~(DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.ErrorIcon));
            if ((paintParts & DataGridViewPaintParts.ContentForeground) == 0)
            {
                return;
            }

            DataGridViewProgressBarColumn column = OwningColumn as DataGridViewProgressBarColumn;
            int min = column != null ? column.Mimimum : 0;
            int max = column != null ? column.Maximum : 100;
            int val = value is int ? (int)value : min;
            val = Math.Max(min, Math.Min(max, val));
            int percent = max > min ? (int)((long)(val - min) * 100 / (max - min)) : 0;

            Rectangle bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 3, cellBounds.Width - 5, cellBounds.Height - 7);
            if (bar.Width <= 0 || bar.Height <= 0)
            {
                return;
            }
            graphics.FillRectangle(Brushes.White, bar);
            graphics.FillRectangle(Brushes.LimeGreen, bar.X, bar.Y, bar.Width * percent / 100, bar.Height);
            graphics.DrawRectangle(Pens.Gray, bar);
            TextRenderer.DrawText(graphics, percent + "%", cellStyle.Font, bar, cellStyle.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
