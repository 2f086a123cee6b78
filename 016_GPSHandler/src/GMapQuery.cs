/*
 * Maintains and inspects an SQLite tile cache whose Tiles table tags each tile with a numeric map
 * type. A static constructor builds two lookup tables. legacyToCurrent maps old type numbers to
 * the DbId of the matching GMap.NET provider, and mapTypeIDMap maps both old numbers and current
 * DbIds to the SelvoRix.MapType enum. UpgradeDatabase uses the first table to rewrite old type
 * values and the second to delete rows of unknown type. RunQuery uses the second to report which
 * map types the cache holds, along with the zoom range and the geographic bounds of the tiles at
 * the deepest zoom; both methods swallow exceptions and report failure as false or null.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace GPSHandler
{
    public class GMapQuery
    {
        /// <summary>
        /// Maps each old type number to the current provider DbId; UpgradeDatabase iterates it to
        /// build one UPDATE per entry.
        /// </summary>
        static readonly Dictionary<int, int> legacyToCurrent;
        /// <summary>
        /// Holds every type id the cache may contain, old and current. RunQuery translates ids with
        /// it, and UpgradeDatabase deletes rows whose type is not a key here.
        /// </summary>
        static readonly Dictionary<int, SelvoRix.MapType> mapTypeIDMap;
        /// <summary>
        /// Stored by the constructor, but RunQuery and UpgradeDatabase take their database path as
        /// an argument instead.
        /// </summary>
        private string path;

        static GMapQuery()
        {
            mapTypeIDMap = new Dictionary<int, SelvoRix.MapType>();
            legacyToCurrent = new Dictionary<int, int>();

            // Old type numbers, used as keys in both tables below.
            int gMap             = 1;
            int gMapSat          = 4;
            int gMapTer          = 16;
            int gMapHybrid       = 20;
            int bingMapNormal    = 444;
            int bingMapSat       = 555;
            int bingMapHybrid    = 666;
            int openStreetMap    = 32;
            int yahooMapNormal   = 64;
            int yahooMapSat      = 128;
            int yahooMapHybrid   = 333;

            // Each DbId is read from the provider's singleton Instance, so the first use of
            // GMapQuery initialises all of these provider classes.
            legacyToCurrent.Add(gMap, GMap.NET.MapProviders.GoogleMapProvider.Instance.DbId);
            legacyToCurrent.Add(gMapSat, GMap.NET.MapProviders.GoogleSatelliteMapProvider.Instance.DbId);
            legacyToCurrent.Add(gMapTer, GMap.NET.MapProviders.GoogleTerrainMapProvider.Instance.DbId);
            legacyToCurrent.Add(gMapHybrid, GMap.NET.MapProviders.GoogleHybridMapProvider.Instance.DbId);
            legacyToCurrent.Add(bingMapNormal, GMap.NET.MapProviders.BingMapProvider.Instance.DbId);
            legacyToCurrent.Add(bingMapSat, GMap.NET.MapProviders.BingSatelliteMapProvider.Instance.DbId);
            legacyToCurrent.Add(bingMapHybrid, GMap.NET.MapProviders.BingHybridMapProvider.Instance.DbId);
            legacyToCurrent.Add(openStreetMap, GMap.NET.MapProviders.OpenStreetMapProvider.Instance.DbId);
            legacyToCurrent.Add(yahooMapNormal, GMap.NET.MapProviders.YahooMapProvider.Instance.DbId);
            legacyToCurrent.Add(yahooMapSat, GMap.NET.MapProviders.YahooSatelliteMapProvider.Instance.DbId);
            legacyToCurrent.Add(yahooMapHybrid, GMap.NET.MapProviders.YahooHybridMapProvider.Instance.DbId);

            mapTypeIDMap.Add(gMap,            SelvoRix.MapType.Google_Map); 
            mapTypeIDMap.Add(gMapSat,         SelvoRix.MapType.Google_Satellite);
            mapTypeIDMap.Add(gMapTer,         SelvoRix.MapType.Google_Terrain);
            mapTypeIDMap.Add(gMapHybrid,      SelvoRix.MapType.Google_Hybrid);
            mapTypeIDMap.Add(bingMapNormal,   SelvoRix.MapType.Bing_Map);
            mapTypeIDMap.Add(bingMapSat,      SelvoRix.MapType.Bing_Satellite);
            mapTypeIDMap.Add(bingMapHybrid,   SelvoRix.MapType.Bing_Hybrid);
            mapTypeIDMap.Add(openStreetMap,   SelvoRix.MapType.OpenStreet_Map);
            mapTypeIDMap.Add(yahooMapNormal,  SelvoRix.MapType.Yahoo_Map);
            mapTypeIDMap.Add(yahooMapSat,     SelvoRix.MapType.Yahoo_Satellite);
            mapTypeIDMap.Add(yahooMapHybrid,  SelvoRix.MapType.Yahoo_Hybrid);


            // Dictionary.Add throws on a duplicate key. A current DbId equal to one of the old
            // numbers above would therefore make this static constructor fail, and every later use
            // of GMapQuery would throw TypeInitializationException.
            mapTypeIDMap.Add(GMap.NET.MapProviders.BingHybridMapProvider.Instance.DbId,      SelvoRix.MapType.Bing_Hybrid);
            mapTypeIDMap.Add(GMap.NET.MapProviders.BingMapProvider.Instance.DbId,            SelvoRix.MapType.Bing_Map);
            mapTypeIDMap.Add(GMap.NET.MapProviders.BingSatelliteMapProvider.Instance.DbId,   SelvoRix.MapType.Bing_Satellite);
            mapTypeIDMap.Add(GMap.NET.MapProviders.GoogleHybridMapProvider.Instance.DbId,    SelvoRix.MapType.Google_Hybrid);
            mapTypeIDMap.Add(GMap.NET.MapProviders.GoogleMapProvider.Instance.DbId,          SelvoRix.MapType.Google_Map);
            mapTypeIDMap.Add(GMap.NET.MapProviders.GoogleSatelliteMapProvider.Instance.DbId, SelvoRix.MapType.Google_Satellite);
            mapTypeIDMap.Add(GMap.NET.MapProviders.GoogleTerrainMapProvider.Instance.DbId,   SelvoRix.MapType.Google_Terrain);
            mapTypeIDMap.Add(GMap.NET.MapProviders.OpenStreetMapProvider.Instance.DbId,      SelvoRix.MapType.OpenStreet_Map);
            mapTypeIDMap.Add(GMap.NET.MapProviders.YahooHybridMapProvider.Instance.DbId,     SelvoRix.MapType.Yahoo_Hybrid);
            mapTypeIDMap.Add(GMap.NET.MapProviders.YahooMapProvider.Instance.DbId,           SelvoRix.MapType.Yahoo_Map);
            mapTypeIDMap.Add(GMap.NET.MapProviders.YahooSatelliteMapProvider.Instance.DbId,  SelvoRix.MapType.Yahoo_Satellite);
        }

        public string Path { get { return this.path; } set { this.path = value; } }

        public GMapQuery(string path)
        {
            this.Path = path;
        }

        /// <summary>
        /// Returns true when the updates and the delete all ran without exception, and false
        /// otherwise. A missing file also gives false, because FailIfMissing makes Open throw.
        /// </summary>
        public static bool UpgradeDatabase(string dbPath)
        {
            bool succeeded = true;

            try
            {
                using (SQLiteConnection conn = new SQLiteConnection())
                {
                    string tabName = "Tiles";
                    string mapIDColName = "type";

                    // FailIfMissing=True makes Open throw on a nonexistent file instead of
                    // creating an empty database there.
                    conn.ConnectionString = string.Format("Data Source=\"{0}\";FailIfMissing=True;Page Size=32768", dbPath);
                    conn.Open();

                    int rowsAffected = 0;

                    List<string> criterias = new List<string>();
                    foreach (int oldType in legacyToCurrent.Keys)
                    {
                        int old = oldType;
                        int newt = legacyToCurrent[old];

                        // Built by concatenating integers, e.g. old number 4 with DbId n gives
                        // UPDATE Tiles SET type=n where type=4;
                        string replacementCommand = "UPDATE " + tabName + " SET " + mapIDColName + "=" + newt + " where " + mapIDColName + "=" + old + ";";

                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = replacementCommand;
                            int rowsModified = cmd.ExecuteNonQuery();
                            rowsAffected += rowsModified;
                        }
                    }



                    //Delete rows which are not of the correct type:
                    foreach (int currTypeI in mapTypeIDMap.Keys)
                    {
                        int currType = currTypeI;
                        criterias.Add(mapIDColName + "!=" + currType);
                    }

                    // With keys a and b the statement reads DELETE from Tiles where type!=a AND
                    // type!=b; so a row is removed only when its type matches no known id. A row
                    // whose type is NULL fails every != test in SQL and is kept.
                    StringBuilder deleteCommand = new StringBuilder();
                    deleteCommand.Append("DELETE from " + tabName + " where ");
                    deleteCommand.Append(string.Join(" AND ", criterias.ToArray()));
                    deleteCommand.Append(";");

                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = deleteCommand.ToString();
                        int rowsModified = cmd.ExecuteNonQuery();
                        rowsAffected += rowsModified;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure from Open through the delete lands here. No transaction is used, so
                // statements that already ran stay applied.
                succeeded = false;
            }

            return succeeded;
        }

        /// <summary>
        /// Reads the cache at dbPath and summarises it: the known map types present, the minimum
        /// and maximum zoom, and a lat/lng rectangle covering the tile range at the maximum zoom.
        /// Returns null on any exception.
        /// </summary>
        public SelvoRix.GMapCacheStats RunQuery(string dbPath)
        {
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection())
                {
                    // Same settings as UpgradeDatabase; a missing file throws here and the method
                    // returns null.
                    conn.ConnectionString = string.Format("Data Source=\"{0}\";FailIfMissing=True;Page Size=32768", dbPath);
                    conn.Open();

                    string zoomColName = "Zoom";
                    string typeColName = "Type";
                    string xColName    = "X";
                    string yColName    = "Y";

                    string tableName   = "Tiles";

                    //Min zoom level query
                    //  SELECT min(Zoom) FROM Tiles
                    string minZoomLevelQueryStr = string.Format("select min({0}) from {1};", zoomColName, tableName);

                    //Max zoom level query
                    //  SELECT max(Zoom) FROM Tiles
                    string maxZoomLevelQueryStr = string.Format("select max({0}) from {1};", zoomColName, tableName);

                    //Get mapTypes query:
                    // SELECT distinct Type FROM Tiles
                    string getDistinctMapTypesQueryStr = string.Format("select distinct {0} from {1};", typeColName, tableName);

                    //Get the rest
                    string getOthersQueryStr = "select min({0}), min({1}), max({0}), max({1}) from {2} where {3}=={4};";
                    
                    // Filled in by the queries below and combined into the result once all of them
                    // have run.
                    int minZoomLevel = 0;
                    int maxZoomLevel = 0;
                    int minX = 0;
                    int minY = 0;
                    int maxX = 0;
                    int maxY = 0;
                    List<SelvoRix.MapType> mapTypes = new List<SelvoRix.MapType>();



                    using (SQLiteCommand minZoomCmd = conn.CreateCommand())
                    {
                        minZoomCmd.CommandText = minZoomLevelQueryStr;

                        // min() over an empty table yields NULL, returned as DBNull, so the Int64
                        // cast throws and the method returns null.
                        object res = minZoomCmd.ExecuteScalar();

                        minZoomLevel = (int)((Int64)res);
                    }

                    using (SQLiteCommand maxZoomCmd = conn.CreateCommand())
                    {
                        maxZoomCmd.CommandText = maxZoomLevelQueryStr;

                        maxZoomLevel = (int)((Int64)maxZoomCmd.ExecuteScalar());
                    }

                    using(SQLiteCommand mapTypeQuery = conn.CreateCommand())
                    {
                        mapTypeQuery.CommandText = getDistinctMapTypesQueryStr;

                        using(SQLiteDataReader reader = mapTypeQuery.ExecuteReader())
                        {
                            // The column is looked up by the name used in the SELECT, and values
                            // are read as 64-bit integers, SQLite's integer type.
                            int gzOrdinal = reader.GetOrdinal(typeColName);
                            while (reader.Read())
                            {
                                Int64 rawTypeVal = reader.GetInt64(gzOrdinal);
                                int type = (int)rawTypeVal;
                                
                                // Ids found in neither table are written to the console and left
                                // out of the result rather than failing the query.
                                if (mapTypeIDMap.ContainsKey(type))
                                {
                                    SelvoRix.MapType mapType = mapTypeIDMap[type];
                                    mapTypes.Add(mapType);
                                }
                                else
                                {
                                    System.Console.WriteLine("Unrecognized MapType: " + type);
                                }
                            }
                        }
                    }

                    using (SQLiteCommand query = conn.CreateCommand())
                    {
                        // Restricts the X/Y range to tiles at the deepest zoom, e.g. maxZoomLevel
                        // 15 gives select min(X), min(Y), max(X), max(Y) from Tiles where
                        // Zoom==15;
                        string commandText = string.Format(getOthersQueryStr, xColName, yColName, tableName, zoomColName, maxZoomLevel);
                        query.CommandText = commandText;

                        using (SQLiteDataReader reader = query.ExecuteReader())
                        {
                            // Ordinals are found by the result column names SQLite derives from
                            // the expressions, which is why the names are rebuilt as "min(X)" and
                            // so on.
                            int colIndexMinX = reader.GetOrdinal("min(" + xColName + ")");
                            int colIndexMaxX = reader.GetOrdinal("max(" + xColName + ")");

                            int colIndexMinY = reader.GetOrdinal("min(" + yColName + ")");
                            int colIndexMaxY = reader.GetOrdinal("max(" + yColName + ")");

					        // An aggregate query without GROUP BY returns a single row, so this
					        // loop body runs once.
					        while(reader.Read())
                            {
                                minX = (int)reader.GetInt64(colIndexMinX);
                                maxX = (int)reader.GetInt64(colIndexMaxX);

                                minY = (int)reader.GetInt64(colIndexMinY);
                                maxY = (int)reader.GetInt64(colIndexMaxY);
                            }
                        }
                    }

                    SelvoRix.MapType[] mapTypesArr = mapTypes.ToArray();

                    GMap.NET.Projections.MercatorProjection mercProj = new GMap.NET.Projections.MercatorProjection();
                    GMap.NET.GPoint p1 = new GMap.NET.GPoint(minX, minY);
                    // Tile coordinates address a tile's upper-left corner, so adding 1 to the
                    // maximum X and Y reaches the lower-right corner of the last tile. For
                    // example, X from 10 to 12 spans from the left edge of tile 10 to the left
                    // edge of tile 13.
                    GMap.NET.GPoint p2 = new GMap.NET.GPoint(maxX + 1, maxY + 1);


                    //These are upper-left-hand coords
                    GMap.NET.GPoint lngLats1 = mercProj.FromTileXYToPixel(p1);
                    GMap.NET.GPoint lngLats2 = mercProj.FromTileXYToPixel(p2);

                    //Converts from Google Mercator to LatLng
                    GMap.NET.PointLatLng point1 = mercProj.FromPixelToLatLng(lngLats1, maxZoomLevel);
                    // Both pixel points are converted at maxZoomLevel, the zoom at which the tile
                    // range was read.
                    GMap.NET.PointLatLng point2 = mercProj.FromPixelToLatLng(lngLats2, maxZoomLevel);

                    // FromLTRB takes left, top, right, bottom: the upper-left point gives the west
                    // longitude and north latitude, and the lower-right point gives the east
                    // longitude and south latitude.
                    SelvoRix.TurboRectLatLng bounds = SelvoRix.TurboRectLatLng.FromLTRB(point1.Lng, point1.Lat, point2.Lng, point2.Lat);

                    SelvoRix.GMapCacheStats stats = new SelvoRix.GMapCacheStats(mapTypesArr, minZoomLevel, maxZoomLevel, bounds);

                    return stats;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Pairs a row id with the type it should take; ToString gives e.g. "[7, 20]".
    /// </summary>
    class RowUpgradeUnit
    {
        public long rowID;
        public long newType;

        public RowUpgradeUnit(long rowID, long newType)
        {
            this.rowID = rowID;
            this.newType = newType;
        }

        public override string ToString()
        {
            return ("[" + rowID + ", " + newType + "]");
        }
    }
}
