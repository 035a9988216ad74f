// Stand-in for the VPN connection status that goes with the RAS VPN helper (see
// Nova.Net.VPNHelper). The first member is the default: not connected, and no dial under way.
namespace Nova.DrataVik
{
    public enum VpnConnectStatus
    {
        ConnectionFail,
        Connectioning,
        ConnectSuc,
    }
}
