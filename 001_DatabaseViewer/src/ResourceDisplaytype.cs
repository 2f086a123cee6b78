/*
 * Resource display kinds, numbered from Generic=0 through Ndscontainer=11.
 */
namespace DatabaseViewer
{
    public enum ResourceDisplaytype
    {
        Generic, Domain, Server, Share, File, Group, Network, Root, Shareadmin, Directory, Tree, Ndscontainer
    }
}
