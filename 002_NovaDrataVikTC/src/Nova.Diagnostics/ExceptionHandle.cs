using System;
using System.Threading;
using System.Windows.Forms;

namespace Nova.Diagnostics
{
    /// <summary>
    /// 未处理异常的处理函数
    /// </summary>
    /// <param name="sender">事件源</param>
    /// <param name="e">异常</param>
    /// <param name="exceptionMsg">异常信息(含调用堆栈)</param>
    public delegate void ExceptionHandleEventHandler(object sender, Exception e, string exceptionMsg);

    /// <summary>
    /// 截获程序中未处理的异常，并通过事件交给程序处理
    /// </summary>
    public static class ExceptionHandle
    {
        /// <summary>
        /// UI线程出现未处理异常
        /// </summary>
        public static event ExceptionHandleEventHandler UIExceptionEvent;

        /// <summary>
        /// 非UI线程出现未处理异常
        /// </summary>
        public static event ExceptionHandleEventHandler NonUIExceptionEvent;

        /// <summary>
        /// 截获UI线程的未处理异常(Application.ThreadException)
        /// </summary>
        public static void InitializeUIThreadExceptionHandler()
        {
            Application.ThreadException += Application_ThreadException;
        }

        /// <summary>
        /// 截获非UI线程的未处理异常(AppDomain.UnhandledException)
        /// </summary>
        public static void InitializeNonUIUnhandledExceptionHandler()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            if (UIExceptionEvent != null)
            {
                UIExceptionEvent(sender, e.Exception, e.Exception.ToString());
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exc = e.ExceptionObject as Exception;
            if (NonUIExceptionEvent != null)
            {
                NonUIExceptionEvent(sender, exc, exc != null ? exc.ToString() : Convert.ToString(e.ExceptionObject));
            }
        }
    }
}
