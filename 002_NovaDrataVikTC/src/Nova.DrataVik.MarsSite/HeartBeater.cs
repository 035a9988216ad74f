using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Nova.DrataVik.MarsSite
{
    /// <summary>
    /// 心跳：按间隔在工作线程上取得心跳地址和数据，经HTTPS POST给服务器，再报告服务器的应答
    /// </summary>
    public class HeartBeater : IDisposable
    {
        /// <summary>
        /// One-shot timer that is rearmed after each beat, so beats never overlap however long a
        /// POST takes.
        /// </summary>
        private Timer _timer;
        private volatile bool _bRunning;

        /// <summary>
        /// 代理，为null时直接连接
        /// </summary>
        public IWebProxy Proxy { get; set; }

        /// <summary>
        /// 心跳间隔（毫秒），下次心跳起生效
        /// </summary>
        public int HeartBeatInterval { get; set; } = 30000;

        /// <summary>
        /// 心跳开始，由订阅者填写地址和数据；地址为空时本次不心跳
        /// </summary>
        public event EventHandler<HeartBeatEventArgs> SendHeartBeatEvent;

        /// <summary>
        /// 收到服务器应答或通讯失败
        /// </summary>
        public event EventHandler<HeartBeatResponseEventArgs> GetHeartBeatResponseEvent;

        /// <summary>
        /// 初始化心跳定时器
        /// </summary>
        public void Initializer()
        {
            // Start needs this to have run first, since Start uses _timer without a null check.
            if (_timer == null)
            {
                _timer = new Timer(OnTimer, null, Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>
        /// 开始心跳：立即心跳一次，之后每次心跳结束后隔HeartBeatInterval再心跳
        /// </summary>
        public void Start()
        {
            _bRunning = true;
            // Due 0 with no period fires once at once on a pool thread; OnTimer rearms it.
            _timer.Change(0, Timeout.Infinite);
        }

        /// <summary>
        /// 停止心跳
        /// </summary>
        public void Stop()
        {
            // The flag is cleared before disabling the timer so a beat already running does not
            // rearm it in its finally.
            _bRunning = false;
            if (_timer != null)
            {
                _timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>
        /// 释放定时器
        /// </summary>
        public void Dispose()
        {
            Stop();
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        private void OnTimer(object state)
        {
            try
            {
                HeartBeat();
            }
            finally
            {
                // Copied to a local because Dispose may set the field to null from another thread.
                Timer timer = _timer;
                if (_bRunning && timer != null)
                {
                    // The interval is counted from the end of the beat, and a changed
                    // HeartBeatInterval is read here.
                    timer.Change(HeartBeatInterval, Timeout.Infinite);
                }
            }
        }

        private void HeartBeat()
        {
            HeartBeatEventArgs args = new HeartBeatEventArgs();
            HeartBeatResponseEventArgs response;
            try
            {
                //取心跳数据时出错（如参数不全的服务器迁移命令）也按通讯失败报告，不使程序退出
                SendHeartBeatEvent?.Invoke(this, args);
                // With no URL the beat is skipped and no response event is raised.
                if (string.IsNullOrEmpty(args.Url))
                {
                    return;
                }
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(args.Url);
                request.Method = "POST";
                request.Proxy = Proxy;
                request.ContentType = "text/xml; charset=utf-8";
                // Null data is sent as an empty body.
                byte[] data = Encoding.UTF8.GetBytes(args.HeartBeatData ?? "");
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                using (WebResponse webResponse = request.GetResponse())
                using (StreamReader reader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8))
                {
                    // Parse failures throw and are reported by the catch below as a communication
                    // failure.
                    response = HeartBeaterResponseParser.Parse(reader.ReadToEnd());
                }
            }
            catch (Exception)
            {
                //通讯失败、应答不合格式或取不到心跳数据
                response = new HeartBeatResponseEventArgs();
            }
            // Raised outside the try, so a handler exception is not reported as a communication
            // failure; the finally in OnTimer still rearms the timer.
            GetHeartBeatResponseEvent?.Invoke(this, response);
        }
    }

    /// <summary>
    /// 心跳开始事件参数
    /// </summary>
    public class HeartBeatEventArgs : EventArgs
    {
        /// <summary>
        /// 心跳地址
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 心跳请求数据（XML）
        /// </summary>
        public string HeartBeatData { get; set; }
    }

    /// <summary>
    /// 心跳应答事件参数
    /// </summary>
    public class HeartBeatResponseEventArgs : EventArgs
    {
        /// <summary>
        /// 与服务器通讯是否成功
        /// </summary>
        public bool IsCommunicateOk { get; set; }

        /// <summary>
        /// 服务器给出的结果码
        /// </summary>
        public SysErrorCode ErrorCode { get; set; }

        /// <summary>
        /// 服务器下发的命令
        /// </summary>
        public List<RequestCommand> CommandList { get; } = new List<RequestCommand>();
    }
}
