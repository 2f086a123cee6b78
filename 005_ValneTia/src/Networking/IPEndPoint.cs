namespace ValneTia.Networking
{
    using System;


    /// <summary>
    /// Combination of an IP and a Port
    /// </summary>
    public class IPEndPoint
    {
        public IPEndPoint()
        {

        }

        public IPEndPoint(string address, int port)
        {
            // Converts through IPAddress's explicit conversion from string.
            Address = (IPAddress)address;
            Port = port;
        }

        /// <summary>
        /// Port of endpoint
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// IP of endpoint
        /// </summary>
        public IPAddress Address { get; set; }

        public override string ToString()
        {
            return (string)Address + ":" + Port.ToString();
        }

        /// <summary>
        /// Equal only to another IPEndPoint with equal address and port; a null Address throws
        /// here.
        /// </summary>
        public override bool Equals(object obj)
        {
            IPEndPoint endpoint = (obj as IPEndPoint);
            if (endpoint != null)
            {
                return (Address.Equals(endpoint.Address) && Port == endpoint.Port);

            }

            return false;
        }
    }
}
