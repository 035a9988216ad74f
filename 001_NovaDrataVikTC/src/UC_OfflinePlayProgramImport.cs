/*
 * Lets a user pick a local fixed or removable drive and import offline play programs from it into
 * the folders held for one terminal, showing each play program's progress in a grid. Import builds
 * a fresh PlayProgramImporter from the stored mac, password and target folders, subscribes to its
 * three events, and starts the run. The importer's status, conflict and completion events come
 * back into the handlers here. The status and completion handlers move to the UI thread, update
 * the labels and the grid's DataTable, and re-raise the event to this control's own subscribers.
 * The _bImporting flag and the Enabled state of the begin and cancel buttons are set when a run
 * starts and reset when the completion event arrives.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Nova.DrataVik.OfflinePlayProgram;
using Nova.Windows.Forms;
using System.Collections;
using System.Data;
namespace Nova.DrataVik.TC
{
    /// <summary>
    /// Keeps one importer at a time in _playProgramImporter. Grid rows are keyed by play program
    /// name with the MD5 part removed, and at most one row exists per name.
    /// </summary>
    public class UC_OfflinePlayProgramImport : UserControl
    {
        /// <summary>
        /// 导入列表中的排期名称列
        /// </summary>
        private const string ImportFileName = "排期名称";
        /// <summary>
        /// 导入列表中的排期状态列
        /// </summary>
        private const string ImportFileStatus = "排期状态"; 

        /// <summary>
        /// 导入文件冲突事件
        /// </summary>
        public event ImportFileConflictEventHandler ImportFileConflictEvent;
        /// <summary>
        /// Re-raises a conflict from the importer to this control's subscribers; it does nothing
        /// when there are none.
        /// </summary>
        private void OnImportFileConflictEvent(object sender, ImportFileConflictEventArgs e)
        {
            if (ImportFileConflictEvent != null)
            {
                ImportFileConflictEvent(sender, e);
            }
        }

        /// <summary>
        /// 导入播放方案信息完成事件
        /// </summary>
        public event ImportPlayProgramCompleteEventHandler ImportPlayProgramCompleteEvent;
        /// <summary>
        /// Re-raises the importer's completion to this control's subscribers after the grid and
        /// labels have been updated.
        /// </summary>
        public void OnImportPlayProgramCompleteEvent(object sender, ImportPlayProgramCompleteEventArgs e)
        {
            if (ImportPlayProgramCompleteEvent != null)
            {
                ImportPlayProgramCompleteEvent(sender, e);
            }
        }

        /// <summary>
        /// 播放方案导入当前文件已改变
        /// </summary>
        public event ImportStatusChangeEventHandler ImportPlatProgramStatusChangeEvent;
        /// <summary>
        /// Re-raises each status change from the importer after the label and grid row have been
        /// updated.
        /// </summary>
        public void OnImportPlatProgramStatusChangeEvent(object sender, ImportStatusChangeEventArgs e)
        {
            if (ImportPlatProgramStatusChangeEvent != null)
            {
                ImportPlatProgramStatusChangeEvent(sender, e);
            }
        }

        /// <summary>
        /// Run state shared by Import, the event handlers and the cancel button; _bImporting is
        /// true from the start of Import until the completion handler runs, and _infoTable holds
        /// lowercased text keys for GetLangInfoText.
        /// </summary>
        private PlayProgramImporter _playProgramImporter = null;
        private string _mac;
        private string _destMediaDir;
        private string _destPlayProgramDir;
        private DataTable _importDataTable;
        private Hashtable _infoTable;
        private string _terminalPwd = "";
        private bool _bImporting = false;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="mac"></param>
        /// <param name="destMediaDir"></param>
        /// <param name="destPlayProgramDir"></param>
        public UC_OfflinePlayProgramImport(string mac,string terminalPwd, string destMediaDir, string destPlayProgramDir)
        {
            // The designer controls must exist before the grid is bound below.
            InitializeComponent();
            _mac = mac;
            _destMediaDir = destMediaDir;
            _destPlayProgramDir = destPlayProgramDir;
            _terminalPwd = terminalPwd;
            // The grid shows this DataTable through DataSource, so later row changes on the table
            // appear in the grid without touching the grid directly.
            _importDataTable = new DataTable();
            _importDataTable.Columns.Add(ImportFileName);
            _importDataTable.Columns.Add(ImportFileStatus);
            doublebufferDataGridView_ImportSchedule.DataSource = _importDataTable;
            // Fills the drive list at once so the begin button has a drive to pass.
            GetDrives();
        }

        /// <summary>
        /// 更新mac、密码、媒体目录、排期目录
        /// </summary>
        /// <param name="mac"></param>
        /// <param name="pwd"></param>
        /// <param name="destMediaDir"></param>
        /// <param name="destSchDir"></param>
        public void UpdateTerInfo(string mac, string pwd, string destMediaDir, string destSchDir)
        {
            // Only stores the values; a run already in progress keeps the importer it was built
            // with, and the new values apply from the next Import.
            _mac = mac;
            _destMediaDir = destMediaDir;
            _destPlayProgramDir = destSchDir;
            _terminalPwd = pwd;
        }

        /// <summary>
        /// Lists root names such as "C:\" for fixed and removable drives only; other drive types
        /// are skipped, and an empty list leaves nothing selected.
        /// </summary>
        public void GetDrives()
        {
            combox_driveName.Items.Clear();
            foreach (DriveInfo d in DriveInfo.GetDrives())
            {
                if (d.DriveType == DriveType.Removable || d.DriveType == DriveType.Fixed)
                {
                    combox_driveName.Items.Add(d.Name);
                }
            }

            if (combox_driveName.Items.Count > 0)
            {
                combox_driveName.SelectedIndex = 0;
            }
           
                  
        }

        /// <summary>
        /// 导入
        /// </summary>
        /// <returns></returns>
        public void Import(string driveNmae)
        {
            try
            {
                // Clears the labels and all grid rows from the previous run before the start time
                // is shown.
                Clear();
                lbl_BeginImportTimeShow.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                string destPlayProgramDir = _destPlayProgramDir;

                // Builds a new importer per run so that mac, password and target folders changed
                // through UpdateTerInfo apply; the previous one is released first.
                DisposePlayProgramImport();
                _playProgramImporter = new PlayProgramImporter(_mac, _terminalPwd, _destMediaDir, destPlayProgramDir);
                _playProgramImporter.ImportFileConflictEvent += new ImportFileConflictEventHandler(PlayProgramImporter_ImportFileConflictEvent);
                _playProgramImporter.ImportPlayProgramCompleteEvent += new ImportPlayProgramCompleteEventHandler(PlayProgramImporter_ImportPlayProgramCompleteEvent);
                _playProgramImporter.ImportStatusChangeEvent += new ImportStatusChangeEventHandler(PlayProgramImporter_ImportStatusChangeEvent);
                // Blocks a second start until the completion handler enables the button again.
                crystalButton_beginImport.Enabled = false;
                _bImporting = true;
                // Any exception raised while building or starting the importer is swallowed by the
                // empty catch below, so the caller gets no signal.
                _playProgramImporter.Import(driveNmae);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        public void Cancel()
        {
            // With no importer yet, this does nothing; otherwise the importer decides how to stop
            // and reports back through its completion event with ImportResult.Cancel.
            if (_playProgramImporter != null)
            {
                _playProgramImporter.CancelImport();
            }
        }

        /// <summary>
        /// Removes the handlers before disposing so that a discarded importer no longer calls into
        /// this control; removal with new delegate instances works because delegates compare by
        /// target and method. The field keeps its reference afterwards.
        /// </summary>
        public void DisposePlayProgramImport()
        {
            if (_playProgramImporter != null)
            {
                _playProgramImporter.ImportFileConflictEvent -= new ImportFileConflictEventHandler(PlayProgramImporter_ImportFileConflictEvent);
                _playProgramImporter.ImportPlayProgramCompleteEvent -= new ImportPlayProgramCompleteEventHandler(PlayProgramImporter_ImportPlayProgramCompleteEvent);
                _playProgramImporter.ImportStatusChangeEvent -= new ImportStatusChangeEventHandler(PlayProgramImporter_ImportStatusChangeEvent);

                _playProgramImporter.Dispose();
            }
        }

        /// <summary>
        /// Called from the importer on any thread; when InvokeRequired is true it re-enters itself
        /// through Invoke on the UI thread, so the body runs only there.
        /// </summary>
        private void PlayProgramImporter_ImportPlayProgramCompleteEvent(object sender, ImportPlayProgramCompleteEventArgs e)
        {
            try
            {
                // A successful or failed run writes the result text into the row named after the
                // disk file; a cancelled run instead marks every row not already at the OK text as
                // cancelled and leaves the status label empty.
                if (!InvokeRequired)
                {
                    crystalButton_beginImport.Enabled = true;
                    string result;
                    ImportResultToText(e.ImportResult, out result);
                    label_ImportSchStatus.Text = "";
                    if (e.ImportResult != ImportResult.Cancel)
                    {
                        label_ImportSchStatus.Text = result;
                        UpdateImportPlayProgramStatus(GetPlayProgramNameWithoutMD5(Path.GetFileName(e.DiskPlayProgramPath)), result);
                    }
                    else
                        UpdateImportPlayProgramStatusCancel();
                    // Subscribers are told only after the grid shows the final state; the cancel
                    // button and _bImporting are reset after that call.
                    OnImportPlayProgramCompleteEvent(sender, e);
                    crystalButton_Cancel.Enabled = true;
                    _bImporting = false;
                    lbl_EndImportTimeShow.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                }
                else
                {
                    ImportPlayProgramCompleteEventHandler handler = PlayProgramImporter_ImportPlayProgramCompleteEvent;
                    Invoke(handler, new object[] { sender, e });
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only written to the debug output, so the buttons may stay as they
                // were if one occurs before they are reset.
                System.Diagnostics.Debug.WriteLine("OnImportAllScheduleCompleteEventCallBack 异常：" + ex.Message);
            }
        }
        /// <summary>
        /// Forwards only when there is at least one conflicting media item. It does not switch to
        /// the UI thread, so subscribers run on the thread that raised the event.
        /// </summary>
        private void PlayProgramImporter_ImportFileConflictEvent(object sender, ImportFileConflictEventArgs e)
        {
            try
            {
                if (e.ConflictMediaList != null && e.ConflictMediaList.Count > 0)
                {
                    OnImportFileConflictEvent(sender, e);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("PlayProgramImporter_ImportFileConflictEvent ERR :" + ex.Message); 
            }
        }

        /// <summary>
        /// 获取不含MD5的播放方案名称
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>不含MD5的播放方案名称</returns>
        private string GetPlayProgramNameWithoutMD5(string fileName)
        {
            // Keeps the text before the first '.' and appends the extension after the last '.'.
            // For example "show.part.xml" gives "show" + ".xml" = "show.xml", while "show" with no
            // dot stays "show". Null or empty input, or any exception, returns "".
            try
            {
                if (fileName == null || fileName == "")
                {
                    return "";
                }

                string[] strs = fileName.Split('.');
                string strFileName = strs[0];
                strFileName += Path.GetExtension(fileName);

                return strFileName;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("获取播放方案名称异常，去除MD5时：" + ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Like the completion handler, it re-enters itself on the UI thread through Invoke when
        /// InvokeRequired is true.
        /// </summary>
        private void PlayProgramImporter_ImportStatusChangeEvent(object sender, ImportStatusChangeEventArgs e)
        {
            try
            {
                if (!InvokeRequired)
                {
                    string status;
                    ImportStatusToText(e.ImportStatus, out status);
                    // The label shows the current step even for events without a play program
                    // name.
                    label_ImportSchStatus.Text = GetPlayProgramNameWithoutMD5(e.PlayProgramName) + " " + status;
                    if (e.PlayProgramName != "")
                    {
                        // Adds a row only the first time a name is seen, then overwrites its
                        // status with the step and position. For example, Sending with index 2 of
                        // 5 shows "拷贝文件... (2/5)" in the default language.
                        AddDataGridViewRow(GetPlayProgramNameWithoutMD5(e.PlayProgramName), e.ImportStatus);
                        string importFileIndex_FileCountText = status;
                        importFileIndex_FileCountText += " (" + e.ImportFileIndex + "/" + e.ImportFileCount + ")";
                        UpdateImportPlayProgramStatus(GetPlayProgramNameWithoutMD5(e.PlayProgramName), importFileIndex_FileCountText);
                    }
                    OnImportPlatProgramStatusChangeEvent(sender, e);

                }
                else
                {
                    ImportStatusChangeEventHandler handler = PlayProgramImporter_ImportStatusChangeEvent;
                    Invoke(handler, new object[] { sender, e });
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine("OnImportStatusChangeEventCallBack 异常：" + ex.Message);
            }
        }

        /// <summary>
        /// Maps each step to a text found under a fixed key; a status with no case gives "".
        /// </summary>
        private void ImportStatusToText(ImportStatus importStatus, out string statusText)
        {
            statusText = "";
            switch (importStatus)
            {
                case ImportStatus.Info:
                    statusText = GetLangInfoText("Checktheterminalinformation", "检查终端信息...");
                    break;
                case ImportStatus.InitializeImportResult:
                    statusText = GetLangInfoText("Createorloadimportresultsfile", "创建或加载导入结果文件...");
                    break;
                case ImportStatus.MediaConflict:
                    statusText = GetLangInfoText("Checkthemediaconflict", "媒体冲突检查...");
                    break;
                case ImportStatus.LoadImportFile:
                    statusText = GetLangInfoText("Acquireimportfails", "获取导入文件列表...");
                    break;
                case ImportStatus.PreImport:
                    statusText = GetLangInfoText("ImportDirectoryCheck","导入目录检查...");
                    break;
                case ImportStatus.Sending:
                    statusText = GetLangInfoText("Copyingfaile","拷贝文件...");
                    break;
                case ImportStatus.ScheduleMD5Check:
                    statusText = GetLangInfoText("playprogramMd5Check","播放方案MD5校验...");
                    break;
                case ImportStatus.Setting:
                    statusText = GetLangInfoText("ReadtheimportSettings","读取导入设置...");
                    break;
            }
        }

        /// <summary>
        /// Maps a result to its text. The cases that only break, such as DriveNotMatch and
        /// TerminalPwdErr-like lock errors, leave the text "", so the grid and label show an empty
        /// status for them. Some keys such as "MD5Err" are shared by several results, so a loaded
        /// language table gives those results the same text.
        /// </summary>
        private void ImportResultToText(ImportResult importResult, out string importResultText)
        {
            importResultText = "";
            switch (importResult)
            {
                case ImportResult.OK:
                    importResultText = GetLangInfoText("OK", "成功");                    
                    break;
                case ImportResult.ImportDirctoryNoExsit:
                    importResultText = GetLangInfoText("ImportDirctoryErr","导入目录异常");
                    break;
                case ImportResult.CheckScheduleMD5Fail:
                    importResultText = GetLangInfoText("PlayprogramMD5Err","播放方案MD5校验失败");
                    break;
                case ImportResult.ReadImportSetErr:
                    importResultText = GetLangInfoText("ReadImportSetErr","读取导入设置失败");
                    break;
                case ImportResult.MediaConflict:
                    importResultText = GetLangInfoText("MediaConflict", "媒体冲突检查异常");
                    break;
                case ImportResult.CopyFileErr:
                    importResultText = GetLangInfoText("CopyFileErr","导入文件异常");
                    break;
                case ImportResult.MACErr:
                    importResultText = GetLangInfoText("MACmismatching","Mac不匹配");
                    break;
                case ImportResult.TerminalPwdErr:
                    importResultText = GetLangInfoText("TerminalPwdErr","终端密码不匹配");
                    break;
                case ImportResult.DriveNotExsit:
                    importResultText = GetLangInfoText("MediaDirectorydoesnotexist", "U盘媒体目录不存在");
                    break;
                case ImportResult.MediaCopyConflict:
                    importResultText = GetLangInfoText("MediaConflict", "媒体冲突");
                    break;

                case ImportResult.DriveNotMatch:
                    break;
                case ImportResult.ImportNamePWdErr:
                    break;
                case ImportResult.JiangLongPubPwd:
                    break;
                case ImportResult.TerminalTypeErr:
                    break;
                case ImportResult.ImportResultFilePwdErr:
                    break;
                case ImportResult.SetPwdFileLockedErr:
                    break;
                case ImportResult.ImportInfoFileLockedErr:
                    break;
                case ImportResult.TerminalFileLockedErr:
                    break;
                case ImportResult.DrivePlayProgramNotExist:
                    importResultText = GetLangInfoText("SchFileNotFind", "播放方案文件不存在"); 
                    break;
                case ImportResult.DrivePlayProgramSuffixError:
                    importResultText = GetLangInfoText("playprogramfilesuffixerror", "播放方案文件后缀错误"); 
                    break; 
                case ImportResult.InitializePlayProgramErr:
                    importResultText = GetLangInfoText("InitializeSchErr", "播放方案文件解析失败"); 
                    break;
                case ImportResult.DrivePlayProgramMD5NotExist:
                    importResultText = GetLangInfoText("SchMd5FileNotFind", "播放方案MD5文件不存在");
                    break;
                case ImportResult.CheckDrivePlayProgramMD5Fail:
                    importResultText = GetLangInfoText("MD5Err", "播放方案MD5文件校验失败");
                    break;
                case ImportResult.DrivePlayProgramMD5NotMatch:
                    importResultText = GetLangInfoText("MD5Err", "播放方案MD5不匹配");
                    break;
                case ImportResult.PlayProgramFileNotEnough:
                    importResultText = GetLangInfoText("NotAllMediaInDrive", "媒体文件不存在");
                    break;
                case ImportResult.MediaMd5FileNotFound:
                    importResultText = GetLangInfoText("MD5Err", "媒体MD5文件校验失败");
                    break;
                case ImportResult.SchMd5FileNotFind:
                    importResultText = GetLangInfoText("SchMd5FileNotFind", "媒体MD5文件不存在");
                    break;
                case ImportResult.MediaMd5FileNotMatch:
                    importResultText = GetLangInfoText("MD5Err", "媒体MD5文件不匹配");
                    break;

                case ImportResult.UnKonwErr:
                    importResultText = GetLangInfoText("UnKonwErr", "未知错误");
                    break;

                case ImportResult.SetResultErr:
                    importResultText = GetLangInfoText("SetResultErr", "设置导入结果失败");
                    break;
                case ImportResult.CreateOrLoadImportResultFileErr:
                    importResultText = GetLangInfoText("CreateOrLoadImportResultFileErr", "创建或加载导入结果文件异常");
                    break;
                case ImportResult.Cancel:
                        importResultText = GetLangInfoText("Cancel", "导入被取消");
                        break;                
            }
        }

        /// <summary>
        /// Compares against the same localized OK text that ImportResultToText writes, so only rows
        /// that finished successfully keep their status.
        /// </summary>
        private void UpdateImportPlayProgramStatusCancel()
        {
            for (int i = 0; i < doublebufferDataGridView_ImportSchedule.RowCount; i++)
            {
                if (doublebufferDataGridView_ImportSchedule.Rows[i].Cells[1].Value.ToString() != GetLangInfoText("OK", "成功"))
                {
                    doublebufferDataGridView_ImportSchedule.Rows[i].Cells[1].Value = GetLangInfoText("ScheduleCancel", "已取消");
                }
            }
        }

        /// <summary>
        /// Updates only the first row whose name column equals the name; when no row matches,
        /// nothing changes.
        /// </summary>
        private void UpdateImportPlayProgramStatus(string scheduleName, string importStatus)
        {
            for (int i = 0; i < doublebufferDataGridView_ImportSchedule.RowCount; i++)
            {
                if (doublebufferDataGridView_ImportSchedule.Rows[i].Cells[0].Value.ToString() == scheduleName)
                {
                    doublebufferDataGridView_ImportSchedule.Rows[i].Cells[1].Value = importStatus;
                    return;
                }
            }
        }

        /// <summary>
        /// Clearing the bound table removes the rows from the grid as well.
        /// </summary>
        private void DataGridViewRowClear()
        {
            if (_importDataTable != null)
            {
                _importDataTable.Rows.Clear();
            }
        }

        /// <summary>
        /// 添加datagridview记录
        /// </summary>
        private void AddDataGridViewRow(string scheduleName, ImportStatus importStatus)
        {
            // The name check keeps one row per play program, even when several status events
            // report the same name.
            for (int i = 0; i < doublebufferDataGridView_ImportSchedule.RowCount; i++)
            {
                if (doublebufferDataGridView_ImportSchedule.Rows[i].Cells[0].Value.ToString() == scheduleName)
                {
                    return;
                }
            }

            // The table is rebuilt and rebound here if it is null, with the same two columns the
            // constructor uses.
            if (_importDataTable == null)
            {
                _importDataTable = new DataTable();
                _importDataTable.Columns.Add(ImportFileName);
                _importDataTable.Columns.Add(ImportFileStatus);
                doublebufferDataGridView_ImportSchedule.DataSource = _importDataTable;
            }

            string status;
            // The new row starts with the plain step text; the caller then replaces it with the
            // text that carries the file index and count.
            ImportStatusToText(importStatus, out status);

            DataRow nr = _importDataTable.NewRow();
            nr[ImportFileName] = scheduleName;
            nr[ImportFileStatus] = status;
            _importDataTable.Rows.Add(nr);
        }

        /// <summary>
        /// Keys are matched in lowercase, so "OK" is looked up as "ok". When _infoTable is null or
        /// has no such key, the given default text is returned.
        /// </summary>
        private string GetLangInfoText(string infoName, string defaultInfoText)
        {
            if (_infoTable != null && _infoTable.Contains(infoName.ToLower()))
                return (string)(_infoTable[infoName.ToLower()]);
            else
                return defaultInfoText;
        }

        /// <summary>
        /// 根据语言动态配置控件
        /// </summary>
        public void UpdateLanguage()
        {
            // Relabels the controls through GetLangInfoText, so the Chinese defaults stay whenever
            // no language table is loaded.
            crystalButton_Refresh1.Text = GetLangInfoText("crystalButton_Refresh1", "刷新");

            lbl_SchDrive.Text = GetLangInfoText("lbl_SchDrive", "排期所在盘：");
            crystalButton_beginImport.Text = GetLangInfoText("crystalButton_beginImport","开始导入");
            lbl_beginImportTime.Text = GetLangInfoText("lbl_beginImportTime", "开始导入时间：");
            lbl_EndImportTime.Text = GetLangInfoText("lbl_EndImportTime", "结束导入时间：");
            doublebufferDataGridView_ImportSchedule.Columns[0].HeaderText = GetLangInfoText("ScheduleFileName", "排期文件名称");
            doublebufferDataGridView_ImportSchedule.Columns[1].HeaderText = GetLangInfoText("ScheduleFileStatus", "排期文件状态");
        }

        /// <summary>
        /// Passes the combo box's Text, so whatever the box shows is used as the drive; nothing
        /// happens while no drive is listed.
        /// </summary>
        private void crystalButton_beginImport_Click(object sender, EventArgs e)
        {
            if (combox_driveName.Items.Count != 0)
            {
                Import(combox_driveName.Text);
            }
        }

        private void Clear()
        {
            lbl_BeginImportTimeShow.Text = "";
            lbl_EndImportTimeShow.Text = "";
            label_ImportSchStatus.Text = "";
            DataGridViewRowClear(); 
        }

        /// <summary>
        /// With no run in progress, only a notice is shown. Otherwise the cancel button is disabled
        /// until the completion handler enables it again, which keeps a second cancel from being
        /// sent.
        /// </summary>
        private void crystalButton_Cancel_Click(object sender, EventArgs e)
        {
            if (!_bImporting)
            {
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, GetLangInfoText("crystalButton_CancelNotice", "没有正在导入的排期!"), GetLangInfoText("notice", "提示"), MessageBoxButtons.OK);

            }
            else
            {
                Cancel();
                crystalButton_Cancel.Enabled = false;
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// components stays null unless the designer sets it, so normally only the base class
        /// disposal runs; the importer is not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rebuilds the drive list and selects the first entry again, replacing any previous
        /// choice.
        /// </summary>
        private void crystalButton_Refresh_Click(object sender, EventArgs e)
        {
            GetDrives();
        }

        /// <summary>
        /// Builds the visible layout as one table panel docked to fill the control. Its first row
        /// holds the start and end time panels side by side, the second row holds the import grid
        /// spanning both columns, and the third row holds the button bar with the status label,
        /// drive box and the refresh, import and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_lastCheckTime = new System.Windows.Forms.Label();
            this.crystalButton_clearSchDownLoadInfo = new Nova.Control.CrystalButton();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.crystalButton1 = new Nova.Control.CrystalButton();
            this.dataGridView_mergerList = new System.Windows.Forms.DataGridView();
            this.label_downloadSchStatus = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dataGridViewSch = new System.Windows.Forms.DataGridView();
            this.Column_listName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_retryTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_fileStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_progress = new Nova.Control.DataGridViewProgressBarColumn();
            this.Column_filePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doubleBufferPanel4 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.Column_fileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label_schDownLoadStartTime = new System.Windows.Forms.Label();
            this.doubleBufferTableLayoutPanel1 = new Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel();
            this.doublebufferDataGridView_schDownLoad = new Nova.Control.DoubleBufferControl.DoublebufferDataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewProgressBarColumn1 = new Nova.Control.DataGridViewProgressBarColumn();
            this.doubleBufferPanel1 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.label_schDownLoadEndTime = new System.Windows.Forms.Label();
            this.label_schDownLoadEndTimeText = new System.Windows.Forms.Label();
            this.doubleBufferPanel3 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.label_schDownLoadStartTimeText = new System.Windows.Forms.Label();
            this.doubleBufferTableLayoutPanel2 = new Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel();
            this.doublebufferDataGridView_ImportSchedule = new Nova.Control.DoubleBufferControl.DoublebufferDataGridView();
            this.doubleBufferPanel2 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.lbl_EndImportTimeShow = new System.Windows.Forms.Label();
            this.lbl_EndImportTime = new System.Windows.Forms.Label();
            this.doubleBufferPanel5 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.lbl_BeginImportTimeShow = new System.Windows.Forms.Label();
            this.lbl_beginImportTime = new System.Windows.Forms.Label();
            this.doubleBufferPanel6 = new Nova.Control.DoubleBufferControl.DoubleBufferPanel();
            this.crystalButton_Refresh1 = new Nova.Control.CrystalButton();
            this.crystalButton_Cancel = new Nova.Control.CrystalButton();
            this.lbl_SchDrive = new System.Windows.Forms.Label();
            this.crystalButton_beginImport = new Nova.Control.CrystalButton();
            this.label_ImportSchStatus = new System.Windows.Forms.Label();
            this.combox_driveName = new System.Windows.Forms.ComboBox();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_mergerList)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSch)).BeginInit();
            this.doubleBufferPanel4.SuspendLayout();
            this.doubleBufferTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doublebufferDataGridView_schDownLoad)).BeginInit();
            this.doubleBufferPanel1.SuspendLayout();
            this.doubleBufferPanel3.SuspendLayout();
            this.doubleBufferTableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doublebufferDataGridView_ImportSchedule)).BeginInit();
            this.doubleBufferPanel2.SuspendLayout();
            this.doubleBufferPanel5.SuspendLayout();
            this.doubleBufferPanel6.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_lastCheckTime
            // 
            this.lbl_lastCheckTime.AutoSize = true;
            this.lbl_lastCheckTime.Location = new System.Drawing.Point(102, 378);
            this.lbl_lastCheckTime.Name = "lbl_lastCheckTime";
            this.lbl_lastCheckTime.Size = new System.Drawing.Size(0, 12);
            this.lbl_lastCheckTime.TabIndex = 21;
            // 
            // crystalButton_clearSchDownLoadInfo
            // 
            this.crystalButton_clearSchDownLoadInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton_clearSchDownLoadInfo.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_clearSchDownLoadInfo.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_clearSchDownLoadInfo.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_clearSchDownLoadInfo.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_clearSchDownLoadInfo.ButtonCornorRadius = 3;
            this.crystalButton_clearSchDownLoadInfo.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_clearSchDownLoadInfo.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_clearSchDownLoadInfo.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_clearSchDownLoadInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_clearSchDownLoadInfo.IsButtonFoucs = false;
            this.crystalButton_clearSchDownLoadInfo.Location = new System.Drawing.Point(478, 12);
            this.crystalButton_clearSchDownLoadInfo.Name = "crystalButton_clearSchDownLoadInfo";
            this.crystalButton_clearSchDownLoadInfo.Size = new System.Drawing.Size(47, 29);
            this.crystalButton_clearSchDownLoadInfo.TabIndex = 18;
            this.crystalButton_clearSchDownLoadInfo.Text = "清空";
            this.crystalButton_clearSchDownLoadInfo.Transparency = 50;
            this.crystalButton_clearSchDownLoadInfo.UseVisualStyleBackColor = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.lbl_lastCheckTime);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.crystalButton1);
            this.tabPage1.Controls.Add(this.dataGridView_mergerList);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(548, 392);
            this.tabPage1.TabIndex = 3;
            this.tabPage1.Text = "排期合并状态";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 379);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 20;
            this.label1.Text = "上次检测时间：";
            // 
            // crystalButton1
            // 
            this.crystalButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.crystalButton1.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton1.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton1.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton1.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton1.ButtonCornorRadius = 3;
            this.crystalButton1.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton1.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton1.IsButtonFoucs = false;
            this.crystalButton1.Location = new System.Drawing.Point(509, 379);
            this.crystalButton1.Name = "crystalButton1";
            this.crystalButton1.Size = new System.Drawing.Size(47, 29);
            this.crystalButton1.TabIndex = 19;
            this.crystalButton1.Text = "刷新";
            this.crystalButton1.Transparency = 50;
            this.crystalButton1.UseVisualStyleBackColor = false;
            this.crystalButton1.Visible = false;
            // 
            // dataGridView_mergerList
            // 
            this.dataGridView_mergerList.AllowUserToAddRows = false;
            this.dataGridView_mergerList.AllowUserToDeleteRows = false;
            this.dataGridView_mergerList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_mergerList.Location = new System.Drawing.Point(6, 3);
            this.dataGridView_mergerList.Name = "dataGridView_mergerList";
            this.dataGridView_mergerList.ReadOnly = true;
            this.dataGridView_mergerList.RowHeadersVisible = false;
            this.dataGridView_mergerList.RowTemplate.Height = 23;
            this.dataGridView_mergerList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_mergerList.Size = new System.Drawing.Size(550, 353);
            this.dataGridView_mergerList.TabIndex = 0;
            // 
            // label_downloadSchStatus
            // 
            this.label_downloadSchStatus.Location = new System.Drawing.Point(3, 6);
            this.label_downloadSchStatus.Name = "label_downloadSchStatus";
            this.label_downloadSchStatus.Size = new System.Drawing.Size(478, 39);
            this.label_downloadSchStatus.TabIndex = 20;
            this.label_downloadSchStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dataGridViewSch);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(562, 424);
            this.tabPage2.TabIndex = 4;
            this.tabPage2.Text = "播放排期";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // dataGridViewSch
            // 
            this.dataGridViewSch.AllowUserToAddRows = false;
            this.dataGridViewSch.AllowUserToDeleteRows = false;
            this.dataGridViewSch.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSch.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewSch.Name = "dataGridViewSch";
            this.dataGridViewSch.ReadOnly = true;
            this.dataGridViewSch.RowHeadersVisible = false;
            this.dataGridViewSch.RowTemplate.Height = 23;
            this.dataGridViewSch.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSch.Size = new System.Drawing.Size(553, 387);
            this.dataGridViewSch.TabIndex = 0;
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
            // Column_retryTime
            // 
            this.Column_retryTime.DataPropertyName = "ReTryTime";
            this.Column_retryTime.FillWeight = 65F;
            this.Column_retryTime.HeaderText = "重试次数";
            this.Column_retryTime.Name = "Column_retryTime";
            this.Column_retryTime.ReadOnly = true;
            this.Column_retryTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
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
            // doubleBufferPanel4
            // 
            this.doubleBufferPanel4.Controls.Add(this.label_downloadSchStatus);
            this.doubleBufferPanel4.Controls.Add(this.crystalButton_clearSchDownLoadInfo);
            this.doubleBufferPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel4.Location = new System.Drawing.Point(3, 338);
            this.doubleBufferPanel4.Name = "doubleBufferPanel4";
            this.doubleBufferPanel4.Size = new System.Drawing.Size(542, 51);
            this.doubleBufferPanel4.TabIndex = 123;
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
            // label_schDownLoadStartTime
            // 
            this.label_schDownLoadStartTime.AutoSize = true;
            this.label_schDownLoadStartTime.BackColor = System.Drawing.Color.Transparent;
            this.label_schDownLoadStartTime.Location = new System.Drawing.Point(130, 13);
            this.label_schDownLoadStartTime.Name = "label_schDownLoadStartTime";
            this.label_schDownLoadStartTime.Size = new System.Drawing.Size(0, 12);
            this.label_schDownLoadStartTime.TabIndex = 123;
            // 
            // doubleBufferTableLayoutPanel1
            // 
            this.doubleBufferTableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferTableLayoutPanel1.Controls.Add(this.doublebufferDataGridView_schDownLoad, 0, 1);
            this.doubleBufferTableLayoutPanel1.Controls.Add(this.doubleBufferPanel1, 1, 0);
            this.doubleBufferTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferTableLayoutPanel1.Name = "doubleBufferTableLayoutPanel1";
            this.doubleBufferTableLayoutPanel1.RowCount = 2;
            this.doubleBufferTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.doubleBufferTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.doubleBufferTableLayoutPanel1.Size = new System.Drawing.Size(200, 100);
            this.doubleBufferTableLayoutPanel1.TabIndex = 0;
            // 
            // doublebufferDataGridView_schDownLoad
            // 
            this.doublebufferDataGridView_schDownLoad.AllowUserToAddRows = false;
            this.doublebufferDataGridView_schDownLoad.AllowUserToResizeRows = false;
            this.doublebufferDataGridView_schDownLoad.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.doublebufferDataGridView_schDownLoad.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.doublebufferDataGridView_schDownLoad.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewProgressBarColumn1});
            this.doubleBufferTableLayoutPanel1.SetColumnSpan(this.doublebufferDataGridView_schDownLoad, 2);
            this.doublebufferDataGridView_schDownLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doublebufferDataGridView_schDownLoad.Location = new System.Drawing.Point(3, 23);
            this.doublebufferDataGridView_schDownLoad.Name = "doublebufferDataGridView_schDownLoad";
            this.doublebufferDataGridView_schDownLoad.RowHeadersVisible = false;
            this.doublebufferDataGridView_schDownLoad.RowTemplate.Height = 23;
            this.doublebufferDataGridView_schDownLoad.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.doublebufferDataGridView_schDownLoad.Size = new System.Drawing.Size(194, 74);
            this.doublebufferDataGridView_schDownLoad.TabIndex = 120;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "RemoteFileName";
            this.dataGridViewTextBoxColumn1.FillWeight = 65F;
            this.dataGridViewTextBoxColumn1.HeaderText = "文件名";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "ListName";
            this.dataGridViewTextBoxColumn2.FillWeight = 65F;
            this.dataGridViewTextBoxColumn2.HeaderText = "列表名";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "FileStatus";
            this.dataGridViewTextBoxColumn3.FillWeight = 65F;
            this.dataGridViewTextBoxColumn3.HeaderText = "文件状态";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "ReTryTime";
            this.dataGridViewTextBoxColumn4.FillWeight = 65F;
            this.dataGridViewTextBoxColumn4.HeaderText = "重试次数";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewProgressBarColumn1
            // 
            this.dataGridViewProgressBarColumn1.DataPropertyName = "TransmitePercentage";
            this.dataGridViewProgressBarColumn1.HeaderText = "下载进度";
            this.dataGridViewProgressBarColumn1.Maximum = 100;
            this.dataGridViewProgressBarColumn1.Mimimum = 0;
            this.dataGridViewProgressBarColumn1.Name = "dataGridViewProgressBarColumn1";
            this.dataGridViewProgressBarColumn1.ReadOnly = true;
            this.dataGridViewProgressBarColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // doubleBufferPanel1
            // 
            this.doubleBufferPanel1.Controls.Add(this.label_schDownLoadEndTime);
            this.doubleBufferPanel1.Controls.Add(this.label_schDownLoadEndTimeText);
            this.doubleBufferPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel1.Location = new System.Drawing.Point(103, 3);
            this.doubleBufferPanel1.Name = "doubleBufferPanel1";
            this.doubleBufferPanel1.Size = new System.Drawing.Size(94, 14);
            this.doubleBufferPanel1.TabIndex = 121;
            // 
            // label_schDownLoadEndTime
            // 
            this.label_schDownLoadEndTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_schDownLoadEndTime.AutoSize = true;
            this.label_schDownLoadEndTime.BackColor = System.Drawing.Color.Transparent;
            this.label_schDownLoadEndTime.Location = new System.Drawing.Point(136, 13);
            this.label_schDownLoadEndTime.Name = "label_schDownLoadEndTime";
            this.label_schDownLoadEndTime.Size = new System.Drawing.Size(0, 12);
            this.label_schDownLoadEndTime.TabIndex = 125;
            // 
            // label_schDownLoadEndTimeText
            // 
            this.label_schDownLoadEndTimeText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_schDownLoadEndTimeText.BackColor = System.Drawing.Color.Transparent;
            this.label_schDownLoadEndTimeText.Location = new System.Drawing.Point(-1, 4);
            this.label_schDownLoadEndTimeText.Name = "label_schDownLoadEndTimeText";
            this.label_schDownLoadEndTimeText.Size = new System.Drawing.Size(133, 31);
            this.label_schDownLoadEndTimeText.TabIndex = 124;
            this.label_schDownLoadEndTimeText.Text = "完成下载时间：";
            this.label_schDownLoadEndTimeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // doubleBufferPanel3
            // 
            this.doubleBufferPanel3.Controls.Add(this.label_schDownLoadStartTime);
            this.doubleBufferPanel3.Controls.Add(this.label_schDownLoadStartTimeText);
            this.doubleBufferPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel3.Location = new System.Drawing.Point(3, 3);
            this.doubleBufferPanel3.Name = "doubleBufferPanel3";
            this.doubleBufferPanel3.Size = new System.Drawing.Size(268, 34);
            this.doubleBufferPanel3.TabIndex = 0;
            // 
            // label_schDownLoadStartTimeText
            // 
            this.label_schDownLoadStartTimeText.BackColor = System.Drawing.Color.Transparent;
            this.label_schDownLoadStartTimeText.Location = new System.Drawing.Point(-1, 4);
            this.label_schDownLoadStartTimeText.Name = "label_schDownLoadStartTimeText";
            this.label_schDownLoadStartTimeText.Size = new System.Drawing.Size(125, 31);
            this.label_schDownLoadStartTimeText.TabIndex = 122;
            this.label_schDownLoadStartTimeText.Text = "开始下载时间：";
            this.label_schDownLoadStartTimeText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // doubleBufferTableLayoutPanel2
            // 
            this.doubleBufferTableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            this.doubleBufferTableLayoutPanel2.ColumnCount = 2;
            this.doubleBufferTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.doubleBufferTableLayoutPanel2.Controls.Add(this.doublebufferDataGridView_ImportSchedule, 0, 1);
            this.doubleBufferTableLayoutPanel2.Controls.Add(this.doubleBufferPanel2, 1, 0);
            this.doubleBufferTableLayoutPanel2.Controls.Add(this.doubleBufferPanel5, 0, 0);
            this.doubleBufferTableLayoutPanel2.Controls.Add(this.doubleBufferPanel6, 0, 2);
            this.doubleBufferTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferTableLayoutPanel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferTableLayoutPanel2.Name = "doubleBufferTableLayoutPanel2";
            this.doubleBufferTableLayoutPanel2.RowCount = 3;
            this.doubleBufferTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.doubleBufferTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.doubleBufferTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.doubleBufferTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.doubleBufferTableLayoutPanel2.Size = new System.Drawing.Size(570, 480);
            this.doubleBufferTableLayoutPanel2.TabIndex = 4;
            // 
            // doublebufferDataGridView_ImportSchedule
            // 
            this.doublebufferDataGridView_ImportSchedule.AllowUserToAddRows = false;
            this.doublebufferDataGridView_ImportSchedule.AllowUserToResizeRows = false;
            this.doublebufferDataGridView_ImportSchedule.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.doublebufferDataGridView_ImportSchedule.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.doubleBufferTableLayoutPanel2.SetColumnSpan(this.doublebufferDataGridView_ImportSchedule, 2);
            this.doublebufferDataGridView_ImportSchedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doublebufferDataGridView_ImportSchedule.Location = new System.Drawing.Point(3, 42);
            this.doublebufferDataGridView_ImportSchedule.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doublebufferDataGridView_ImportSchedule.Name = "doublebufferDataGridView_ImportSchedule";
            this.doublebufferDataGridView_ImportSchedule.ReadOnly = true;
            this.doublebufferDataGridView_ImportSchedule.RowHeadersVisible = false;
            this.doublebufferDataGridView_ImportSchedule.RowTemplate.Height = 23;
            this.doublebufferDataGridView_ImportSchedule.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.doublebufferDataGridView_ImportSchedule.Size = new System.Drawing.Size(564, 379);
            this.doublebufferDataGridView_ImportSchedule.TabIndex = 120;
            // 
            // doubleBufferPanel2
            // 
            this.doubleBufferPanel2.Controls.Add(this.lbl_EndImportTimeShow);
            this.doubleBufferPanel2.Controls.Add(this.lbl_EndImportTime);
            this.doubleBufferPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel2.Location = new System.Drawing.Point(288, 2);
            this.doubleBufferPanel2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel2.Name = "doubleBufferPanel2";
            this.doubleBufferPanel2.Size = new System.Drawing.Size(279, 36);
            this.doubleBufferPanel2.TabIndex = 121;
            // 
            // lbl_EndImportTimeShow
            // 
            this.lbl_EndImportTimeShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_EndImportTimeShow.BackColor = System.Drawing.Color.Transparent;
            this.lbl_EndImportTimeShow.Location = new System.Drawing.Point(106, 4);
            this.lbl_EndImportTimeShow.Name = "lbl_EndImportTimeShow";
            this.lbl_EndImportTimeShow.Size = new System.Drawing.Size(170, 31);
            this.lbl_EndImportTimeShow.TabIndex = 125;
            // 
            // lbl_EndImportTime
            // 
            this.lbl_EndImportTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_EndImportTime.BackColor = System.Drawing.Color.Transparent;
            this.lbl_EndImportTime.Location = new System.Drawing.Point(4, 4);
            this.lbl_EndImportTime.Name = "lbl_EndImportTime";
            this.lbl_EndImportTime.Size = new System.Drawing.Size(96, 31);
            this.lbl_EndImportTime.TabIndex = 124;
            this.lbl_EndImportTime.Text = "完成下载时间：";
            // 
            // doubleBufferPanel5
            // 
            this.doubleBufferPanel5.Controls.Add(this.lbl_BeginImportTimeShow);
            this.doubleBufferPanel5.Controls.Add(this.lbl_beginImportTime);
            this.doubleBufferPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel5.Location = new System.Drawing.Point(3, 2);
            this.doubleBufferPanel5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel5.Name = "doubleBufferPanel5";
            this.doubleBufferPanel5.Size = new System.Drawing.Size(279, 36);
            this.doubleBufferPanel5.TabIndex = 0;
            // 
            // lbl_BeginImportTimeShow
            // 
            this.lbl_BeginImportTimeShow.BackColor = System.Drawing.Color.Transparent;
            this.lbl_BeginImportTimeShow.Location = new System.Drawing.Point(92, 4);
            this.lbl_BeginImportTimeShow.Name = "lbl_BeginImportTimeShow";
            this.lbl_BeginImportTimeShow.Size = new System.Drawing.Size(171, 31);
            this.lbl_BeginImportTimeShow.TabIndex = 123;
            // 
            // lbl_beginImportTime
            // 
            this.lbl_beginImportTime.BackColor = System.Drawing.Color.Transparent;
            this.lbl_beginImportTime.Location = new System.Drawing.Point(-1, 4);
            this.lbl_beginImportTime.Name = "lbl_beginImportTime";
            this.lbl_beginImportTime.Size = new System.Drawing.Size(91, 31);
            this.lbl_beginImportTime.TabIndex = 122;
            this.lbl_beginImportTime.Text = "开始下载时间：";
            // 
            // doubleBufferPanel6
            // 
            this.doubleBufferTableLayoutPanel2.SetColumnSpan(this.doubleBufferPanel6, 2);
            this.doubleBufferPanel6.Controls.Add(this.crystalButton_Refresh1);
            this.doubleBufferPanel6.Controls.Add(this.crystalButton_Cancel);
            this.doubleBufferPanel6.Controls.Add(this.lbl_SchDrive);
            this.doubleBufferPanel6.Controls.Add(this.crystalButton_beginImport);
            this.doubleBufferPanel6.Controls.Add(this.label_ImportSchStatus);
            this.doubleBufferPanel6.Controls.Add(this.combox_driveName);
            this.doubleBufferPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel6.Location = new System.Drawing.Point(3, 425);
            this.doubleBufferPanel6.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.doubleBufferPanel6.Name = "doubleBufferPanel6";
            this.doubleBufferPanel6.Size = new System.Drawing.Size(564, 53);
            this.doubleBufferPanel6.TabIndex = 123;
            // 
            // crystalButton_Refresh1
            // 
            this.crystalButton_Refresh1.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_Refresh1.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_Refresh1.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_Refresh1.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_Refresh1.ButtonCornorRadius = 3;
            this.crystalButton_Refresh1.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_Refresh1.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_Refresh1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_Refresh1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_Refresh1.IsButtonFoucs = false;
            this.crystalButton_Refresh1.Location = new System.Drawing.Point(380, 12);
            this.crystalButton_Refresh1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_Refresh1.Name = "crystalButton_Refresh1";
            this.crystalButton_Refresh1.Size = new System.Drawing.Size(67, 29);
            this.crystalButton_Refresh1.TabIndex = 128;
            this.crystalButton_Refresh1.Text = "刷新盘符";
            this.crystalButton_Refresh1.Transparency = 50;
            this.crystalButton_Refresh1.UseVisualStyleBackColor = false;
            this.crystalButton_Refresh1.Click += new System.EventHandler(this.crystalButton_Refresh_Click);
            // 
            // crystalButton_Cancel
            // 
            this.crystalButton_Cancel.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_Cancel.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_Cancel.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_Cancel.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_Cancel.ButtonCornorRadius = 3;
            this.crystalButton_Cancel.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_Cancel.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_Cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_Cancel.IsButtonFoucs = false;
            this.crystalButton_Cancel.Location = new System.Drawing.Point(500, 12);
            this.crystalButton_Cancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_Cancel.Name = "crystalButton_Cancel";
            this.crystalButton_Cancel.Size = new System.Drawing.Size(51, 29);
            this.crystalButton_Cancel.TabIndex = 127;
            this.crystalButton_Cancel.Text = "取消";
            this.crystalButton_Cancel.Transparency = 50;
            this.crystalButton_Cancel.UseVisualStyleBackColor = false;
            this.crystalButton_Cancel.Click += new System.EventHandler(this.crystalButton_Cancel_Click);
            // 
            // lbl_SchDrive
            // 
            this.lbl_SchDrive.Location = new System.Drawing.Point(246, 18);
            this.lbl_SchDrive.Name = "lbl_SchDrive";
            this.lbl_SchDrive.Size = new System.Drawing.Size(79, 14);
            this.lbl_SchDrive.TabIndex = 126;
            this.lbl_SchDrive.Text = "排期所在盘";
            this.lbl_SchDrive.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // crystalButton_beginImport
            // 
            this.crystalButton_beginImport.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_beginImport.BottonActivatedColor = System.Drawing.Color.DeepSkyBlue;
            this.crystalButton_beginImport.ButtonBusyBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_beginImport.ButtonClickColor = System.Drawing.Color.FromArgb(0, 192, 192);
            this.crystalButton_beginImport.ButtonCornorRadius = 3;
            this.crystalButton_beginImport.ButtonFreeBorderColor = System.Drawing.Color.LightSlateGray;
            this.crystalButton_beginImport.ButtonSelectedColor = System.Drawing.Color.FromArgb(0, 192, 0);
            this.crystalButton_beginImport.ForeColor = System.Drawing.Color.MidnightBlue;
            this.crystalButton_beginImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_beginImport.IsButtonFoucs = false;
            this.crystalButton_beginImport.Location = new System.Drawing.Point(447, 12);
            this.crystalButton_beginImport.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.crystalButton_beginImport.Name = "crystalButton_beginImport";
            this.crystalButton_beginImport.Size = new System.Drawing.Size(53, 29);
            this.crystalButton_beginImport.TabIndex = 125;
            this.crystalButton_beginImport.Text = "导入";
            this.crystalButton_beginImport.Transparency = 50;
            this.crystalButton_beginImport.UseVisualStyleBackColor = false;
            this.crystalButton_beginImport.Click += new System.EventHandler(this.crystalButton_beginImport_Click);
            // 
            // label_ImportSchStatus
            // 
            this.label_ImportSchStatus.Location = new System.Drawing.Point(0, 6);
            this.label_ImportSchStatus.Name = "label_ImportSchStatus";
            this.label_ImportSchStatus.Size = new System.Drawing.Size(263, 38);
            this.label_ImportSchStatus.TabIndex = 20;
            this.label_ImportSchStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // combox_driveName
            // 
            this.combox_driveName.FormattingEnabled = true;
            this.combox_driveName.Location = new System.Drawing.Point(329, 16);
            this.combox_driveName.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.combox_driveName.Name = "combox_driveName";
            this.combox_driveName.Size = new System.Drawing.Size(47, 20);
            this.combox_driveName.TabIndex = 124;
            // 
            // UC_OfflinePlayProgramImport
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.doubleBufferTableLayoutPanel2);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "UC_OfflinePlayProgramImport";
            this.Size = new System.Drawing.Size(570, 480);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_mergerList)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSch)).EndInit();
            this.doubleBufferPanel4.ResumeLayout(false);
            this.doubleBufferTableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.doublebufferDataGridView_schDownLoad)).EndInit();
            this.doubleBufferPanel1.ResumeLayout(false);
            this.doubleBufferPanel1.PerformLayout();
            this.doubleBufferPanel3.ResumeLayout(false);
            this.doubleBufferPanel3.PerformLayout();
            this.doubleBufferTableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.doublebufferDataGridView_ImportSchedule)).EndInit();
            this.doubleBufferPanel2.ResumeLayout(false);
            this.doubleBufferPanel5.ResumeLayout(false);
            this.doubleBufferPanel6.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbl_lastCheckTime;
        private Nova.Control.CrystalButton crystalButton_clearSchDownLoadInfo;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label1;
        private Nova.Control.CrystalButton crystalButton1;
        private System.Windows.Forms.DataGridView dataGridView_mergerList;
        private System.Windows.Forms.Label label_downloadSchStatus;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView dataGridViewSch;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_listName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_retryTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_fileStatus;
        private Nova.Control.DataGridViewProgressBarColumn Column_progress;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_filePath;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_fileName;
        private System.Windows.Forms.Label label_schDownLoadStartTime;
        private Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel doubleBufferTableLayoutPanel1;
        private Nova.Control.DoubleBufferControl.DoublebufferDataGridView doublebufferDataGridView_schDownLoad;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private Nova.Control.DataGridViewProgressBarColumn dataGridViewProgressBarColumn1;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel1;
        private System.Windows.Forms.Label label_schDownLoadEndTime;
        private System.Windows.Forms.Label label_schDownLoadEndTimeText;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel3;
        private System.Windows.Forms.Label label_schDownLoadStartTimeText;
        private Nova.Control.DoubleBufferControl.DoubleBufferTableLayoutPanel doubleBufferTableLayoutPanel2;
        /// <summary>
        /// The grid that Import and the event handlers fill through _importDataTable; its columns
        /// come from that table's two columns, and UpdateLanguage sets their header text by index.
        /// </summary>
        private Nova.Control.DoubleBufferControl.DoublebufferDataGridView doublebufferDataGridView_ImportSchedule;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel2;
        private System.Windows.Forms.Label lbl_EndImportTimeShow;
        private System.Windows.Forms.Label lbl_EndImportTime;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel5;
        private System.Windows.Forms.Label lbl_BeginImportTimeShow;
        private System.Windows.Forms.Label lbl_beginImportTime;
        private Nova.Control.DoubleBufferControl.DoubleBufferPanel doubleBufferPanel6;
        private System.Windows.Forms.Label label_ImportSchStatus;
        private Nova.Control.CrystalButton crystalButton_beginImport;
        /// <summary>
        /// Filled by GetDrives; its Text is the drive passed to Import.
        /// </summary>
        private System.Windows.Forms.ComboBox combox_driveName;
        private System.Windows.Forms.Label lbl_SchDrive;
        /// <summary>
        /// Disabled while a cancel request is pending and enabled again when the run completes.
        /// </summary>
        private Nova.Control.CrystalButton crystalButton_Cancel;
        private Nova.Control.CrystalButton crystalButton_Refresh1;

    }
}
