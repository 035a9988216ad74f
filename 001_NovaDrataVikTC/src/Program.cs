/*
 * Starts the TC application after checking for other running copies and making sure it runs with
 * administrator rights. Main counts processes with this executable's name, including Mono-hosted
 * ones, and retries up to five times, three seconds apart, while another copy is seen; if one
 * remains, it only logs and ends. Otherwise it either runs FrmMain, passing on an exceptionRestart
 * argument, or relaunches itself through the runas verb and exits. Progress and failures are
 * appended with timestamps to a start log under the user's documents folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using Nova.Diagnostics;

namespace Nova.DrataVik.TC
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// 判断是否使用管理员权限运行Nova.DrataVik.TC
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            //获取Windows身份验证模式
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            Application.EnableVisualStyles();
            //判断是否未管理员权限开启软件
            WindowsPrincipal principal = new WindowsPrincipal(identity);  
            // The exceptionRestart argument marks a restart after an exception; it is logged here
            // and passed on to FrmMain below.
            if (args.Length > 0 && args[0] == "exceptionRestart")
            {
                WriteTextToFile("遇到异常重启TC");
            }

            // The count includes this process, so two or more means another copy is running; with
            // five retries of three seconds the wait is at most about 15 seconds.
            int runningCount = SoftwareRunningCount();
            while (runningCount >= 2 && _retryTime < 5)
            {
                string debugInfo = "--Main:>>>>TC已经在运行,3秒后重新尝试";
                Debug.WriteLine(AppDomain.CurrentDomain.FriendlyName + debugInfo);
                WriteTextToFile(debugInfo);

                System.Threading.Thread.Sleep(3*1000);
                runningCount = SoftwareRunningCount();
                _retryTime++;
            }


            // A copy still running after the retries ends this process without opening the form.
            if (runningCount >= 2)
            {
                string debugInfo = "Main:>>>>TC已经在运行";
                Debug.WriteLine(AppDomain.CurrentDomain.FriendlyName + "--" + debugInfo);
                WriteTextToFile(debugInfo);
            }
            else
            {
                // The UI exception handler is installed before any form is created.
                ExceptionHandle.InitializeUIThreadExceptionHandler();
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                //TC为了实现音量调节功能必须以管理员身份运行
                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    if (args.Length > 0 && args[0] == "exceptionRestart")
                    {
                        Application.Run(new FrmMain("exceptionRestart"));
                    }
                    else
                    {
                        Application.Run(new FrmMain());
                    }
                }
                else
                {
                    //创建启动对象
                    ProcessStartInfo psi = new ProcessStartInfo();
                    // 设置运行文件
                    psi.FileName = Application.ExecutablePath;
                    //设置启动参数
                    psi.Arguments = string.Join(" ", args);
                    //设置启动动作,确保以管理员身份运行
                    psi.Verb = "runas";
                    // The runas verb shows the elevation prompt; if the user declines,
                    // Process.Start throws, which is logged, and no copy remains running. The
                    // elevated copy counts this process until it exits, so it may spend one retry
                    // cycle.
                    try
                    {
                        Process.Start(psi);
                    }
                    catch (System.ComponentModel.Win32Exception ex)
                    {
                        WriteTextToFile("--Main:>>>>未能以管理员身份启动TC：" + ex.Message);
                    }
                    // Exits this unelevated copy whether or not the relaunch started.
                    Application.Exit();
                }
                return;
            }

        }

        /// <summary>
        /// Counts processes named after this executable's file name without extension and adds
        /// matching Mono runtime processes.
        /// </summary>
        private static int SoftwareRunningCount()
        {
            Debug.WriteLine(AppDomain.CurrentDomain.FriendlyName + "--Main:>>>>检测TC是否在运行：" + Application.ExecutablePath);
            string softwareName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
            Debug.WriteLine(AppDomain.CurrentDomain.FriendlyName + "--Main:>>>>软件名：" + softwareName);
            int count = Process.GetProcessesByName(softwareName).Length;
            // Mono名下其它托管程序的进程名是运行时的名字(mono-sgen)，由其命令行中的程序文件名识别
            foreach (Process runtime in Process.GetProcessesByName("mono-sgen"))
            {
                string cmdLine = "/proc/" + runtime.Id + "/cmdline";
                // A Mono process counts when any null-separated argument in its /proc cmdline has
                // the same file name without extension.
                if (File.Exists(cmdLine) && Array.Exists(File.ReadAllText(cmdLine).Split('\0'), arg => Path.GetFileNameWithoutExtension(arg) == softwareName))
                {
                    count++;
                }
            }
            Debug.WriteLine(AppDomain.CurrentDomain.FriendlyName + "--Main:>>>>个数：" + count);
            return count;
        }

        /// <summary>
        /// Debug.write记录到txt文件
        /// </summary>
        /// <param name="strText">记录信息</param>
        private static void WriteTextToFile(string strText)
        {
            // Creates the log folder on first use, then each call appends one timestamped line and
            // closes the file.
            if (!Directory.Exists(Path.GetDirectoryName(_logFileName)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_logFileName));
            }
            StreamWriter sw = new StreamWriter(_logFileName, true);
            sw.WriteLine(DateTime.Now.ToString() + "--" + strText);
            sw.Close();
        }
        /// <summary>
        /// Retry counter shared by the startup wait loop in Main.
        /// </summary>
        private static int _retryTime = 0;
        private static string _logFileName = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\NovaNebulaTC\\Log\\StartLog.txt";
    }


}
