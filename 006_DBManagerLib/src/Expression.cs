/*
 * A node of a condition tree that renders itself at an indentation depth.
 */
namespace DBManagerLib
{
    public interface Expression
    {
        string Representation(int depth);
    }
}
