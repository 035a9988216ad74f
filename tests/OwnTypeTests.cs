using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Diagnostics;
using Nova.DrataVik;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The emergency message command as FrmMain.EmergencyMessage parses it, and the unhandled
    /// exception hook that restarts TC.
    /// </summary>
    public class OwnTypeTests
    {
        [Fact]
        public void EmergencyMessageParsesItsFieldsAndKeepsPlusSignsInTheText()
        {
            bool ok = false;
            // Fields are split on '+', but the text field is the last one and keeps its own '+'
            // signs, so "Sale 1+1\nToday" arrives whole. Lines stay as "\n".
            EmergencyMsgSingleLine msg = new EmergencyMsgSingleLine(
                "1+2+64+#000000+Red+1+Arial+12.5+1+30+1+3+5+0+0+0+8+0+2+Sale 1+1\nToday", ref ok);

            Assert.True(ok);
            Assert.Equal(MsgPositonEnum.bottomScreen, msg.MsgPosition);
            Assert.Equal(64, msg.MsgHeight);
            Assert.Equal(Color.Red.ToArgb(), msg.MsgFrontColor.ToArgb());
            Assert.Equal(12.5f, msg.MsgFont.Size);
            Assert.True(msg.MsgFont.Bold);
            Assert.Equal(TimeSpan.FromSeconds(30), msg.MsgPlayTimeSpan);
            Assert.Equal(3, msg.InEffectType);
            Assert.False(msg.IsHasOutEffect);
            Assert.Equal(PlayModeEnum.loop, msg.PlayMode);
            Assert.Equal("Sale 1+1\nToday", msg.MsgText);

            // ok is still true from the parse above. The assert therefore shows that this
            // constructor sets ok to false when it rejects the command.
            new EmergencyMsgStatic("2+1+64+#000000+Red+1+Arial+12+0+30+MiddleCenter+2", ref ok);
            Assert.False(ok);
        }

        [Fact]
        public void UiThreadExceptionIsHandedToTheEvent()
        {
            Exception seen = null;
            ExceptionHandleEventHandler handler = delegate (object sender, Exception e, string msg) { seen = e; };
            // The hook must be installed before the call below, or Application.OnThreadException
            // never reaches UIExceptionEvent.
            ExceptionHandle.InitializeUIThreadExceptionHandler();
            ExceptionHandle.UIExceptionEvent += handler;
            try
            {
                Exception thrown = new InvalidOperationException("page failed");
                Application.OnThreadException(thrown);
                Assert.Same(thrown, seen);
            }
            finally
            {
                // The event is static. A handler left attached would keep writing into this
                // closure for every later UI exception in the test run.
                ExceptionHandle.UIExceptionEvent -= handler;
            }
        }
    }
}
