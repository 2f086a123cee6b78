// Stand-in for GMap.NET.Core (not served by NuGet): a tile cache in a SQLite file
// <cacheLocation>/TileDBv5/en/Data.gmdb, with a Tiles table (id, X, Y, Zoom, Type, CacheTime)
// and the image bytes in TilesData (id, Tile).
using System;
using System.Data.SQLite;
using System.IO;

namespace GMap.NET.Internals
{
    /// <summary>
    /// Unlike GMap.NET's SQLitePureImageCache, this stub has no PutImageToCache, so through this
    /// class tiles reach the file only by Import.
    /// </summary>
    public class SQLitePureImageCache : PureImageCache
    {
        const string Schema =
            "CREATE TABLE IF NOT EXISTS Tiles (id INTEGER NOT NULL PRIMARY KEY, X INTEGER NOT NULL, Y INTEGER NOT NULL, " +
            "Zoom INTEGER NOT NULL, Type INTEGER NOT NULL, CacheTime DATETIME);" +
            "CREATE UNIQUE INDEX IF NOT EXISTS IndexOfTiles ON Tiles (X, Y, Zoom, Type);" +
            "CREATE TABLE IF NOT EXISTS TilesData (id INTEGER NOT NULL PRIMARY KEY, Tile BLOB NULL);";

        public SQLitePureImageCache(string cacheLocation)
        {
            CacheLocation = cacheLocation;
        }

        public string CacheLocation { get; private set; }

        public string DatabasePath
        {
            get { return Path.Combine(Path.Combine(Path.Combine(CacheLocation, "TileDBv5"), "en"), "Data.gmdb"); }
        }

        /// <summary>
        /// Opens the cache file. Without create, a missing file gives null rather than a new file.
        /// </summary>
        SQLiteConnection Open(bool create)
        {
            if (!create && !File.Exists(DatabasePath))
            {
                return null;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(DatabasePath));
            SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source=\"{0}\"", DatabasePath));
            conn.Open();
            using (SQLiteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = Schema;
                cmd.ExecuteNonQuery();
            }
            return conn;
        }

        /// <summary>
        /// Gives the stored tile bytes as they are, or null, where GMap.NET's cache returns a
        /// PureImage made from them.
        /// </summary>
        public byte[] GetImageFromCache(int type, GPoint pos, int zoom)
        {
            using (SQLiteConnection conn = Open(false))
            {
                if (conn == null)
                {
                    return null;
                }
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT d.Tile FROM Tiles t JOIN TilesData d ON d.id = t.id " +
                        "WHERE t.X = @x AND t.Y = @y AND t.Zoom = @zoom AND t.Type = @type;";
                    cmd.Parameters.AddWithValue("@x", pos.X);
                    cmd.Parameters.AddWithValue("@y", pos.Y);
                    cmd.Parameters.AddWithValue("@zoom", zoom);
                    cmd.Parameters.AddWithValue("@type", type);
                    return cmd.ExecuteScalar() as byte[];
                }
            }
        }

        public int DeleteOlderThan(DateTime date, int? type)
        {
            using (SQLiteConnection conn = Open(false))
            {
                if (conn == null)
                {
                    return 0;
                }
                using (SQLiteTransaction tx = conn.BeginTransaction())
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    const string match = "CacheTime < @date AND (@type IS NULL OR Type = @type)";
                    cmd.Transaction = tx;
                    cmd.CommandText = "DELETE FROM TilesData WHERE id IN (SELECT id FROM Tiles WHERE " + match + ");";
                    cmd.Parameters.AddWithValue("@date", date);
                    cmd.Parameters.AddWithValue("@type", type.HasValue ? (object)type.Value : DBNull.Value);
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "DELETE FROM Tiles WHERE " + match + ";";
                    int deleted = cmd.ExecuteNonQuery();
                    tx.Commit();
                    return deleted;
                }
            }
        }

        /// <summary>
        /// Adds the tiles of another cache file that this one lacks; they count as cached now.
        /// </summary>
        internal bool Import(string file)
        {
            // ATTACH would make an empty file of a missing one.
            if (!File.Exists(file))
            {
                return false;
            }
            try
            {
                using (SQLiteConnection conn = Open(true))
                {
                    using (SQLiteCommand attach = conn.CreateCommand())
                    {
                        attach.CommandText = "ATTACH DATABASE @file AS src;";
                        attach.Parameters.AddWithValue("@file", file);
                        attach.ExecuteNonQuery();
                    }
                    using (SQLiteTransaction tx = conn.BeginTransaction())
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = tx;
                        cmd.CommandText =
                            "INSERT INTO main.Tiles (X, Y, Zoom, Type, CacheTime) SELECT s.X, s.Y, s.Zoom, s.Type, @now " +
                            "FROM src.Tiles s WHERE NOT EXISTS (SELECT 1 FROM main.Tiles t " +
                            "WHERE t.X = s.X AND t.Y = s.Y AND t.Zoom = s.Zoom AND t.Type = s.Type);" +
                            "INSERT INTO main.TilesData (id, Tile) SELECT t.id, d.Tile FROM src.Tiles s " +
                            "JOIN src.TilesData d ON d.id = s.id " +
                            "JOIN main.Tiles t ON t.X = s.X AND t.Y = s.Y AND t.Zoom = s.Zoom AND t.Type = s.Type " +
                            "WHERE NOT EXISTS (SELECT 1 FROM main.TilesData x WHERE x.id = t.id);";
                        cmd.Parameters.AddWithValue("@now", DateTime.Now);
                        cmd.ExecuteNonQuery();
                        tx.Commit();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
