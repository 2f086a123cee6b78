/*
 * Declares the PageParser class with a single parameterless AddRecords method.
 */
namespace DatabaseViewer
{
    public class PageParser
    {
        public void AddRecords()
        {
        }
    }
}
