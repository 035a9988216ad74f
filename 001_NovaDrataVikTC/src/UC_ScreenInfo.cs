/*
 * Shows and edits a screen rectangle (start X and Y, width and height) in four numeric spinners on
 * a double-buffered user control. Each int property reads or writes its spinner's Value directly,
 * so the spinners hold all of the state.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Nova.Control.DoubleBufferControl;

namespace Nova.DrataVik.TC
{
	public class UC_ScreenInfo : DoubleBufferUserControl
	{
		private Hashtable _infoTable;
		private System.Windows.Forms.NumericUpDown numericUpDown_Height;
		private System.Windows.Forms.Label label_Height;
		private System.Windows.Forms.NumericUpDown numericUpDown_Width;
		private System.Windows.Forms.Label label_Width;
		private System.Windows.Forms.NumericUpDown numericUpDown_StartY;
		private System.Windows.Forms.Label label_StartY;
		private System.Windows.Forms.NumericUpDown numericUpDown_StartX;
		private System.Windows.Forms.Label label_X;
		private System.ComponentModel.IContainer components = null;

		public UC_ScreenInfo()
		{
			InitializeComponent();
		}

		#region 属性定义
		/// <summary>
		/// 起始坐标
		/// </summary>
		public int StartX
		{
			get
			{
			    return (int)this.numericUpDown_StartX.Value;
			}
			set
			{
			    // StartX and StartY accept 0 to 99999, and assigning a value outside that range
			    // makes the NumericUpDown throw ArgumentOutOfRangeException.
			    this.numericUpDown_StartX.Value = value;
			}
		}
		/// <summary>
		/// 起始坐标
		/// </summary>
		public int StartY
		{
			get
			{
				return (int)this.numericUpDown_StartY.Value;
			}
			set
			{
				this.numericUpDown_StartY.Value = value;
			}
		}
		/// <summary>
		/// 屏幕宽度
		/// </summary>
		public int ScreenWidth
		{
			get
			{
				return (int)this.numericUpDown_Width.Value;
			}
			set
			{
				// Width and height have a Minimum of 1, so assigning 0 also throws.
				this.numericUpDown_Width.Value = value;
			}
		}
		/// <summary>
		/// 屏幕高度
		/// </summary>
		public int ScreenHeight
		{
			get
			{
				return (int)this.numericUpDown_Height.Value;
			}
			set
			{
				this.numericUpDown_Height.Value = value;
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			// Child components are released only on explicit disposal, not when called from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The BeginInit/EndInit bracket lets Minimum, Maximum and Value be set in any order
		/// without range checks in between.
		/// </summary>
		private void InitializeComponent()
		{
			this.numericUpDown_Height = new System.Windows.Forms.NumericUpDown();
			this.label_Height = new System.Windows.Forms.Label();
			this.numericUpDown_Width = new System.Windows.Forms.NumericUpDown();
			this.label_Width = new System.Windows.Forms.Label();
			this.numericUpDown_StartY = new System.Windows.Forms.NumericUpDown();
			this.label_StartY = new System.Windows.Forms.Label();
			this.numericUpDown_StartX = new System.Windows.Forms.NumericUpDown();
			this.label_X = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Height)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Width)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StartY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StartX)).BeginInit();
			this.SuspendLayout();
			// 
			// numericUpDown_Height
			// 
			this.numericUpDown_Height.Location = new System.Drawing.Point(297, 47);
			this.numericUpDown_Height.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.numericUpDown_Height.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.numericUpDown_Height.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown_Height.Name = "numericUpDown_Height";
			this.numericUpDown_Height.Size = new System.Drawing.Size(72, 21);
			this.numericUpDown_Height.TabIndex = 15;
			this.numericUpDown_Height.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// label_Height
			// 
			this.label_Height.Location = new System.Drawing.Point(199, 44);
			this.label_Height.Name = "label_Height";
			this.label_Height.Size = new System.Drawing.Size(91, 21);
			this.label_Height.TabIndex = 14;
			this.label_Height.Text = "高度:";
			this.label_Height.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDown_Width
			// 
			this.numericUpDown_Width.Location = new System.Drawing.Point(297, 15);
			this.numericUpDown_Width.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.numericUpDown_Width.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.numericUpDown_Width.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericUpDown_Width.Name = "numericUpDown_Width";
			this.numericUpDown_Width.Size = new System.Drawing.Size(72, 21);
			this.numericUpDown_Width.TabIndex = 13;
			this.numericUpDown_Width.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// label_Width
			// 
			this.label_Width.Location = new System.Drawing.Point(199, 14);
			this.label_Width.Name = "label_Width";
			this.label_Width.Size = new System.Drawing.Size(93, 21);
			this.label_Width.TabIndex = 12;
			this.label_Width.Text = "宽度:";
			this.label_Width.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDown_StartY
			// 
			this.numericUpDown_StartY.Location = new System.Drawing.Point(106, 47);
			this.numericUpDown_StartY.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.numericUpDown_StartY.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.numericUpDown_StartY.Name = "numericUpDown_StartY";
			this.numericUpDown_StartY.Size = new System.Drawing.Size(72, 21);
			this.numericUpDown_StartY.TabIndex = 11;
			// 
			// label_StartY
			// 
			this.label_StartY.Location = new System.Drawing.Point(15, 44);
			this.label_StartY.Name = "label_StartY";
			this.label_StartY.Size = new System.Drawing.Size(86, 21);
			this.label_StartY.TabIndex = 10;
			this.label_StartY.Text = "起始Y:";
			this.label_StartY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDown_StartX
			// 
			this.numericUpDown_StartX.Location = new System.Drawing.Point(106, 15);
			this.numericUpDown_StartX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.numericUpDown_StartX.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.numericUpDown_StartX.Name = "numericUpDown_StartX";
			this.numericUpDown_StartX.Size = new System.Drawing.Size(72, 21);
			this.numericUpDown_StartX.TabIndex = 9;
			// 
			// label_X
			// 
			this.label_X.Location = new System.Drawing.Point(13, 14);
			this.label_X.Name = "label_X";
			this.label_X.Size = new System.Drawing.Size(88, 21);
			this.label_X.TabIndex = 8;
			this.label_X.Text = "起始X:";
			this.label_X.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// UC_ScreenInfo
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.numericUpDown_Height);
			this.Controls.Add(this.label_Height);
			this.Controls.Add(this.numericUpDown_Width);
			this.Controls.Add(this.label_Width);
			this.Controls.Add(this.numericUpDown_StartY);
			this.Controls.Add(this.label_StartY);
			this.Controls.Add(this.numericUpDown_StartX);
			this.Controls.Add(this.label_X);
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.Name = "UC_ScreenInfo";
			this.Size = new System.Drawing.Size(420, 100);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Height)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_Width)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StartY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown_StartX)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
