namespace TORRAREL.Shared.Models
{
    /// <summary>
    /// A proxy server and the credentials for it.
    /// </summary>
    public class ProxySettings
    {
        public string Server { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
