/*
 * Shows a small borderless status window while it swaps a prepared folder into the place of an
 * installed program's folder, then restarts that program. The constructor opens the text log and
 * loads an XML-serialized UpdateDrataVikTCInfo from UpdateConfigInfo. If that file is missing or
 * unreadable, it records a failure at once. Otherwise the Load handler runs BeginRename on a
 * thread-pool thread, and every branch of BeginRename ends in RecordExecuateResAndStartTC. That
 * method saves CmdRes and CmdResInfo through the same DataAccessor, launches ExecutePath if it
 * exists and closes the form, which ends the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;

using Nova.DrataVik.MarsSite;
using Nova.Runtime.Serialization;
using Nova.Diagnostics;
using Nova.Resource.Language;

namespace Nova.DrataVik.TC
{
    public partial class FrmUpdateDrataVikTC : Form
    {        
        /// <summary>
        /// 更新配置信息路径
        /// </summary>
        private readonly string ConfigInfoPath = Application.StartupPath + "\\UpdateConfigInfo";
        /// <summary>
        /// 升级日志路径
        /// </summary>
        private readonly string UpdateLogPath = Application.StartupPath + "\\Log\\updateLog.txt";

        /// <summary>
        /// 调试时前缀信息
        /// </summary>
        private readonly string DebugInfoHead = AppDomain.CurrentDomain.FriendlyName + "--FrmUpdateDrataVikTC.cs:>>>>";

        /// <summary>
        /// Nova直播助手相关进程列表
        /// </summary>
        private readonly string[] DrataVikTCAssociateProcess = new string[] { "NovaSoftwareDog", "MarsSite", "LCTServerProvider", "MarsServerProvider", "NovaStudio2012", "NovaMarsDVIEncryptDriver" };

        /// <summary>
        /// Language resource files are looked up here as
        /// "FrmUpdateDrataVikTC.&lt;args[0]&gt;.resources".
        /// </summary>
        private readonly string LangPath = Path.Combine(Application.StartupPath, "Lang");

        #region 系统终止进程函数定义
        /// <summary>
        /// Win32 TerminateProcess ends the process at once with the given exit code, without
        /// letting it run its own shutdown code; KillProc treats a nonzero result as success.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "TerminateProcess")]
        [SuppressUnmanagedCodeSecurity]
        private static extern long TerminateProcess(int handle, int exitCode);
        #endregion

        /// <summary>
        /// The first two retry loops check the counter before each RenameDir call, so each makes up
        /// to six attempts and has failed only when the counter ends above this value; the rollback
        /// loop calls RenameDir first and may try a seventh time.
        /// </summary>
        private const int RenameMaxTime = 5;
        /// <summary>
        /// Shared by all three retry loops in BeginRename and reset to 0 before each; its value
        /// after a loop, compared with RenameMaxTime, is the only record of whether that loop's
        /// rename succeeded.
        /// </summary>
        private int _renameTime = 0;         //重命名次数

        /// <summary>
        /// Reads and writes the one ConfigInfoPath file; the constructor loads from it and
        /// RecordExecuateResAndStartTC saves the result back into it.
        /// </summary>
        private DataAccessor _accessor;                 //信息存储实例
        /// <summary>
        /// Supplies ExecutePath and TempDirPath for the renames and carries CmdRes and CmdResInfo
        /// back out.
        /// </summary>
        private UpdateDrataVikTCInfo _info;          //更新信息

        /// <summary>
        /// Used from both the UI thread and the rename thread; FormClosed sets it to null, so no
        /// logging can follow Close.
        /// </summary>
        private TextTraceSaver _traceSaver;

        /// <summary>
        /// 升级窗体构造函数
        /// </summary>
        /// <param name="args"></param>
        public FrmUpdateDrataVikTC(string[] args)
        {
            InitializeComponent();

            this._traceSaver = new TextTraceSaver(this.UpdateLogPath, true);

            // The writer above is built before its folder exists; Application.StartupPath\Log is
            // created here, ahead of InitTextWrite and the first AddText.
            bool isExist = Directory.Exists(Path.GetDirectoryName(this.UpdateLogPath));
            if (!isExist)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(this.UpdateLogPath));
            }

            _traceSaver.InitTextWrite();
            // A blank line and a start marker set each run's entries apart in the shared log file.
            this._traceSaver.AddText("");
            _traceSaver.AddText("***************升级软件启动");

            // The accessor is needed on every path, since each one records its result.
            _accessor = new DataAccessor(FormatterCreator.CreateFormatter(FormatterCreator.FormatType.Xml), ConfigInfoPath);

            //判断信修修改文件是否存在，若不存在则退出
            isExist = File.Exists(ConfigInfoPath);
            if (!isExist)
            {
               // An empty info object lets the failure code still be recorded.
               _info = new UpdateDrataVikTCInfo();
               // resInfo is the enum's numeric value as decimal text, not its name; every call
               // uses this form.
               this.RecordExecuateResAndStartTC(CmdExcuteRes.Fail, ((int)UpdateFailReason.GetUpdateInfoFailed).ToString());
               // Returning skips the language setup and the counter reset below; on this path the
               // form has already closed itself.
               return;
            }

            //初始化信息存储实例,加载更新信息，若更新信息为空，则退出
            // If the loaded object is not an UpdateDrataVikTCInfo, "as" yields null and the update
            // is reported as UpdateInfoErr.
            _info = _accessor.LoadInfo() as UpdateDrataVikTCInfo;
            if (_info == null)
            {
                _info = new UpdateDrataVikTCInfo();
                this.RecordExecuateResAndStartTC(CmdExcuteRes.Fail, ((int)UpdateFailReason.UpdateInfoErr).ToString());
                return;
            }

            // args[0] names a language, so "en" gives Lang\FrmUpdateDrataVikTC.en.resources;
            // further arguments are ignored and a missing file keeps the designer's text.
            if (args.Length > 0)
            {
                Debug.WriteLine(this.DebugInfoHead + "接收到参数：" + args[0]);
                string langResPath = Path.Combine(LangPath, "FrmUpdateDrataVikTC." + args[0] + ".resources");
                if (File.Exists(langResPath))
                {
                    MultiLanguageUtils.UpdateLanguage(langResPath, this);
                }
            }

            //重命名次数
            _renameTime = 0;
        }

        private void FrmUpdateDrataVikTC_Load(object sender, EventArgs e)
        {
            //开启异步线程进行重命名，重命名完成后启动NovaNebulaTC，然后关闭
            RenameDelegate asyn = new RenameDelegate(this.BeginRename);
            // BeginRename runs on a thread-pool thread with no callback and nothing waiting on it,
            // so the UI thread stays free to paint the status label; BeginRename closes the form
            // itself when done.
            asyn.BeginInvoke(null, null);
        }

        /// <summary>
        /// Runs once Close takes effect on the UI thread, after the last log lines from
        /// RecordExecuateResAndStartTC; the second message is logged whether or not the program was
        /// actually started.
        /// </summary>
        private void FrmUpdateDrataVikTC_FormClosed(object sender, FormClosedEventArgs e)
        {
            this._traceSaver.AddText( "***************升级软件关闭");
            this._traceSaver.AddText( "               启动NovaNebulaTC");
            this._traceSaver.UnInitTextWrite();
            this._traceSaver = null;
        }
        #region 重命名操作文件夹

        /// <summary>
        /// 重命名文件夹封装
        /// </summary>
        private void BeginRename()
        {
            //重命名
            System.Threading.Thread.Sleep(10000);
            // Reached only after the ten-second sleep above, so the first rename attempt starts
            // about ten seconds after the form loads.
            Debug.WriteLine(DebugInfoHead + "开始重命名");
            this._traceSaver.AddText( "               进入重命名函数");
            // For ExecutePath C:\App\MarsSite\MarsSite.exe this is C:\App\MarsSite, and step one
            // moves it to the sibling C:\App\MarsSite_backup.
            string backDirPath = Path.GetDirectoryName(_info.ExecutePath);

            //第一步库当前文件夹重命名为备份文件夹
            while (_renameTime <= RenameMaxTime && !RenameDir(backDirPath, Path.Combine(Path.GetDirectoryName(backDirPath), @"MarsSite_backup")))
            {
                // After each failed attempt, every listed process name is killed before the
                // counter advances and the thread waits three seconds; the later loops only wait.
                this._traceSaver.AddText( "               重命名次数：" + _renameTime.ToString());
                Debug.WriteLine("重命名次数：" + _renameTime.ToString());
                for (int i = 0; i < DrataVikTCAssociateProcess.Length; i++)
                {
                    Debug.WriteLine(DebugInfoHead + "检测程序：" + DrataVikTCAssociateProcess[i] + "是否正在运行");
                    this._traceSaver.AddText( "               检测程序：" + DrataVikTCAssociateProcess[i] + "是否正在运行");
                    KillProc(DrataVikTCAssociateProcess[i]);
                }
                _renameTime++;
                Thread.Sleep(3000);
            }

            //若第一步重命名成功则进入下一步重命名,否则进行回退操作
            if (_renameTime <= RenameMaxTime)
            {
                // Step two starts its own count from zero; for example, success on the third
                // attempt of step one leaves 2 here, which passes the check above.
                _renameTime = 0;
                //第二步将临时文件夹重命名为原有文件夹名字
                while (_renameTime <= RenameMaxTime && !RenameDir(_info.TempDirPath, Path.GetDirectoryName(_info.ExecutePath)))
                {
                    // Unlike step one, this loop logs the counter after incrementing it.
                    _renameTime++;
                    this._traceSaver.AddText( "               重命名次数：" + _renameTime.ToString());
                    Thread.Sleep(3000);
                }

                //若第二步重命名成功则升级成功，否则第二步回退操作
                if (_renameTime <= RenameMaxTime)
                {
                    // Both moves succeeded: the prepared folder now holds the program's name and
                    // the old one remains as MarsSite_backup.
                    RecordExecuateResAndStartTC(CmdExcuteRes.Success, ((int)UpdateFailReason.UpdateOK).ToString());
                }
                else
                {
                    //若第二步重命名失败，则进行回退操作
                    _renameTime = 0;
                    //并且将文件夹改回来
                    while (!RenameDir(Path.Combine(Path.GetDirectoryName(backDirPath), @"MarsSite_backup"), backDirPath) && _renameTime <= RenameMaxTime)
                    {
                        _renameTime++;
                        this._traceSaver.AddText( "               重命名次数：" + _renameTime.ToString());
                        Thread.Sleep(3000);
                    }
                    // Rollback tries to move MarsSite_backup back; the result is RenameFailed
                    // whether or not that move succeeded.
                    this.RecordExecuateResAndStartTC(CmdExcuteRes.Fail, ((int)UpdateFailReason.RenameFailed).ToString());
                }

            }
            else
            {
                // Step one never succeeded, so no folder was moved and no rollback is needed.
                this.RecordExecuateResAndStartTC(CmdExcuteRes.Fail, ((int)UpdateFailReason.RenameFailed).ToString());
            }
        }

        /// <summary>
        /// 重命名文件夹
        /// </summary>
        /// <param name="originalDir">原文件夹路径</param>
        /// <param name="destDir">目的文件夹路径</param>
        /// <returns>是否重命名成功</returns>
        private bool RenameDir(string originalDir, string destDir)
        {
            try
            {
                this._traceSaver.AddText( "               进入重命名文件夹函数，originalDir：" + originalDir + " ,destDir：" + destDir);
                Debug.WriteLine(DebugInfoHead + "进入重命名文件夹函数，originalDir：" + originalDir + " ,destDir：" + destDir);
                DirectoryInfo di = new DirectoryInfo(originalDir);
                // MoveTo fails when the destination exists, so any folder already there, such as a
                // MarsSite_backup from an earlier run, is deleted first; it stays deleted even if
                // the move then fails.
                if (System.IO.Directory.Exists(destDir))
                {
                    Debug.WriteLine(DebugInfoHead + "路径" + destDir + "已存在，删除之");
                    this._traceSaver.AddText( "               路径" + destDir + "已存在，删除之");
                    DeleteFolder(destDir);
                }
                Debug.WriteLine(DebugInfoHead + "将" + originalDir + "移动到" + destDir);
                this._traceSaver.AddText( "               将" + originalDir + "移动到" + destDir);
                // DirectoryInfo.MoveTo cannot move across volumes, so both paths must share a
                // drive; a missing originalDir also throws here.
                di.MoveTo(destDir);
                this._traceSaver.AddText( "               重命名文件夹成功，originalDir：" + originalDir + " ,destDir：" + destDir);
                return true;
            }
            catch (Exception er)
            {
                // Any exception, including one from DeleteFolder, becomes false so that the
                // calling loop retries.
                Debug.WriteLine(DebugInfoHead + "重命名文件夹时出现异常：" + er.Message);
                this._traceSaver.AddText( "               重命名文件夹时出现异常：" + er.Message);
                return false;
            }
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="dir">文件夹路径</param>
        private void DeleteFolder(string dir)
        {
            // Deletes depth-first: files and subfolders go before Directory.Delete, which without
            // its recursive flag needs the folder empty.
            if (System.IO.Directory.Exists(dir))
            {
                string[] fileSystemEntries = System.IO.Directory.GetFileSystemEntries(dir);
                //遍历所有的文件和目录     
                for (int i = 0; i < fileSystemEntries.Length; i++)
                {
                    string file = fileSystemEntries[i];
                    // File.Exists is false for directories, so each subfolder takes the recursive
                    // branch; any failure throws out to RenameDir's catch.
                    if (File.Exists(file))
                        File.Delete(file);
                    else
                        DeleteFolder(file);
                }
                System.IO.Directory.Delete(dir);
            }
        }

        #endregion

        #region 终止相关进程
        /// <summary>
        /// 根据进程名称终止进程
        /// </summary>
        /// <param name="procName">进程名称</param>
        private void KillProc(string procName)
        {
            try
            {
                // The name is matched without the .exe extension; when nothing is running, the
                // array is empty and nothing happens.
                System.Diagnostics.Process[] myProc = System.Diagnostics.Process.GetProcessesByName(procName);

                for (int i = 0; i < myProc.Length; i++)
                {
                    Debug.WriteLine(DebugInfoHead + "准备终止" + procName + "进程 ");
                    // If reading Handle throws, the catch below ends this loop, so any remaining
                    // processes of that name wait for the next retry.
                    long res = TerminateProcess(myProc[i].Handle.ToInt32(), 0);
                    if (res != 0)
                    {
                        Debug.WriteLine(DebugInfoHead + "终止" + procName + "进程成功。");
                    }
                    else
                    {
                        Debug.WriteLine(DebugInfoHead + "终止" + procName + "进程失败。");
                    }
                    myProc[i].Dispose();
                }
            }
            catch (Exception er)
            {
                Debug.WriteLine(DebugInfoHead + "KillProc Err: " + er.Message);
            }
        }
        #endregion

        #region 启动配合软件
        /// <summary>
        /// 记录升级结果
        /// </summary>
        /// <param name="res">命令执行结果</param>
        /// <param name="resInfo">执行结果信息</param>
        private void RecordExecuateResAndStartTC(CmdExcuteRes res, string resInfo)
        {
            Debug.WriteLine(DebugInfoHead + "进入启动TC的事件中，res:" + res.ToString() + " resInfo:" + resInfo);
            // The result is stored and saved before the program is started and before the form
            // closes.
            _info.CmdRes = (int)res;
            _info.CmdResInfo = resInfo;

            _accessor.SaveInfo(_info);
            Debug.WriteLine(DebugInfoHead + "TC启动路径：" + _info.ExecutePath);      //当前文件夹是否包含要启动的软件
            // On a failed load, or if the rollback failed and the folder is missing, nothing is
            // started, but the form still closes.
            bool isExist = File.Exists(_info.ExecutePath);
            if (isExist)
            {
                Debug.WriteLine(DebugInfoHead + "启动路径存在");
                this._traceSaver.AddText( "               启动MarsSite,路径存在：" + _info.ExecutePath);
                Process.Start(_info.ExecutePath);
            }
            else
            {
                this._traceSaver.AddText( "               启动MarsSite,路径不存在：" + _info.ExecutePath);
                Debug.WriteLine(DebugInfoHead + "启动路径不存在");
            }

            // Closing the only form ends Application.Run and the updater process; after the renames,
            // which run on a thread-pool thread, the form is closed on its own thread.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(Close));
            }
            else
            {
                Close();
            }
        }
        #endregion

        #region 异步操作的定义
        /// <summary>
        /// Matches BeginRename's signature so it can be started with BeginInvoke in the Load
        /// handler.
        /// </summary>
        private delegate void RenameDelegate();
        #endregion
    }
}
