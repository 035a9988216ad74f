// Stand-in for the Windows RAS VPN helper (Nova.Net.VPNHelper, not available). No RAS is here: the
// helper keeps the connection entry it is given; dialling an entry that exists connects at once and
// reports so through VpnDialCompletedEvent, so the VPN server address (a setting) is reached
// directly.
using System;

namespace Nova.Net
{
    public delegate void VpnDialCompletedEventHandler(object sender, VpnDialCompletedEventArgs e);

    public class VpnDialCompletedEventArgs : EventArgs
    {
        public VpnDialCompletedEventArgs(bool connected)
        {
            Connected = connected;
        }

        public bool Connected { get; private set; }
    }

    public class VPNHelper : IDisposable
    {
        private bool _entryExists;
        private bool _connected;

        public VPNHelper(string ipToPing, string vpnName, string userName, string passWord)
        {
            IPToPing = ipToPing;
            VPNName = vpnName;
            UserName = userName;
            PassWord = passWord;
        }

        public event VpnDialCompletedEventHandler VpnDialCompletedEvent;

        public string IPToPing { get; set; }
        public string VPNName { get; set; }
        public string UserName { get; set; }
        public string PassWord { get; set; }
        public int RedialCount { get; set; }

        public void CreateOrUpdateVPN()
        {
            _entryExists = true;
        }

        /// <summary>Dials the entry; false when no entry was created.</summary>
        public bool TryConnectVPN()
        {
            _connected = _entryExists;
            VpnDialCompletedEvent?.Invoke(this, new VpnDialCompletedEventArgs(_connected));
            return _connected;
        }

        public void TryDisConnectVPN()
        {
            _connected = false;
        }

        public void TryDeleteVPN()
        {
            _connected = false;
            _entryExists = false;
        }

        public void Dispose()
        {
            TryDisConnectVPN();
        }
    }
}
