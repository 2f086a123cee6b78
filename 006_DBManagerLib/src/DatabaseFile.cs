/*
 * Holds a database file's path and size, both set by the constructor and changeable afterward.
 */
namespace DBManagerLib
{
    public class DatabaseFile
    {
        public long Size
        {
            get;
            set;
        }

        public string Path
        {
            get;
            set;
        }
    
        public DatabaseFile(string path, long size)
        {
            Path = path;
            Size = size;
        }
    }
}
