namespace ValneTia.Utils
{
    /// <summary>
    /// Keeps the namespace in the assembly: 018 names it in a using (MototrboProtocolsData.cs) but
    /// uses none of its members.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
