/*
 * Hosts a camera preview inside a WinForms control. The display button asks the camera adapter
 * passed to the constructor to draw into the preview player's window, then shows whether that
 * worked in the status strip. The stop button does not touch the camera and only raises
 * StopPreviewEvent for the host to handle. Status texts come from a language table read when the
 * control loads, with built-in Chinese texts used when no entry is found.
 */
namespace Nova.DrataVik.TC
{
    using Nova.Camera.Common;
    using Nova.Control;
    using Nova.Control.DoubleBufferControl;
    using Nova.Resource.Language;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    internal partial class UC_USBCamera : DoubleBufferUserControl
    {
        private IContainer components = null;
        private ICameraAdapter _camera = null;
        private string _langName;
        private Hashtable _infoTable;
        private CrystalButton crystalButton_display;
        private CrystalButton crystalButton_stopDisplay;
        private DoublebufferGroupBox doublebufferGroupBox_display;
        private StatusStrip statusStrip_status;
        private ToolStripStatusLabel toolStripStatusLabel_cameraConResult;
        private ToolStripStatusLabel toolStripStatusLabel_cameraStatus;
        private AForge.Controls.VideoSourcePlayer videoSourcePlayer_preview;
        private DoubleBufferPanel doubleBufferPanel1;

        public event EventHandler StopPreviewEvent;

        public UC_USBCamera(ICameraAdapter camStatus, string langName)
        {
            this.InitializeComponent();
            this._camera = camStatus;
            this._langName = langName;
        }

        /// <summary>
        /// 加载时读入语言包中的提示文字；内置中文时没有语言包
        /// </summary>
        private void UC_USBCamera_Load(object sender, EventArgs e)
        {
            this._infoTable = MultiLanguageUtils.GetLanguageTable(this._langName);
        }

        private void crystalButton_display_Click(object sender, EventArgs e)
        {
            // The adapter gets the player's native window handle and renders into it directly; its
            // boolean result picks which status text is shown.
            if (this._camera.Display(this.videoSourcePlayer_preview.Handle))
            {
                this.toolStripStatusLabel_cameraStatus.Text = this.GetLangInfoText("PreviewSucc", "预览成功");
            }
            else
            {
                this.toolStripStatusLabel_cameraStatus.Text = this.GetLangInfoText("PreviewFailed", "预览失败");
            }
        }

        private void crystalButton_stopDisplay_Click(object sender, EventArgs e)
        {
            // Stopping is left entirely to subscribers, and nothing happens if none are attached.
            if (this.StopPreviewEvent != null)
            {
                // Sender and arguments are both passed as null, so handlers must not read either.
                this.StopPreviewEvent(null, null);
            }
        }

        /// <summary>
        /// Returns the table entry for a key, or the given default when there is none.
        /// </summary>
        private string GetLangInfoText(string infoName, string defaultInfoText)
        {
            // Keys are lowercased before lookup, so table keys must be stored in lowercase, for
            // example "PreviewSucc" is looked up as "previewsucc". A null table, as before Load
            // runs, always yields the default.
            if ((this._infoTable != null) && this._infoTable.Contains(infoName.ToLower()))
            {
                // The entry is cast to string, so a non-string value in the table would throw
                // here.
                return (string)this._infoTable[infoName.ToLower()];
            }
            return defaultInfoText;
        }

        private void InitializeComponent()
        {
            this.statusStrip_status = new StatusStrip();
            this.toolStripStatusLabel_cameraStatus = new ToolStripStatusLabel();
            this.toolStripStatusLabel_cameraConResult = new ToolStripStatusLabel();
            this.doublebufferGroupBox_display = new DoublebufferGroupBox();
            this.doubleBufferPanel1 = new DoubleBufferPanel();
            this.videoSourcePlayer_preview = new AForge.Controls.VideoSourcePlayer();
            this.crystalButton_display = new CrystalButton();
            this.crystalButton_stopDisplay = new CrystalButton();
            this.statusStrip_status.SuspendLayout();
            this.doublebufferGroupBox_display.SuspendLayout();
            this.doubleBufferPanel1.SuspendLayout();
            base.SuspendLayout();
            this.statusStrip_status.BackColor = Color.Transparent;
            this.statusStrip_status.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabel_cameraStatus, this.toolStripStatusLabel_cameraConResult });
            this.statusStrip_status.Location = new Point(0, 0x13c);
            this.statusStrip_status.Name = "statusStrip_status";
            this.statusStrip_status.Size = new Size(0x2ec, 0x16);
            this.statusStrip_status.TabIndex = 0x28;
            this.statusStrip_status.Text = "statusStrip1";
            this.toolStripStatusLabel_cameraStatus.Name = "toolStripStatusLabel_cameraStatus";
            this.toolStripStatusLabel_cameraStatus.Size = new Size(0, 0x11);
            this.toolStripStatusLabel_cameraConResult.Name = "toolStripStatusLabel_cameraConResult";
            this.toolStripStatusLabel_cameraConResult.Size = new Size(0, 0x11);
            this.doublebufferGroupBox_display.BackColor = Color.Transparent;
            this.doublebufferGroupBox_display.Controls.Add(this.doubleBufferPanel1);
            this.doublebufferGroupBox_display.ForeColor = SystemColors.ControlText;
            this.doublebufferGroupBox_display.Location = new Point(1, 1);
            this.doublebufferGroupBox_display.Margin = new Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_display.Name = "doublebufferGroupBox_display";
            this.doublebufferGroupBox_display.Padding = new Padding(3, 2, 3, 2);
            this.doublebufferGroupBox_display.Size = new Size(640, 0x139);
            this.doublebufferGroupBox_display.TabIndex = 0x29;
            this.doublebufferGroupBox_display.TabStop = false;
            this.doublebufferGroupBox_display.Text = "预览区域";
            this.doubleBufferPanel1.AutoScroll = true;
            this.doubleBufferPanel1.Controls.Add(this.videoSourcePlayer_preview);
            this.doubleBufferPanel1.Dock = DockStyle.Fill;
            this.doubleBufferPanel1.Location = new Point(3, 0x10);
            this.doubleBufferPanel1.Margin = new Padding(3, 2, 3, 2);
            this.doubleBufferPanel1.Name = "doubleBufferPanel1";
            this.doubleBufferPanel1.Size = new Size(0x27a, 0x127);
            this.doubleBufferPanel1.TabIndex = 1;
            this.videoSourcePlayer_preview.Location = new Point(0, 0);
            this.videoSourcePlayer_preview.Margin = new Padding(3, 2, 3, 2);
            this.videoSourcePlayer_preview.Name = "videoSourcePlayer_preview";
            this.videoSourcePlayer_preview.Size = new Size(0x268, 0x1ce);
            this.videoSourcePlayer_preview.TabIndex = 1;
            this.videoSourcePlayer_preview.Text = "videoSourcePlayer1";
            this.videoSourcePlayer_preview.VideoSource = null;
            this.crystalButton_display.BackColor = Color.DodgerBlue;
            this.crystalButton_display.BottonActivatedColor = Color.DeepSkyBlue;
            this.crystalButton_display.ButtonBusyBorderColor = Color.LightSlateGray;
            this.crystalButton_display.ButtonClickColor = Color.FromArgb(0, 0xc0, 0xc0);
            this.crystalButton_display.ButtonCornorRadius = 3;
            this.crystalButton_display.ButtonFreeBorderColor = Color.LightSlateGray;
            this.crystalButton_display.ButtonSelectedColor = Color.FromArgb(0, 0xc0, 0);
            this.crystalButton_display.ForeColor = Color.MidnightBlue;
            this.crystalButton_display.ImageAlign = ContentAlignment.MiddleLeft;
            this.crystalButton_display.IsButtonFoucs = false;
            this.crystalButton_display.Location = new Point(0x287, 0xf2);
            this.crystalButton_display.Margin = new Padding(3, 2, 3, 2);
            this.crystalButton_display.Name = "crystalButton_display";
            this.crystalButton_display.Size = new Size(0x60, 0x21);
            this.crystalButton_display.TabIndex = 0x1d;
            this.crystalButton_display.Text = "启动预览";
            this.crystalButton_display.Transparency = 50;
            this.crystalButton_display.UseVisualStyleBackColor = false;
            this.crystalButton_display.Click += new EventHandler(this.crystalButton_display_Click);
            this.crystalButton_stopDisplay.BackColor = Color.DodgerBlue;
            this.crystalButton_stopDisplay.BottonActivatedColor = Color.DeepSkyBlue;
            this.crystalButton_stopDisplay.ButtonBusyBorderColor = Color.LightSlateGray;
            this.crystalButton_stopDisplay.ButtonClickColor = Color.FromArgb(0, 0xc0, 0xc0);
            this.crystalButton_stopDisplay.ButtonCornorRadius = 3;
            this.crystalButton_stopDisplay.ButtonFreeBorderColor = Color.LightSlateGray;
            this.crystalButton_stopDisplay.ButtonSelectedColor = Color.FromArgb(0, 0xc0, 0);
            this.crystalButton_stopDisplay.ForeColor = Color.MidnightBlue;
            this.crystalButton_stopDisplay.ImageAlign = ContentAlignment.MiddleLeft;
            this.crystalButton_stopDisplay.IsButtonFoucs = false;
            this.crystalButton_stopDisplay.Location = new Point(650, 0x11a);
            this.crystalButton_stopDisplay.Margin = new Padding(3, 2, 3, 2);
            this.crystalButton_stopDisplay.Name = "crystalButton_stopDisplay";
            this.crystalButton_stopDisplay.Size = new Size(0x60, 0x21);
            this.crystalButton_stopDisplay.TabIndex = 0x1f;
            this.crystalButton_stopDisplay.Text = "停止预览";
            this.crystalButton_stopDisplay.Transparency = 50;
            this.crystalButton_stopDisplay.UseVisualStyleBackColor = false;
            this.crystalButton_stopDisplay.Click += new EventHandler(this.crystalButton_stopDisplay_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.statusStrip_status);
            base.Controls.Add(this.crystalButton_stopDisplay);
            base.Controls.Add(this.crystalButton_display);
            base.Controls.Add(this.doublebufferGroupBox_display);
            base.Margin = new Padding(3, 2, 3, 2);
            base.Name = "UC_USBCamera";
            base.Size = new Size(0x2ec, 0x152);
            this.Load += new EventHandler(this.UC_USBCamera_Load);
            this.statusStrip_status.ResumeLayout(false);
            this.statusStrip_status.PerformLayout();
            this.doublebufferGroupBox_display.ResumeLayout(false);
            this.doubleBufferPanel1.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
