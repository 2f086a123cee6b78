namespace ValneTia.Net
{
    /// <summary>
    /// Keeps the namespace in the assembly: 018 names it in a using (MototrboTextMessaging.cs) but
    /// uses none of its members.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
