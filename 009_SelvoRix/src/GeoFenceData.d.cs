/*
 * Defines map-overlay data that is saved with the settings. It covers geofences as polygons of
 * points with attached fence conditions, a global fence named for the whole map, route fences
 * built from route segments with a size, and image overlays pinned by two corners. Fences keep
 * their data in arrays and hand out copies through list properties, so changing a returned list
 * does not change the fence until the list is assigned back. Route fences decide hits by measuring
 * the distance from a point to each segment.
 */
using GMap.NET;
using System;
using System.Collections.Generic;
using System.Drawing;
using CustomSerializer;

namespace SelvoRix
{
    public class ConditionData
    {
        public ConditionData()
        {

        }
    }

    /// <summary>
    /// This class represents one GeoFence that is read from a setting save file.
    /// To save a GeoFence to a file: add it to a Settings object that is then saved.</summary>
    [Serializable]
    public class GeoFenceData : ICloneable
    {
        /// <summary>
        /// The backing fields are public and hold arrays; the properties below wrap them.
        /// </summary>
        public string name;
        public bool displayName;
        public bool isVisible;
        public bool isAreaName;
        public Color color;
        public PointDoubleData[] pointAry;
        public FenceConditionFileSettings[] fenceConditionData;

        /// <summary>
        /// Goes through the copy constructor, so the clone gets its own point and condition arrays
        /// but shares the element objects in them.
        /// </summary>
        public virtual object Clone()
        {
            GeoFenceData fdata = new GeoFenceData(this);
            return fdata;
        }
        

        public GeoFenceData()
            : this("", Color.White)
        {
        }

        /// <summary>
        /// Copies through the properties. Points and FenceConditionData are each read as a new list
        /// and stored as a new array, so the two fences do not share arrays. A null fence throws
        /// ArgumentNullException.
        /// </summary>
        public GeoFenceData(GeoFenceData fence)
        {
            if (fence == null)
            {
                throw new ArgumentNullException("Cannot copy null fence.");
            }

            this.Name = fence.Name;
            this.ShouldRenderName = fence.ShouldRenderName;
            this.Color = fence.Color;
            this.Points = fence.Points;
            this.FenceConditionData = fence.FenceConditionData;
            
            this.isVisible = fence.isVisible;
            this.isAreaName = fence.isAreaName;
        }

        public GeoFenceData(string name, Color color)
            : this(name, color, new PointDoubleData[0])
        {

        }

        /// <summary>
        /// Null points throw, but an empty sequence is allowed. New fences start visible, with the
        /// name shown, not marked as an area name, and with no conditions.
        /// </summary>
        public GeoFenceData(string name, Color color, IEnumerable<PointDoubleData> points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("Points cannot be null.");
            }

            this.Name = name;
            this.Color = color;

            // IsNamedColor is true for colors made from a name, such as Color.White. Rebuilding
            // the color from A, R, G and B keeps the same value but drops the name, and Color
            // equality compares the name too.
            if (this.Color.IsNamedColor)
            {
                //Store named colors as plain ARGB values.
                this.Color = Color.FromArgb(color.A, color.R, color.G, color.B);
            }
            
            // Copies the sequence into a list, which the Points setter then turns into a new
            // array.
            this.Points = new List<PointDoubleData>(points);

            this.fenceConditionData = new FenceConditionFileSettings[0];

            this.displayName = true;
            this.isVisible = true;
            this.isAreaName = false;
        }
        
