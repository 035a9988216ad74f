using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Nova.DrataVik.Common;
using Nova.DrataVik.ConfigParser;
using Nova.DrataVik.MarsSite;
using Xunit;

namespace Tests
{
    public class HeartBeatTests
    {
        private const string Mac = "00-11-22-33-44-55";

        [Fact]
        public void HeartBeatCarriesDemandAndReplyAndBringsBackQueuedCommand()
        {
            using (CommandServer server = new CommandServer(Mac, "pwd"))
            {
                // A command file dropped in the queue folder should come back in the next beat's
                // CommandList. The trailing Z makes OverDueDateTime a UTC time, which the assert
                // below checks.
                File.WriteAllText(Path.Combine(server.QueueDir, "1.xml"), "<Command><CommandId>7</CommandId>"
                    + "<CommandType>SetHeartBeatPeriod</CommandType><CommandMode>Now</CommandMode><CommandStatus>0</CommandStatus>"
                    + "<CommandPara>60</CommandPara><ExecuteDateTime>2030-01-01T00:00:00Z</ExecuteDateTime>"
                    + "<OverDueDateTime>2030-01-02T00:00:00Z</OverDueDateTime></Command>");
                HeartBeaterRequestParser request = Request("pwd");
                request.AddDemand(DemandTypes.DisplayType, "12+show");
                // The reply for command 5 travels inside the beat and shows up under Replies in
                // the server's record file.
                request.AddCommand(new ReplyCommand(5, 0, "done"));

                HeartBeatResponseEventArgs response = Beat(server.WebUrl, request);

                Assert.True(response.IsCommunicateOk);
                Assert.Equal(SysErrorCode.OK, response.ErrorCode);
                RequestCommand cmd = Assert.Single(response.CommandList);
                Assert.Equal(7, cmd.CommandId);
                Assert.Equal(CmdTypes.SetHeartBeatPeriod, cmd.CommandType);
                Assert.Equal("60", cmd.CommandPara);
                Assert.Equal(new DateTime(2030, 1, 2, 0, 0, 0, DateTimeKind.Utc), cmd.OverDueDateTime);

                // The record file holds what the server received. Its path shows that the user
                // identifier in the page path was replaced with T1.
                XElement beat = XDocument.Load(server.RecordFile).Root.Element("Beat");
                Assert.Equal("/T1/heartbeat.php", beat.Attribute("path").Value);
                XElement heartBeat = beat.Element("HeartBeat");
                Assert.Equal(Mac, heartBeat.Element("Mac").Value);
                Assert.Equal("DisplayType", heartBeat.Element("Demands").Element("Demand").Element("Type").Value);
                Assert.Equal("12+show", heartBeat.Element("Demands").Element("Demand").Element("Info").Value);
                Assert.Equal("5", heartBeat.Element("Replies").Element("Reply").Element("CommandId").Value);
            }
        }

        [Fact]
        public void WrongPasswordComesBackAsPasswordError()
        {
            using (CommandServer server = new CommandServer(Mac, "pwd"))
            {
                HeartBeatResponseEventArgs response = Beat(server.WebUrl, Request("wrong"));

                // A wrong password is still a successful exchange. The failure is reported only
                // through ErrorCode.
                Assert.True(response.IsCommunicateOk);
                Assert.Equal(SysErrorCode.PasswordError, response.ErrorCode);
            }
        }

        [Fact]
        public void ServerNotRunningIsFailedExchange()
        {
            // The port is free when picked, and the listener is stopped so nothing answers there
            // and the beat cannot connect.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            Assert.False(Beat("localhost:" + port, Request("pwd")).IsCommunicateOk);
        }

        private static HeartBeaterRequestParser Request(string password)
        {
            HeartBeaterRequestParser request = new HeartBeaterRequestParser();
            request.SetMac(Mac);
            request.SetIp("127.0.0.1");
            request.SetPassword(password);
            request.SetMonitorDateTime(DateTime.UtcNow);
            request.SetMonitorInfo("");
            return request;
        }

        /// <summary>
        /// One heartbeat to https://webUrl/ on the heartbeat page path, user identifier T1.
        /// </summary>
        private static HeartBeatResponseEventArgs Beat(string webUrl, HeartBeaterRequestParser request)
        {
            PhpConfigParser php = new PhpConfigParser();
            // GetHeartBeatPhp fills path, and the path contains php.UserIdentifierName, which is
            // replaced below.
            string path = "";
            php.GetHeartBeatPhp(ref path);
            HeartBeatResponseEventArgs response = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            using (HeartBeater beater = new HeartBeater())
            {
                beater.SendHeartBeatEvent += (s, e) =>
                {
                    // The URL and body are supplied through the event each time the beater sends.
                    e.Url = "https://" + webUrl + "/" + path.Replace(php.UserIdentifierName, "T1");
                    e.HeartBeatData = request.GetXmlString();
                };
                beater.GetHeartBeatResponseEvent += (s, e) =>
                {
                    response = e;
                    done.Set();
                };
                beater.Initializer();
                beater.HeartBeatInterval = 60000;
                beater.Start();
                // Fails the test if no response comes within 30 seconds. The beater is disposed
                // when the using block ends.
                Assert.True(done.WaitOne(30000));
            }
            return response;
        }
    }
}
