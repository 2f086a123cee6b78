/*
 * Scope values start at one: Connected=1 through Context=5.
 */
namespace DatabaseViewer
{
    public enum ResourceScope
    {
        Connected = 1, GlobalNetwork, Remembered, Recent, Context
    }
}
