/*
 * Any=0, Disk=1, Print=2, and Reserved set to 8.
 */
namespace DatabaseViewer
{
    public enum ResourceType
    {
        Any, Disk, Print, Reserved = 8
    }
}
