using System;
using System.Windows.Forms;

namespace Nova.DrataVik.TC
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Visual styles must be enabled before any control is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The process exits when this form closes. A form that already recorded a failure in its
            // constructor has closed itself there and is not run.
            FrmUpdateDrataVikTC form = new FrmUpdateDrataVikTC(args);
            if (!form.IsDisposed)
            {
                Application.Run(form);
            }
        }
    }
}
