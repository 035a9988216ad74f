/*
 * Shows one device's MAC address, connection and status-read results, and heartbeat timing on
 * designer-built labels. Each public property stores its value in a backing field and pushes
 * formatted text to its label through SetControlText, which can be called from any thread. The
 * constructor fills only fields, and the Load handler then copies most of them onto the labels.
 * Because of this, values set before Load appear once the control loads, and later property sets
 * update the labels directly.
 */
using System;
using System.Windows.Forms;
using Nova;
using Nova.Control.DoubleBufferControl;
namespace Nova
{
    namespace DrataVik
    {
        namespace TC
        {
            public partial class UC_TerminateInfo : DoubleBufferUserControl
            {
                private string _macAddress;
                private int _heartBeatInterval;
                private DateTime _nextHeartBeatTime;
                private DateTime _lastHeartBeatTime;
                private string _controllerConnectStatus;
                private string _readStatusRes;
                private DateTime _lastReadStatusTime;
                private string _curListName;

                /// <summary>
                /// Matches SetControlText's signature so that SetControlText can post a call to
                /// itself onto the UI thread through BeginInvoke.
                /// </summary>
                private delegate void UpdateToolDelegate(System.Windows.Forms.Control control, string text);

 

                /// <summary>
                /// MAC地址。
                /// </summary>
                public string MacAddress
                {
                    get
                    {
                        return _macAddress;
                    }
                    set
                    {
                        // The label is queued before the field is stored, so from a worker thread
                        // the field is current at once while the label catches up when the UI
                        // thread runs the posted update.
                        SetControlText(label_macAddress, value);
                        _macAddress = value;
                    }
                }

                /// <summary>
                /// Starts as an empty string rather than null, so the Load handler's
                /// _heartBeatRes.ToString() still has an object to call on when HeartBeatRes was
                /// never set.
                /// </summary>
                private string _heartBeatRes="";

                /// <summary>
                /// 心跳结果。
                /// </summary>
                public string HeartBeatRes
                {
                    get
                    {
                        return _heartBeatRes;
                    }
                    set
                    {
                        _heartBeatRes = value;
                        SetControlText(label_lastHeartBeatRes, _heartBeatRes);
                    }
                }

                /// <summary>
                /// 心跳间隔。
                /// </summary>
                public int HeartBeatInterval
                {
                    get
                    {
                        return _heartBeatInterval;
                    }
                    set
                    {
                        // Shown as a bare integer; the designer places a separate "s" label beside
                        // it, so the value is displayed as a count of seconds.
                        SetControlText(label_heartBeatInterval, value.ToString());
                        _heartBeatInterval = value;
                    }
                }

                /// <summary>
                /// 下次心跳时间。
                /// </summary>
                public DateTime NextHeartBeatTime
                {
                    get
                    {
                        return _nextHeartBeatTime;
                    }
                    set
                    {
                        _nextHeartBeatTime = value;
                        // Formatted with a 24-hour clock and zero padding. For example, 11 March
                        // 2011 at 10:38:38 shows as "2011-03-11 10:38:38", replacing the
                        // designer's placeholder text.
                        SetControlText(label_nextIntervalTime, _nextHeartBeatTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                }

                /// <summary>
                /// 上次心跳时间。
                /// </summary>
                public DateTime LastHeartBeatTime
                {
                    get
                    {
                        return _lastHeartBeatTime;
                    }
                    set
                    {
                        _lastHeartBeatTime = value;
                        SetControlText(label_heartBeatLastTime, _lastHeartBeatTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                }

                /// <summary>
                /// 控制器连接状态。
                /// </summary>
                public string ControllerConnectStatus
                {
                    get
                    {
                        return _controllerConnectStatus;
                    }
                    set
                    {
                        _controllerConnectStatus = value;
                        SetControlText(label_controllerStatus, value);
                    }
                }

                /// <summary>
                /// 读取状态结果。
                /// </summary>
                public string ReadStatusRes
                {
                    get
                    {
                        return _readStatusRes;
                    }
                    set
                    {
                        _readStatusRes = value;
                        SetControlText(label_readStatusRes, value);
                    }
                }

                /// <summary>
                /// 上次读取状态时间。
                /// </summary>
                public DateTime LastReadStatusTime
                {
                    get
                    {
                        return _lastReadStatusTime;
                    }
                    set
                    {
                        _lastReadStatusTime = value;
                        // The Load handler does not copy this field, so this label stays blank
                        // from the designer until the property is set.
                        SetControlText(label_lastReadStatusTime, _lastReadStatusTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                }

                /// <summary>
                ///当前列表或排期名称。
                /// </summary>
                public string CurListName
                {
                    get
                    {
                        return _curListName;
                    }
                    set
                    {
                        _curListName = value;
                        // The designer starts this label and its caption hidden, so setting the
                        // name changes text that is not visible while they stay hidden.
                        SetControlText(label_curListOrSchName, _curListName);
                    }
                }

                /// <summary>
                /// Writes the fields directly instead of going through the properties, because the
                /// labels are filled from these fields when Load runs.
                /// </summary>
                public UC_TerminateInfo(string macAddr,int heartBeatInterval)
                {
                    InitializeComponent();
                    _macAddress = macAddr;
                    _heartBeatInterval = heartBeatInterval;
                }
                /// <summary>
                /// 设置系统时间
                /// </summary>
                /// <param name="time"></param>
                public void Set_Time(string time)
                {
                    // The string is shown exactly as given, so the caller chooses its format.
                    SetControlText(lbl_time, time);
                }
                /// <summary>
                /// 界面加载时进行数据初始化
                /// </summary>
                /// <param name="sender"></param>
                /// <param name="e"></param>
                private void UC_TerminateInfo_Load(object sender, EventArgs e)
                {
                    // Copies the fields onto the labels in place of the designer placeholders. If
                    // ControllerConnectStatus or ReadStatusRes was never set, their labels lose
                    // the designer text and show nothing.
                    label_macAddress.Text = _macAddress;
                    label_lastHeartBeatRes.Text = _heartBeatRes.ToString();
                    label_heartBeatInterval.Text = _heartBeatInterval.ToString();
                    label_controllerStatus.Text = _controllerConnectStatus;
                    label_readStatusRes.Text = _readStatusRes;
                    // A time that was never set is the DateTime default and renders as "0001-01-01
                    // 00:00:00".
                    label_heartBeatLastTime.Text = _lastHeartBeatTime.ToString("yyyy-MM-dd HH:mm:ss");
                    label_nextIntervalTime.Text = _nextHeartBeatTime.ToString("yyyy-MM-dd HH:mm:ss");
                }

                /// <summary>
                /// 设置控件文本
                /// </summary>
                /// <param name="control"></param>
                /// <param name="text"></param>
                private void SetControlText(System.Windows.Forms.Control control, string text)
                {
                    // Labels may only be changed on the thread that owns the control's handle.
                    // Property setters called from other threads take this branch.
                    if (this.InvokeRequired)
                    {
                        // BeginInvoke queues the same call on the UI thread and returns without
                        // waiting. The label changes later, and queued updates run in the order
                        // they were posted.
                        this.BeginInvoke(new UpdateToolDelegate(SetControlText), new object[] { control, text });//使用委托异步地更新界面
                        return;
                    }

                    // Reached only on the UI thread, either directly or through the call queued
                    // above.
                    control.Text = text;

                } 
                
            }
        }
    }
}
