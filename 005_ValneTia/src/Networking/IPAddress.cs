namespace ValneTia.Networking
{
    /// <summary>
    /// IP address kept as its text, converted to and from string explicitly.
    /// </summary>
    public class IPAddress
    {
        private readonly string address;

        public IPAddress(string address)
        {
            this.address = address;
        }

        public static explicit operator IPAddress(string address)
        {
            return new IPAddress(address);
        }

        public static explicit operator string(IPAddress address)
        {
            return address.address;
        }

        public override bool Equals(object obj)
        {
            IPAddress other = obj as IPAddress;
            return other != null && address == other.address;
        }

        public override int GetHashCode()
        {
            // Text that is null hashes to 0, which agrees with Equals counting two null texts as
            // equal.
            return address == null ? 0 : address.GetHashCode();
        }

        public override string ToString()
        {
            return address;
        }
    }
}
