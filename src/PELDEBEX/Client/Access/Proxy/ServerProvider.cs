using PELDEBEX.ServerCluster.Client;

namespace PELDEBEX.Client.Access.Proxy
{
    public static class ServerProvider
    {
        /// <summary>The connection to the server, set by the start.</summary>
        public static Server Server { get; set; }
    }
}
