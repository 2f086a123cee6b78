/*
 * Draws a geofence polygon on a GMap control. Each stored point is projected to control pixels,
 * and the points are joined into a closed path that is filled and outlined. The fence name can be
 * written centered in the points' bounding box. The brushes and pen are rebuilt from the fence
 * colour whenever fence data is assigned, and the old ones are disposed first. Render reuses one
 * GraphicsPath and resets it on each call, and the bounding box serves both as the hit-test area
 * and as the invalidation region.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Selravel.Util;
using SelvoRix;

namespace GPSDisplay.MapGUI
{
    public class GeoFenceRenderable : AbstractRenderable
    {
        /// <summary>
        /// Set only by the constructor. When true, the fence is rendered even if IsVisible is
        /// false.
        /// </summary>
        private readonly bool editMode = false;
        public GeoFenceRenderable( GMapControl map, GeoFenceData data )
            : this( map, data, false )
        {
        }

        public GeoFenceRenderable( GMapControl map, GeoFenceData data, bool editMode )
            :
            base( map )
        {
            this.GeoFenceData = data;
            this.IsVisible = data.IsVisible;
            Path = new GraphicsPath();
            Font = new Font( FontFamily.GenericSansSerif, 16, FontStyle.Regular );
            this.editMode = editMode;
        }

        public bool IsEditMode
        {
            get
            {
                return this.editMode;
            }
        }

        /// <summary>
        /// Hit-testing uses the pixel bounding box of the points. A click inside the box but
        /// outside a non-rectangular polygon still counts as a hit.
        /// </summary>
        public override bool Contains( int x, int y )
        {
            return InvadateBounds.Contains( x, y );
        }

        public PointLatLng Center
        {
            get
            {
                double x = 0;
                double y = 0;
                var list = GeoFenceData.Points;
                int count = list.Count;
                foreach ( var point in list )
                {
                    x += point.x;
                    y += point.y;
                }
                // An empty point list yields the constant centre point instead of dividing by
                // zero. Count is set to 1 so the division leaves that point unchanged. The x
                // coordinate is passed as the latitude argument, as in Render and InvadateBounds.
                if ( count == 0 )
                {
                    count = 1;
                    x = Constants.CENTER_OF_USA.X;
                    y = Constants.CENTER_OF_USA.Y;
                }
                return new PointLatLng( x / count, y / count );
            }
        }

        private GeoFenceData fenceData;
        public GeoFenceData GeoFenceData
        {
            get { return fenceData; }
            set
            {
                this.fenceData = value;
                if ( this.StrokePen != null )
                {
                    StrokePen.Dispose();
                }
                if ( FillBrush != null )
                {
                    FillBrush.Dispose();
                }
                if ( FontBrush != null )
                {
                    FontBrush.Dispose();
                }
                FillBrush = new SolidBrush( fenceData.Color );
                // The outline keeps the fence colour's alpha but takes its RGB from
                // GUIPaint.DarkenColor with factor .5. Round caps and joins smooth the corners of
                // the 5-pixel line.
                var pen = new Pen( Color.FromArgb( this.fenceData.color.A, GUIPaint.DarkenColor( fenceData.Color, .5 ) ) );
                pen.Width = 5f;
                pen.EndCap = LineCap.Round;
                pen.StartCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;
                StrokePen = pen;
                FontBrush = new SolidBrush( Color.FromArgb( 200, GUIPaint.DarkenColor( fenceData.Color, .5 ) ) );
            }
        }

        public Font Font
        {
            get;
            set;
        }

        private Pen strokePen;
        private Pen StrokePen
        {
            get { return strokePen; }
            set
            {
                this.strokePen = value;
            }
        }

        private Brush FillBrush
        {
            get;
            set;
        }

        private Brush FontBrush
        {
            get;
            set;
        }

        public override Rectangle InvadateBounds
        {
            get
            {
                // Each projected point adds a 1x1 rectangle to a running union, so the result
                // spans the smallest to the largest pixel coordinates plus one. With no points the
                // result is Rectangle.Empty, which DrawName's width and height check then skips.
                Rectangle? bounds = new Rectangle?();
                foreach ( var point in this.GeoFenceData.Points )
                {
                    var myPoint = Map.FromLatLngToLocal( new PointLatLng( point.x, point.y ) );
                    if ( bounds.HasValue )
                    {
                        bounds = Rectangle.Union( bounds.Value, new Rectangle( (int)myPoint.X, (int)myPoint.Y, 1, 1 ) );
                    }
                    else
                    {
                        bounds = new Rectangle( (int)myPoint.X, (int)myPoint.Y, 1, 1 );
                    }
                }
                if ( bounds.HasValue )
                {
                    return bounds.Value;
                }
                else
                {
                    return Rectangle.Empty;
                }
            }
        }

        private GraphicsPath Path
        {
            get;
            set;
        }

        private Font calculateFont( Graphics g, String str, StringFormat format, Size renderSize )
        {
            // Shrinks the font one point at a time until the measured text area is at most half
            // the box area, or the size reaches 1. For example, a 100x40 box gives 2000; text
            // measuring 150x25 (3750) at 16 points is retried at 15, then 14, and so on. The
            // result may be this.Font itself, so callers must dispose it only when it differs.
            float totalSpace = renderSize.Width * renderSize.Height;
            Font f = this.Font;
            SizeF size = g.MeasureString( str, this.Font, Point.Empty, format );
            float strSpace = size.Width * size.Height;
            float origSize = this.Font.Size;
            while ( strSpace > totalSpace / 2 && origSize > 1 )
            {
                origSize--;
                // Each step makes a new Font and disposes the previous one; only the last one is
                // returned.
                if ( f != this.Font )
                {
                    f.Dispose();
                }
                f = new Font( this.Font.FontFamily, origSize, this.Font.Style );
                size = g.MeasureString( str, f, new PointF( 0, 0 ), format );
                strSpace = size.Width * size.Height;
            }
            return f;
        }

        protected virtual void DrawName( Graphics g )
        {
            var namelocation = this.InvadateBounds;
            if ( namelocation.Width > 0 && namelocation.Height > 0 )
            {
                var sFormat = new StringFormat();
                sFormat.LineAlignment = StringAlignment.Center;
                sFormat.Alignment = StringAlignment.Center;
                sFormat.Trimming = StringTrimming.EllipsisCharacter;

                var f = this.calculateFont( g, GeoFenceData.Name, sFormat, namelocation.Size );
                using ( var border = new SolidBrush( this.StrokePen.Color ) )
                {
                    // The name is drawn in the outline colour at the nine offsets from -1 to 1 on
                    // both axes. This leaves a one-pixel halo once the white text is drawn on top.
                    for ( int x = -1; x < 2; x++ )
                    {
                        for ( int y = -1; y < 2; y++ )
                        {
                            var bounds = namelocation;
                            bounds.X += x;
                            bounds.Y += y;
                            g.DrawString( GeoFenceData.Name, f, border, bounds, sFormat );
                        }
                    }
                }
                using ( SolidBrush white = new SolidBrush( Color.White ) )
                {
                    g.DrawString( GeoFenceData.Name, f, white, namelocation, sFormat );
                }
                // Only a font created by calculateFont is disposed; the shared Font property stays
                // alive.
                if ( f != this.Font )
                {
                    f.Dispose();
                }
            }
        }

        public override void Render( Graphics g )
        {

            if ( this.IsVisible || this.IsEditMode )
            {
                Path.Reset();
                // The modulo joins the last point back to the first, closing the polygon. With one
                // point a zero-length line is added, and with none the path stays empty.
                for ( int i = 0, count = GeoFenceData.Points.Count; i < count; i++ )
                {
                    var point1 = GeoFenceData.Points[i];
                    var point2 = GeoFenceData.Points[( i + 1 ) % count];
                    var oPoint1 = Map.FromLatLngToLocal( new PointLatLng( point1.x, point1.y ) );
                    var oPoint2 = Map.FromLatLngToLocal( new PointLatLng( point2.x, point2.y ) );
                    Path.AddLine( (float)oPoint1.X, (float)oPoint1.Y, (float)oPoint2.X, (float)oPoint2.Y );
                }

                g.FillPath( FillBrush, Path );
                g.DrawPath( StrokePen, Path );

                if ( this.GeoFenceData.ShouldRenderName )
                {
                    this.DrawName( g );
                }
            }
        }

        /// <summary>
        /// Releases the path, brushes and pen. Render must not be called after this.
        /// </summary>
        public override void Dispose()
        {
            Path.Dispose();
            FillBrush.Dispose();
            FontBrush.Dispose();
            StrokePen.Dispose();
        }
    }
}
