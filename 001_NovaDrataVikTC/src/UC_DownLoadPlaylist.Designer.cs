namespace Nova.DrataVik.TC
{
    partial class UC_DownLoadPlaylist
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer_updateDownLoadProgress = new System.Windows.Forms.Timer(this.components);
            this.timer_updateImportStatus = new System.Windows.Forms.Timer(this.components);
            this.tabPage_onLineDownLoad = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel_main = new Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel();
            this.doublebufferDataGridView_downLoad = new Nova.Control.DoubleBufferControl.DoublebufferDataGridView();
            this.Column_fileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_listName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_fileStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_retryTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_progress = new Nova.Control.DataGridViewProgressBarColumn();
            this.Column_filePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel3 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.label_finishDownLoadTime = new System.Windows.Forms.Label();
            this.label_finishDownLoadTimeText = new System.Windows.Forms.Label();
            this.panel1 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.label_startDownLoadTime = new System.Windows.Forms.Label();
            this.label_startDownLoadTimeText = new System.Windows.Forms.Label();
            this.doubleBufferPanel2 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.crystalButton_downLoadClear = new Nova.Control.CrystalButton();
            this.label_downLoadStatusText = new System.Windows.Forms.Label();
            this.label_listName = new System.Windows.Forms.Label();
            this.label_listNameText = new System.Windows.Forms.Label();
            this.label_listDownLoadStatus = new System.Windows.Forms.Label();
            this.tabControl_listDownLoad = new System.Windows.Forms.TabControl();
            this.tabPage_onLineDownLoad.SuspendLayout();
            this.tableLayoutPanel_main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doublebufferDataGridView_downLoad)).BeginInit();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.doubleBufferPanel2.SuspendLayout();
            this.tabControl_listDownLoad.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage_onLineDownLoad
            // 
            this.tabPage_onLineDownLoad.Controls.Add(this.tableLayoutPanel_main);
            this.tabPage_onLineDownLoad.Location = new System.Drawing.Point(4, 23);
            this.tabPage_onLineDownLoad.Name = "tabPage_onLineDownLoad";
            this.tabPage_onLineDownLoad.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_onLineDownLoad.Size = new System.Drawing.Size(562, 498);
            this.tabPage_onLineDownLoad.TabIndex = 0;
            this.tabPage_onLineDownLoad.Text = "在线清单下载状态";
            this.tabPage_onLineDownLoad.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel_main
            // 
            this.tableLayoutPanel_main.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel_main.ColumnCount = 2;
            this.tableLayoutPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_main.Controls.Add(this.doublebufferDataGridView_downLoad, 0, 1);
            this.tableLayoutPanel_main.Controls.Add(this.panel3, 1, 0);
            this.tableLayoutPanel_main.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel_main.Controls.Add(this.doubleBufferPanel2, 0, 2);
            this.tableLayoutPanel_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_main.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel_main.Name = "tableLayoutPanel_main";
            this.tableLayoutPanel_main.RowCount = 3;
            this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            this.tableLayoutPanel_main.Size = new System.Drawing.Size(556, 492);
            this.tableLayoutPanel_main.TabIndex = 0;
            // 
            // doublebufferDataGridView_downLoad
            // 
            this.doublebufferDataGridView_downLoad.AllowUserToAddRows = false;
            this.doublebufferDataGridView_downLoad.AllowUserToResizeRows = false;
            this.doublebufferDataGridView_downLoad.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.doublebufferDataGridView_downLoad.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.doublebufferDataGridView_downLoad.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_fileName,
            this.Column_listName,
            this.Column_fileStatus,
            this.Column_retryTime,
            this.Column_progress,
            this.Column_filePath});
            this.tableLayoutPanel_main.SetColumnSpan(this.doublebufferDataGridView_downLoad, 2);
            this.doublebufferDataGridView_downLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doublebufferDataGridView_downLoad.Location = new System.Drawing.Point(3, 50);
            this.doublebufferDataGridView_downLoad.Name = "doublebufferDataGridView_downLoad";
            this.doublebufferDataGridView_downLoad.RowHeadersVisible = false;
            this.doublebufferDataGridView_downLoad.RowTemplate.Height = 23;
            this.doublebufferDataGridView_downLoad.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.doublebufferDataGridView_downLoad.Size = new System.Drawing.Size(550, 362);
            this.doublebufferDataGridView_downLoad.TabIndex = 120;
            // 
            // Column_fileName
            // 
            this.Column_fileName.DataPropertyName = "RemoteFileName";
            this.Column_fileName.FillWeight = 65F;
            this.Column_fileName.HeaderText = "文件名";
            this.Column_fileName.Name = "Column_fileName";
            this.Column_fileName.ReadOnly = true;
            this.Column_fileName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_listName
            // 
            this.Column_listName.DataPropertyName = "ListName";
            this.Column_listName.FillWeight = 65F;
            this.Column_listName.HeaderText = "列表名";
            this.Column_listName.Name = "Column_listName";
            this.Column_listName.ReadOnly = true;
            this.Column_listName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_fileStatus
            // 
            this.Column_fileStatus.DataPropertyName = "FileStatus";
            this.Column_fileStatus.FillWeight = 65F;
            this.Column_fileStatus.HeaderText = "文件状态";
            this.Column_fileStatus.Name = "Column_fileStatus";
            this.Column_fileStatus.ReadOnly = true;
            this.Column_fileStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_retryTime
            // 
            this.Column_retryTime.DataPropertyName = "ReTryTime";
            this.Column_retryTime.FillWeight = 65F;
            this.Column_retryTime.HeaderText = "重试次数";
            this.Column_retryTime.Name = "Column_retryTime";
            this.Column_retryTime.ReadOnly = true;
            this.Column_retryTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_progress
            // 
            this.Column_progress.DataPropertyName = "TransmitePercentage";
            this.Column_progress.HeaderText = "下载进度";
            this.Column_progress.Maximum = 100;
            this.Column_progress.Mimimum = 0;
            this.Column_progress.Name = "Column_progress";
            this.Column_progress.ReadOnly = true;
            this.Column_progress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column_filePath
            // 
            this.Column_filePath.DataPropertyName = "FileFullPath";
            this.Column_filePath.HeaderText = "文件路径";
            this.Column_filePath.Name = "Column_filePath";
            this.Column_filePath.ReadOnly = true;
            this.Column_filePath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label_finishDownLoadTime);
            this.panel3.Controls.Add(this.label_finishDownLoadTimeText);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(281, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(272, 41);
            this.panel3.TabIndex = 121;
            // 
            // label_finishDownLoadTime
            // 
            this.label_finishDownLoadTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_finishDownLoadTime.AutoSize = true;
            this.label_finishDownLoadTime.BackColor = System.Drawing.Color.Transparent;
            this.label_finishDownLoadTime.Location = new System.Drawing.Point(140, 15);
            this.label_finishDownLoadTime.Name = "label_finishDownLoadTime";
            this.label_finishDownLoadTime.Size = new System.Drawing.Size(0, 14);
            this.label_finishDownLoadTime.TabIndex = 125;
            // 
            // label_finishDownLoadTimeText
            // 
            this.label_finishDownLoadTimeText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_finishDownLoadTimeText.BackColor = System.Drawing.Color.Transparent;
            this.label_finishDownLoadTimeText.Location = new System.Drawing.Point(3, 5);
            this.label_finishDownLoadTimeText.Name = "label_finishDownLoadTimeText";
            this.label_finishDownLoadTimeText.Size = new System.Drawing.Size(133, 36);
            this.label_finishDownLoadTimeText.TabIndex = 124;
            this.label_finishDownLoadTimeText.Text = "完成下载时间：";
            this.label_finishDownLoadTimeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label_startDownLoadTime);
            this.panel1.Controls.Add(this.label_startDownLoadTimeText);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(272, 41);
            this.panel1.TabIndex = 0;
            // 
            // label_startDownLoadTime
            // 
            this.label_startDownLoadTime.AutoSize = true;
            this.label_startDownLoadTime.BackColor = System.Drawing.Color.Transparent;
            this.label_startDownLoadTime.Location = new System.Drawing.Point(130, 15);
            this.label_startDownLoadTime.Name = "label_startDownLoadTime";
            this.label_startDownLoadTime.Size = new System.Drawing.Size(0, 14);
            this.label_startDownLoadTime.TabIndex = 123;
            // 
            // label_startDownLoadTimeText
            // 
            this.label_startDownLoadTimeText.BackColor = System.Drawing.Color.Transparent;
            this.label_startDownLoadTimeText.Location = new System.Drawing.Point(-1, 5);
            this.label_startDownLoadTimeText.Name = "label_startDownLoadTimeText";
            this.label_startDownLoadTimeText.Size = new System.Drawing.Size(125, 36);
            this.label_startDownLoadTimeText.TabIndex = 122;
            this.label_startDownLoadTimeText.Text = "开始下载时间：";
            this.label_startDownLoadTimeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // doubleBufferPanel2
            // 
            this.tableLayoutPanel_main.SetColumnSpan(this.doubleBufferPanel2, 2);
            this.doubleBufferPanel2.Controls.Add(this.crystalButton_downLoadClear);
            this.doubleBufferPanel2.Controls.Add(this.label_downLoadStatusText);
            this.doubleBufferPanel2.Controls.Add(this.label_listName);
            this.doubleBufferPanel2.Controls.Add(this.label_listNameText);
            this.doubleBufferPanel2.Controls.Add(this.label_listDownLoadStatus);
            this.doubleBufferPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel2.Location = new System.Drawing.Point(3, 418);
            this.doubleBufferPanel2.Name = "doubleBufferPanel2";
            this.doubleBufferPanel2.Size = new System.Drawing.Size(550, 71);
            this.doubleBufferPanel2.TabIndex = 123;
            // 
            // crystalButton_downLoadClear
            // 
            this.crystalButton_downLoadClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_downLoadClear.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_downLoadClear.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_downLoadClear.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_downLoadClear.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_downLoadClear.ButtonCornorRadius = 3;
            this.crystalButton_downLoadClear.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_downLoadClear.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_downLoadClear.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_downLoadClear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_downLoadClear.IsButtonFoucs = false;
            this.crystalButton_downLoadClear.Location = new System.Drawing.Point(486, 28);
            this.crystalButton_downLoadClear.Name = "crystalButton_downLoadClear";
            this.crystalButton_downLoadClear.Size = new System.Drawing.Size(47, 34);
            this.crystalButton_downLoadClear.TabIndex = 18;
            this.crystalButton_downLoadClear.Text = "清空";
            this.crystalButton_downLoadClear.Transparency = 50;
            this.crystalButton_downLoadClear.UseVisualStyleBackColor = false;
            // 
            // label_downLoadStatusText
            // 
            this.label_downLoadStatusText.AutoSize = true;
            this.label_downLoadStatusText.Location = new System.Drawing.Point(7, 48);
            this.label_downLoadStatusText.Name = "label_downLoadStatusText";
            this.label_downLoadStatusText.Size = new System.Drawing.Size(34, 14);
            this.label_downLoadStatusText.TabIndex = 122;
            this.label_downLoadStatusText.Text = "状态:";
            this.label_downLoadStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_listName
            // 
            this.label_listName.AutoSize = true;
            this.label_listName.Location = new System.Drawing.Point(106, 15);
            this.label_listName.Name = "label_listName";
            this.label_listName.Size = new System.Drawing.Size(0, 14);
            this.label_listName.TabIndex = 121;
            this.label_listName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_listNameText
            // 
            this.label_listNameText.AutoSize = true;
            this.label_listNameText.Location = new System.Drawing.Point(7, 15);
            this.label_listNameText.Name = "label_listNameText";
            this.label_listNameText.Size = new System.Drawing.Size(46, 14);
            this.label_listNameText.TabIndex = 120;
            this.label_listNameText.Text = "列表名:";
            this.label_listNameText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label_listDownLoadStatus
            // 
            this.label_listDownLoadStatus.AutoSize = true;
            this.label_listDownLoadStatus.BackColor = System.Drawing.Color.Transparent;
            this.label_listDownLoadStatus.Location = new System.Drawing.Point(106, 48);
            this.label_listDownLoadStatus.Name = "label_listDownLoadStatus";
            this.label_listDownLoadStatus.Size = new System.Drawing.Size(0, 14);
            this.label_listDownLoadStatus.TabIndex = 119;
            this.label_listDownLoadStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabControl_listDownLoad
            // 
            this.tabControl_listDownLoad.Controls.Add(this.tabPage_onLineDownLoad);
            this.tabControl_listDownLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_listDownLoad.Location = new System.Drawing.Point(0, 0);
            this.tabControl_listDownLoad.Name = "tabControl_listDownLoad";
            this.tabControl_listDownLoad.SelectedIndex = 0;
            this.tabControl_listDownLoad.Size = new System.Drawing.Size(570, 525);
            this.tabControl_listDownLoad.TabIndex = 125;
            // 
            // UC_DownLoadPlaylist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::Nova.DrataVik.TC.Properties.Resources.newLayout;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.tabControl_listDownLoad);
            this.Font = new System.Drawing.Font("Calibri", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "UC_DownLoadPlaylist";
            this.Size = new System.Drawing.Size(570, 525);
            this.Load += new System.EventHandler(this.UC_DownLoadPlaylist_Load);
            this.tabPage_onLineDownLoad.ResumeLayout(false);
            this.tableLayoutPanel_main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.doublebufferDataGridView_downLoad)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.doubleBufferPanel2.ResumeLayout(false);
            this.doubleBufferPanel2.PerformLayout();
            this.tabControl_listDownLoad.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Timer timer_updateDownLoadProgress;
        private System.Windows.Forms.Timer timer_updateImportStatus;
        private System.Windows.Forms.TabPage tabPage_onLineDownLoad;
        private Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel tableLayoutPanel_main;
        private Nova.Control.DoubleBufferControl.DoublebufferDataGridView doublebufferDataGridView_downLoad;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_fileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_listName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_fileStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_retryTime;
        private Nova.Control.DataGridViewProgressBarColumn Column_progress;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_filePath;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel panel3;
        private System.Windows.Forms.Label label_finishDownLoadTime;
        private System.Windows.Forms.Label label_finishDownLoadTimeText;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel panel1;
        private System.Windows.Forms.Label label_startDownLoadTime;
        private System.Windows.Forms.Label label_startDownLoadTimeText;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel2;
        private Nova.Control.CrystalButton crystalButton_downLoadClear;
        private System.Windows.Forms.Label label_downLoadStatusText;
        private System.Windows.Forms.Label label_listName;
        private System.Windows.Forms.Label label_listNameText;
        private System.Windows.Forms.Label label_listDownLoadStatus;
        private System.Windows.Forms.TabControl tabControl_listDownLoad;
    }
}
