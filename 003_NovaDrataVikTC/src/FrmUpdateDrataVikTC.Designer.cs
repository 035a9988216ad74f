namespace Nova.DrataVik.TC
{
    partial class FrmUpdateDrataVikTC
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label_updateStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_updateStatus
            // 
            this.label_updateStatus.AutoSize = true;
            this.label_updateStatus.BackColor = System.Drawing.Color.Transparent;
            this.label_updateStatus.Location = new System.Drawing.Point(52, 26);
            this.label_updateStatus.Name = "label_updateStatus";
            this.label_updateStatus.Size = new System.Drawing.Size(185, 12);
            this.label_updateStatus.TabIndex = 0;
            this.label_updateStatus.Text = "正在升级NovaNebulaTC,请稍候...";
            // 
            // FrmUpdateDrataVikTC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(349, 60);
            this.Controls.Add(this.label_updateStatus);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmUpdateDrataVikTC";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NovaNebulaUpdate";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmUpdateDrataVikTC_FormClosed);
            this.Load += new System.EventHandler(this.FrmUpdateDrataVikTC_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_updateStatus;

    }
}
