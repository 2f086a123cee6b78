/*
 * Two table size choices: LARGE is 0, SMALL is 1.
 */
namespace DatabaseViewer
{
    public enum TableDisplaySize
    {
        LARGE, SMALL
    }
}
