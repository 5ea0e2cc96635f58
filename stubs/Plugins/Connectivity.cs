// Stand-in for the Plugin.Connectivity package (not served here): the phone's network state,
// which the phone stand-in switches.
namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    public class CrossConnectivity : Abstractions.IConnectivity
    {
        public static Abstractions.IConnectivity Current { get; } = new CrossConnectivity();

        public bool IsConnected { get; set; } = true;
    }
}
