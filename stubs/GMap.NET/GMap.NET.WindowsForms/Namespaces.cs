// Stand-in for GMap.NET.WindowsForms (not served by NuGet): the callers import these namespaces
// but use nothing from them.
namespace GMap.NET.WindowsForms.Markers
{
    internal static class NamespaceHolder { }
}

namespace GMap.NET.WindowsForms.ToolTips
{
    internal static class NamespaceHolder { }
}
