/*
 * Defines a fixed argument object for a playlist download-complete handler, and a Windows Forms
 * user control for DVI encryption settings. The control places a UC_EncryptConfig editor, built on
 * the DVI encryption config file, inside its panel. Labels below the editor show the last-read
 * time, the read status and the submit time. Callers set these values through properties, and each
 * setter passes the string through SetControlText, which moves to the UI thread and turns status
 * codes "0" to "3" into localized text. The save button asks the editor to write the config file
 * and shows the returned SaveFileResult as a message box, and LoadDviConfig reloads the editor
 * from the same file.
 */
namespace Nova.DrataVik.TC
{
    using Nova.Control;
    using Nova.LCT.GigabitSystem.UI;
    using Nova.Windows.Forms;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Carries the target list name, the download info and a callback token. The constructor sets
    /// all three and they are exposed read-only. It does not derive from EventArgs.
    /// </summary>
    public class DownLoadCompleteEventArgs
    {
        //------------------------字段------------------------
        private DownLoadPlayListResInfo _downLoadInfo;

        private object _token;

        private string _listName;

        /////------------------------属性------------------------
        /// <summary>
        /// 下载信息
        /// </summary>
        public DownLoadPlayListResInfo DownLoadInfo
        {
            get { return _downLoadInfo; }
        }

        /// <summary>
        /// 下发回调令牌
        /// </summary>
        public object Token
        {
            get { return _token; }
        }

        /// <summary>
        /// 下载位置
        /// </summary>
        public string ListName
        {
            get { return this._listName; }
        }

        /// <summary>
        /// 初始化DownLoadCompleteEventArgs类型的新实例
        /// </summary>
        /// <param name="listName">下发到的位置</param>
        /// <param name="downLoadInfo">下载信息</param>
        /// <param name="token">下发回调令牌</param>
        public DownLoadCompleteEventArgs(string listName, DownLoadPlayListResInfo downLoadInfo, object token)
        {
            _listName = listName;
            _downLoadInfo = downLoadInfo;
            _token = token;
        }
    }

    /// <summary>
    /// 播放列表下载完毕事件的处理方法
    /// </summary>
    public delegate void DownLoadCompleteEventHandler(object sender, DownLoadCompleteEventArgs e);

    /// <summary>
    /// 数字加密配置信息对象
    /// </summary>
    public class UC_EncryptConfigInfo : UserControl
    {
        //------------------------字段------------------------

        //------------------------加密相关信息--------------
        private Nova.LCT.GigabitSystem.UI.UC_EncryptConfig _configUC = null;  // DVI配置界面

        /// <summary>
        /// 上次读的时间
        /// </summary>
        private string _lastReadDviTime;		

        /// <summary>
        /// Write-only. The raw string is kept, but the label gets its text through SetControlText,
        /// so a value of "0" to "3" would show as a status word instead of a time.
        /// </summary>
        public string LastReadDviTime
        {
            set 
            {
                _lastReadDviTime = value;
                SetControlText(labelDviRedTime, _lastReadDviTime); 
            }
        }

        /// <summary>
        /// 上次读的状态
        /// </summary>
        private string _lastReadDviStatus;

        /// <summary>
        /// Get returns the raw code as set, such as "3", not the translated text that label2 shows.
        /// </summary>
        public string LastReadDviStatus
        {
            get { return _lastReadDviStatus; }
            set 
            { 
                _lastReadDviStatus = value;
                SetControlText(label2, _lastReadDviStatus);
            }
        }

        private string _subTime;
        /// <summary>
        /// Shown in label3, with the same code mapping as the other setters.
        /// </summary>
        public string SubTime
        {
            get { return _subTime; }
            set 
            {
                _subTime = value; 
                SetControlText(label3, _subTime);
            }
        }

        // 通讯助手安装路径
        private readonly String MarsServerFileName = Application.StartupPath + "\\MarsServerProvider\\MarsServerProvider.exe";

        /// <summary>
        /// Lookup keyed by lowercase names. While it is null, every GetLangInfoText call returns
        /// its default text.
        /// </summary>
        private Hashtable _infoTable;
        private string _langPath;

        private delegate void SetControlTextDelegate(Control control, string text);

