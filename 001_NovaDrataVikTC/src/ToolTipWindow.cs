/*
 * Shows a borderless popup with one line of red text, outside the taskbar. Show measures the text
 * and sizes the label and the form around it with small padding. It moves the popup left when it
 * would pass the right edge of the virtual screen, and it enables a timer only for durations of at
 * least one second. On load, the label text can be replaced from _infoTable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nova.DrataVik.TC
{
    public class ToolTipWindow : Form
    {
        private string _langPath;
        private System.Collections.Hashtable _infoTable = null;
        private System.Windows.Forms.Label label_Notice;
        private System.Windows.Forms.Timer timer1;
        private System.ComponentModel.IContainer components = null;

        public ToolTipWindow()    {        InitializeComponent();        }
        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="text">消息内容</param>
        /// <param name="x">消息框显示位置X轴坐标(消息框左上角坐标)</param>
        /// <param name="y">消息框显示位置Y轴坐标</param>
        /// <param name="duration">消息框显示持续时间(秒)，0为持续显示</param>
        public void Show(string text,int x,int y,int duration)   
        {   
            SizeF sf=new SizeF(0f,0f);
            sf = TextRenderer.MeasureText(text, label_Notice.Font);
            //设置计算后的Size值  
            this.label_Notice.Width = 5 +(int)sf.Width ;
            this.label_Notice.Height = 5 + (int)sf.Height;
            this.label_Notice.Location = new Point(5, 5);
            //计算窗口句柄最大宽度  
            Rectangle screenArea = SystemInformation.VirtualScreen;
            this.label_Notice.Text = text;

            this.Width = this.label_Notice.Width + 10;
            this.Height = this.label_Notice.Height + 10;
            // On overflow, the right edge is placed 10 pixels inside the screen width. For
            // example, with width 1920, form 115 and x 1850, Left becomes 1795.
            if (screenArea.Width < this.Width + x)
            {
                this.Location = new Point(screenArea.Width - this.Width - 10, y);
            }
            else
            {
                this.Location = new Point(x, y);
            }
            // Any duration below 1, including 0 and negatives, leaves the timer disabled. A
            // duration of 3 becomes 3000 ms.
            if (duration < 1)   
            {
                //持续显示，不启动计时
                timer1.Interval = 1;
            }
            else
            {
                timer1.Interval = duration * 1000;
            }
            // 启动消息框  
            timer1.Enabled = duration >= 1;
            // The form first appears at the 0.2 opacity set in InitializeComponent. The loop then
            // raises Opacity to 1.0 within this call, with no delay between steps.
            base.Show();
            //动态画出回显的消息框  
            for (int i = 0; i <= 100; i=i+1)    
            {   
                //设置Opacity属性   
                this.Opacity = i / 100.0; 
            }
        }

        private string GetLangInfoText(string infoName, string defaultInfoText)
        {
            // Keys are looked up lowercased. The default is returned when the table is null or
            // lacks the key.
            if (_infoTable != null && _infoTable.Contains(infoName.ToLower()))
            {
                return (string)_infoTable[infoName.ToLower()];
            }
            else
                return defaultInfoText;
        }

        /// <summary>
        /// 窗体加载时
        /// </summary>
        private void ToolTipWindow_Load(object sender, EventArgs e)
        {
            if (this._infoTable != null)
            {
                if (this._infoTable.Contains("label_Notice".ToLower()))
                    this.label_Notice.Text = (string)this._infoTable["label_Notice".ToLower()];
            }
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label_Notice = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label_Notice
            // 
            this.label_Notice.BackColor = System.Drawing.Color.Transparent;
            this.label_Notice.ForeColor = System.Drawing.Color.Red;
            this.label_Notice.Location = new System.Drawing.Point(0, 0);
            this.label_Notice.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_Notice.Name = "label_Notice";
            this.label_Notice.Size = new System.Drawing.Size(260, 33);
            this.label_Notice.TabIndex = 0;
            this.label_Notice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ToolTipWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LemonChiffon;
            this.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(260, 33);
            this.Controls.Add(this.label_Notice);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.Red;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ToolTipWindow";
            this.Opacity = 0.2;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ToolTipWindow";
            this.Load += new System.EventHandler(this.ToolTipWindow_Load);
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            // components owns timer1, so disposing releases the timer too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
