/*
 * Holds an IP address and a port as plain strings; neither is validated, and both start null.
 */
namespace Wpf_App
{
    public class IP_class
    {
        private string strIP;
        private string strPort;
        public string StrIP { get => strIP; set => strIP = value; }
        public string StrPort { get => strPort; set => strPort = value; }
    }
}