        public UC_EncryptConfigInfo(string Mac)
        {
            // InitializeComponent must run first so panel1 exists before the editor is parented to
            // it.
            this.InitializeComponent();

            _configUC = new Nova.LCT.GigabitSystem.UI.UC_EncryptConfig(Nova.LCT.GigabitSystem.Common.ConfigFile.DVIENCRYPT_CONFIGFILE);
            _configUC.Parent = this.panel1;
            // With Dock set to None, the editor keeps the fixed 680 by 550 size set below instead
            // of filling the 570 by 480 panel.
            _configUC.Dock = DockStyle.None;

            // The MAC passed to the constructor is handed straight to the editor.
            _configUC.LocalComputerMac = Mac;
            _configUC.Height = 550;
            _configUC.Width = 680;
        }

        private void crystalButton_Save_Click(object sender, EventArgs e)
        {
            // The editor's save result alone decides which message NoticeSaveInfo shows.
            SaveFileResult result = _configUC.SaveConfigFile();
            NoticeSaveInfo(result);
        }

        //------------------------方法------------------------

        private string GetLangInfoText(string infoName, string defaultInfoText)
        {
            // Both the check and the read lowercase the key, so "Fail" matches an entry stored as
            // "fail". An entry that is not a string comes back as null through the as cast.
            if (_infoTable != null && _infoTable.Contains(infoName.ToLower()))
            {
                return _infoTable[infoName.ToLower()] as String;
            }

            return defaultInfoText;
        }

        //更新语言
        private void UpdateLanguage()
        {
            // Each caption falls back to its built-in Chinese default when the table has no entry.
            this.lbl_lastReadTime.Text = this.GetLangInfoText("lbl_lastReadTime", "时间");
            this.lbl_lastReadStatus.Text = this.GetLangInfoText("lbl_lastReadStatus", "状态");
            this.lbl_subTime.Text = this.GetLangInfoText("lbl_subTime", "提交时间");
            this.crystalButton_Save.Text = this.GetLangInfoText("crystalButton_Save", "保存");
        }

        //设置控件文本信息
        private void SetControlText(Control control, string text)
        {
            // Off the UI thread, the call is queued with BeginInvoke and returns at once, so the
            // label may not yet show the new text when a setter returns. The queued call re-enters
            // this method on the UI thread and then runs the switch.
            if (this.InvokeRequired)
            {
                SetControlTextDelegate ctrDel = new SetControlTextDelegate(SetControlText);
                this.BeginInvoke(ctrDel, new object[] { control, text });
                return;
            }

            //替换/转换显示内容
            switch (text)
            {
                case "0":   //读取失败
                    control.ForeColor = Color.AliceBlue;
                    control.Text = this.GetLangInfoText("Fail", "读取失败");
                    break;
                case "1":   // 未加密
                    control.ForeColor = Color.Transparent;
                    control.Text = this.GetLangInfoText("NotEncryption", "未加密");
                    break;
                case "2":	// 禁用加密
                    control.ForeColor = Color.Transparent;
                    control.Text = this.GetLangInfoText("Disable", "禁用加密");
                    break;
                case "3":	// 启用加密
                    control.ForeColor = Color.Transparent;
                    control.Text = this.GetLangInfoText("Enable", "启用加密");
                    break;
                // Default leaves ForeColor unchanged, so a color set by an earlier status code
                // stays in place.
                default:
                    control.Text = text;
                    break;
            }
        }

        //保存信息
        private void NoticeSaveInfo(SaveFileResult saveRes)
        {
            string info = "";

            // A result that is not listed leaves info empty, and the message box still appears,
            // with no text.
            switch (saveRes)
            {
                case SaveFileResult.Success:
                    info = this.GetLangInfoText("SaveSuc", "保存成功!");
                    break;
                case SaveFileResult.MacValid:
                    info = this.GetLangInfoText("MacValid", "计算机的MAC地址无效!");
                    break;
                case SaveFileResult.Indefinite:
                    info = this.GetLangInfoText("CorrenctDVI", "请选择正确的DVI排布方式!");
                    break;
                case SaveFileResult.DVIExist:
                    info = this.GetLangInfoText("DVIResolutionErr", "请选择正确的DVI分辨率!");
                    break;
                case SaveFileResult.ConfigFailed:
                    info = this.GetLangInfoText("ConfigFailed", "保存配置文件失败!");
                    break;
                default:
                    break;
            }
            // The box is owned by the form that contains this control, and its title is localized
            // like the message.
            CustomMessageBox.ShowCustomMessageBox(this.ParentForm, info, this.GetLangInfoText("notice", "提示"), MessageBoxButtons.OK);
        }

