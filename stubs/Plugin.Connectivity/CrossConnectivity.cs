// Stand-in for the Xam.Plugin.Connectivity package (not served here): the device's network is
// this machine, so it is connected while any network interface, loopback included, is up.
using System.Linq;
using System.Net.NetworkInformation;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new Connectivity();
    }

    public interface IConnectivity
    {
        bool IsConnected { get; }
    }

    class Connectivity : IConnectivity
    {
        public bool IsConnected
        {
            get { return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback); }
        }
    }
}