        public bool ShouldRenderName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        
        /// <summary>
        /// Whether or not the GeoFence should be rendered in the TurboVUi software.
        /// If this fence should be visible and the Dispatch user has selected this GeoFence
        /// using the UI, then this value will be ignored. Thus, this value must be true AND
        /// the Dispatch user must have selected this GeoFence for it to be rendered.</summary>
        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        public bool IsAreaName
        {
            get { return isAreaName; }
            set { isAreaName = value; }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                color = value;
            }
        }

        /// <summary>
        /// The getter returns a fresh list each time, so adding to it leaves the fence unchanged;
        /// assign the list back to store it. The setter rejects null and keeps its own array copy.
        /// </summary>
        public virtual List<PointDoubleData> Points
        {
            get
            {
                return new List<PointDoubleData>(pointAry);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Points cannot be null.");
                }
                this.pointAry = value.ToArray();
            }
        }

        /// <summary>
        /// Unlike Points, this also copies each point through its copy constructor, so the caller
        /// can change the points without touching the fence.
        /// </summary>
        public List<PointDoubleData> PointsDeepCopy
        {
            get
            {
                List<PointDoubleData> retval = new List<PointDoubleData>();
                foreach (PointDoubleData p in pointAry)
                {
                    retval.Add(new PointDoubleData(p));
                }
                return retval;
            }
        }

        /// <summary>
        /// Uses the same copy-in, copy-out pattern as Points, but the setter has no null check, so
        /// a null value throws NullReferenceException from ToArray.
        /// </summary>
        public List<FenceConditionFileSettings> FenceConditionData
        {
            get { return new List<FenceConditionFileSettings>(fenceConditionData); }
            set { this.fenceConditionData = value.ToArray(); }
        }

        /// <summary>
        /// Rebuilds the array with the condition appended, so the field is only ever replaced by a
        /// complete array. Null throws ArgumentNullException, and duplicates are accepted.
        /// </summary>
        public void AddFenceCondition(FenceConditionFileSettings condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("Fence condition cannot be null.");
            }
            lock (fenceConditionData)
            {
                List<FenceConditionFileSettings> alist = new List<FenceConditionFileSettings>(fenceConditionData);
                alist.Add(condition);
                fenceConditionData = alist.ToArray();
            }
        }

        /// <summary>
        /// Null returns false and changes nothing. Otherwise only the first entry equal to the
        /// condition is removed, and the return value tells whether one was found. The array is
        /// rebuilt either way.
        /// </summary>
        public bool RemoveFenceCondition(FenceConditionFileSettings condition)
        {
            if (condition == null)
            {
                return false;
            }
            lock (fenceConditionData)
            {
                List<FenceConditionFileSettings> alist = new List<FenceConditionFileSettings>(fenceConditionData);
                var retval = alist.Remove(condition);
                fenceConditionData = alist.ToArray();
                return retval;
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// This class represents the "Everywhere" fence that covers the entire map area.</summary>
    [Serializable]
    public class GlobalGeoFenceData : GeoFenceData
    {
        /// <summary>
        /// A property that returns the same constant name on every read.
        /// </summary>
        public static string GLOBAL_FENCE_NAME { get { return "<Everywhere>"; } }

        /// <summary>
        /// Built through the base constructor with this name, white color, no points and no
        /// conditions.
        /// </summary>
        public GlobalGeoFenceData()
            : base(GLOBAL_FENCE_NAME, Color.White)
        {

        }

        #region ICloneable Members

        /// <summary>
        /// Overrides Clone so the copy is still a global fence, even when called through
        /// GeoFenceData or ICloneable.
        /// </summary>
        public override Object Clone()
        {
            // Returns a fresh default instance, so visibility, points or conditions set on this
            // fence are not carried over to the copy.
            return new GlobalGeoFenceData();
        }

        #endregion
    }
    
    [Serializable]
    public class GeoFenceRouteData : GeoFenceData
    {
        /// <summary>
        /// Stored as a plain double; the constructor writes its radiusInKm argument here through
        /// SizeInKilometers.
        /// </summary>
        public double size;
        public RouteData[] routeWaypointIndices;
        
        /// <summary>
        /// Copies fields directly instead of using the copy constructor, so the clone refers to the
        /// same point, condition and segment arrays as this fence until one of them is reassigned.
        /// </summary>
        public override Object Clone()
        {
            GeoFenceRouteData fdata = new GeoFenceRouteData();
            fdata.name = this.name;
            fdata.isVisible = this.isVisible;
            fdata.displayName = this.displayName;
            fdata.color = this.color;
            fdata.pointAry = this.pointAry;
            fdata.fenceConditionData = this.fenceConditionData;

            fdata.size = this.size;
            fdata.routeWaypointIndices = this.routeWaypointIndices;
            return fdata;
        }
        
        /// <summary>
        /// Defaults to an empty name, white color, no segments and a size of 0.25.
        /// </summary>
        public GeoFenceRouteData() : this("", Color.White, new RouteData[] { }, 0.25)
        {

        }

        /// <summary>
        /// Runs the base parameterless constructor first, which sets the visibility flags, the
        /// empty point array and the empty condition array. This constructor then overwrites the
        /// name, color, size, segments and points.
        /// </summary>
        public GeoFenceRouteData(string name, Color color, IEnumerable<RouteData> routeWaypointIndices, double radiusInKm)
        {
            Name = name;
            Color = color;
            // Unlike the base constructor, this tests IsKnownColor; known colors are rebuilt from
            // their ARGB parts, which drops their name.
            if (this.color.IsKnownColor)
            {
                //Store known colors as plain ARGB values.
                Color = Color.FromArgb(color.A, color.R, color.G, color.B);
            }

            this.SizeInKilometers = radiusInKm;
            this.RouteSegmentsCopy = new List<RouteData>(routeWaypointIndices);

            // Flattens all segments into one point list in segment order, copying each point. For
            // example, segments of 3 and 2 points give 5 points.
            var points = new List<PointDoubleData>();
            for (int i = 0; i < RouteSegmentsCopy.Count; i++)
            {
                var wp = RouteSegmentsCopy[i];
                foreach (var p in wp.Points)
                {
                    points.Add(new PointDoubleData(p));
                }
            }
            this.Points = points;
        }
        
        /// <summary>
        /// Removes the route segment at the given index.</summary>
        public void RemoveRouteSegment(int index)
        {
            // Works on a copy and writes it back as an array. An index outside 0 to count-1 throws
            // ArgumentOutOfRangeException from RemoveAt. Only the segment array changes here; the
            // flattened Points are left as they were.
            List<RouteData> l = RouteSegmentsCopy;
            l.RemoveAt(index);
            routeWaypointIndices = l.ToArray();
        }

        public List<RouteData> RouteSegmentsCopy
        {
            // Both the getter and the setter copy, so edits to the returned list take effect only
            // after the list is set back.
            get { return new List<RouteData>(routeWaypointIndices); }
            set { this.routeWaypointIndices = value.ToArray(); }
        }

        public RouteData FirstRouteSegment
        {
            get
            {
                // With no segments, this returns RouteData.Empty instead of throwing.
                if (routeWaypointIndices.Length > 0)
                    return routeWaypointIndices[0];
                return RouteData.Empty;
            }
        }

        public RouteData LastRouteSegment
        {
            get
            {
                // Mirrors FirstRouteSegment; with a single segment, both properties return the
                // same entry.
                if (routeWaypointIndices.Length > 0)
                    return routeWaypointIndices[routeWaypointIndices.Length - 1];
                return RouteData.Empty;
            }
        }

        public double SizeInKilometers
        {
            get { return size; }
            set { size = value; }
        }
     
        /// <summary>
        /// Converts the float coordinates to double. It reports a hit when the distance from point
        /// 3 to the segment from point 1 to point 2 is at most radius, so a distance exactly equal
        /// to radius counts as a hit.
        /// </summary>
        public static bool lineHitTest(float x1, float y1, float x2, float y2, float x3, float y3, double radius)
        {
            double calcDist = distanceToSegment((double)x1, (double)y1, (double)x2, (double)y2, (double)x3, (double)y3);
            return calcDist <= radius;
        }
        
        /// <summary>
        /// Finds the point on the segment nearest to (x3, y3), then passes that point together with
        /// (x3, y3) to GMapsDistanceMeasurer.Instance.DistanceInKm.
        /// </summary>
        public static double distanceToSegment(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            double diffX = x2 - x1;
            double diffY = y2 - y1;
            double xx = x1;
            double yy = y1;

            // A zero-length segment would divide by zero, so in that case the nearest point stays
            // at (x1, y1).
            if (diffX != 0 || diffY != 0)
            {
                // u is the projection of point 3 onto the segment's line, with 0 at point 1 and 1
                // at point 2. For the segment (0,0) to (4,0) and the point (2,3): u = (2*4 + 3*0)
                // / 16 = 0.5, so the nearest point is (2,0).
                double u = ((x3 - x1) * diffX + (y3 - y1) * diffY) / (diffX * diffX + diffY * diffY);

                // Clamping u to [0, 1] keeps the nearest point on the segment. For the point
                // (6,1), u = 24/16 = 1.5, which clamps to 1 and gives the end point (4,0).
                u = Math.Max(0.0, Math.Min(1, u));

                xx = x1 + u * diffX;
                yy = y1 + u * diffY;
            }

            return GMapsDistanceMeasurer.Instance.DistanceInKm(xx, yy, x3, y3);
        }
    }
    
    [Serializable]
    public class ImageOverlayData
    {
        /// <summary>
        /// The main constructor normalizes the corners, so topLeft holds the smaller x and the
        /// larger y.
        /// </summary>
        public PointDoubleData topLeft;
        public PointDoubleData bottomRight;
        public Color transparentColor;
        public double opacity;
        public System.Drawing.RotateFlipType rotateFlipType;

        public string imagePath;

        public string name;
        
        public ImageOverlayData() : this("", new PointDoubleData(), new PointDoubleData())
        {

        }

        public ImageOverlayData(string image, PointDoubleData topLeft, PointDoubleData bottomRight) : this(image, topLeft, bottomRight, Color.Magenta, 1.0)
        {

        }

        /// <summary>
        /// Copies each corner into a new PointDoubleData so that moving the copy does not move the
        /// source; the other fields are values or strings.
        /// </summary>
        public ImageOverlayData(ImageOverlayData data)
        {
            topLeft = new PointDoubleData(data.topLeft);
            bottomRight = new PointDoubleData(data.bottomRight);
            transparentColor = data.transparentColor;
            opacity = data.opacity;
            rotateFlipType = data.rotateFlipType;
            imagePath = data.imagePath;
            name = data.name;
        }

        /// <summary>
        /// Rebuilds the corners from the minimum and maximum coordinates, so argument order does
        /// not matter. For example, topLeft (10,5) and bottomRight (2,8) are stored as topLeft
        /// (2,8) and bottomRight (10,5), with the larger y treated as the top.
        /// </summary>
        public ImageOverlayData(string image, PointDoubleData topLeft, PointDoubleData bottomRight, Color transparentColor, double opacity)
        {
            this.imagePath = image;

            double x = Math.Min(topLeft.x, bottomRight.x);
            double y = Math.Min(topLeft.y, bottomRight.y);
            double x2 = Math.Max(topLeft.x, bottomRight.x);
            double y2 = Math.Max(topLeft.y, bottomRight.y);

            this.topLeft = new PointDoubleData( x, y2 );
            this.bottomRight = new PointDoubleData( x2, y );

            this.opacity = opacity;
            this.transparentColor = transparentColor;
            // Rotation always starts at none and the name starts empty; neither is taken from the
            // arguments.
            this.RotateFlipType = RotateFlipType.RotateNoneFlipNone;

            this.name = "";
        }

        /// <summary>
        /// Compares rotation, image path, opacity and both corners. Name and transparent color play
        /// no part, so two overlays that differ only in those are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !( obj is ImageOverlayData))
                return false;

            ImageOverlayData o = (ImageOverlayData)obj;

            return this.rotateFlipType == o.rotateFlipType &&
                this.imagePath.Equals(o.imagePath) &&
                this.opacity == o.opacity &&
                o.bottomRight.Equals(this.bottomRight) &&
                o.topLeft.Equals(this.topLeft);
        }

        public System.Drawing.RotateFlipType RotateFlipType
        {
            get { return this.rotateFlipType; }
            set { this.rotateFlipType = value; }
        }

        public Color TransparentColor
        {
            get { return this.transparentColor; }
            set { this.transparentColor = value; }
        }

        public double Opacity
        {
            get { return this.opacity; }
            set { this.opacity = value; }
        }

        public string ImagePath
        {
            get { return this.imagePath; }
            set { this.imagePath = value; }
        }

        public PointDoubleData TopLeft
        {
            get { return topLeft; }
            set { topLeft = value; }
        }

        public PointDoubleData BottomRight
        {
            get { return bottomRight; }
            set { bottomRight = value; }
        }

        /// <summary>
        /// Calls Translate on both corner objects with the same offsets; the corner fields
        /// themselves are not reassigned.
        /// </summary>
        public void Translate(double dx, double dy)
        {
            topLeft.Translate(dx, dy);
            bottomRight.Translate(dx, dy);
        }
    }

    
}