        /// <summary>
        /// 加载加密通信信息
        /// </summary>
        public void LoadDviConfig()
        {
            // Reads the same file path that the constructor gave the editor, replacing whatever
            // the editor currently holds.
            _configUC.LoadConfigFile(Nova.LCT.GigabitSystem.Common.ConfigFile.DVIENCRYPT_CONFIGFILE);
        }

        private void lbl_lastReadTime_Click(object sender, EventArgs e)
        {

        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The editor is disposed as a child
            // control through base.Dispose, because it was parented into panel1.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.lbl_subTime = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_lastReadStatus = new System.Windows.Forms.Label();
            this.labelDviRedTime = new System.Windows.Forms.Label();
            this.lbl_lastReadTime = new System.Windows.Forms.Label();
            this.crystalButton_Save = new Nova.Control.CrystalButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.lbl_subTime);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lbl_lastReadStatus);
            this.panel1.Controls.Add(this.labelDviRedTime);
            this.panel1.Controls.Add(this.lbl_lastReadTime);
            this.panel1.Controls.Add(this.crystalButton_Save);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(570, 480);
            this.panel1.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(432, 451);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 22);
            this.label3.TabIndex = 27;
            this.label3.Text = "9:03";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_subTime
            // 
            this.lbl_subTime.Location = new System.Drawing.Point(336, 451);
            this.lbl_subTime.Name = "lbl_subTime";
            this.lbl_subTime.Size = new System.Drawing.Size(87, 22);
            this.lbl_subTime.TabIndex = 26;
            this.lbl_subTime.Text = "提交时间";
            this.lbl_subTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(247, 451);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 22);
            this.label2.TabIndex = 25;
            this.label2.Text = "Fail";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_lastReadStatus
            // 
            this.lbl_lastReadStatus.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbl_lastReadStatus.Location = new System.Drawing.Point(175, 451);
            this.lbl_lastReadStatus.Name = "lbl_lastReadStatus";
            this.lbl_lastReadStatus.Size = new System.Drawing.Size(63, 22);
            this.lbl_lastReadStatus.TabIndex = 24;
            this.lbl_lastReadStatus.Text = "状态：";
            this.lbl_lastReadStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelDviRedTime
            // 
            this.labelDviRedTime.Location = new System.Drawing.Point(116, 451);
            this.labelDviRedTime.Name = "labelDviRedTime";
            this.labelDviRedTime.Size = new System.Drawing.Size(50, 22);
            this.labelDviRedTime.TabIndex = 23;
            this.labelDviRedTime.Text = "9:03";
            this.labelDviRedTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbl_lastReadTime
            // 
            this.lbl_lastReadTime.Location = new System.Drawing.Point(3, 451);
            this.lbl_lastReadTime.Name = "lbl_lastReadTime";
            this.lbl_lastReadTime.Size = new System.Drawing.Size(108, 22);
            this.lbl_lastReadTime.TabIndex = 22;
            this.lbl_lastReadTime.Text = "时间";
            this.lbl_lastReadTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbl_lastReadTime.Click += new System.EventHandler(this.lbl_lastReadTime_Click);
            // 
            // crystalButton_Save
            // 
            this.crystalButton_Save.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_Save.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_Save.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_Save.ButtonClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.crystalButton_Save.ButtonCornorRadius = 3;
            this.crystalButton_Save.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_Save.ButtonSelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.crystalButton_Save.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_Save.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_Save.IsButtonFoucs = false;
            this.crystalButton_Save.Location = new System.Drawing.Point(514, 446);
            this.crystalButton_Save.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_Save.Name = "crystalButton_Save";
            this.crystalButton_Save.Size = new System.Drawing.Size(67, 30);
            this.crystalButton_Save.TabIndex = 21;
            this.crystalButton_Save.Text = "保存";
            this.crystalButton_Save.Transparency = 50;
            this.crystalButton_Save.UseVisualStyleBackColor = false;
            this.crystalButton_Save.Click += new System.EventHandler(this.crystalButton_Save_Click);
            // 
            // UC_EncryptConfigInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UC_EncryptConfigInfo";
            this.Size = new System.Drawing.Size(570, 480);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// label2, label3 and labelDviRedTime hold the values that the properties set, and the lbl_
        /// labels hold the captions set by UpdateLanguage.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private Nova.Control.CrystalButton crystalButton_Save;
        private System.Windows.Forms.Label lbl_lastReadStatus;
        private System.Windows.Forms.Label labelDviRedTime;
        private System.Windows.Forms.Label lbl_lastReadTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbl_subTime;
        private System.Windows.Forms.Label label2;
    }
}
