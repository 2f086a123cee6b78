using System.Collections.Generic;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;
using SelvoRix;

namespace GPSDisplay.MapGUI
{
    /// <summary>
    /// A polygon geofence being edited: one handle per point. A handle moves its point; the fence body moves
    /// every point so its Center lands on the target (the same pattern as ImageOverlayEdit).
    /// </summary>
    public class GeoFenceEdit : GeoFenceRenderable, IHitTestGroup
    {
        List<VertexHandle> vertices = new List<VertexHandle>();

        public GeoFenceEdit(GMapControl map, GeoFenceData data, bool editMode)
            : base(map, data, editMode)
        {
            UpdateVertices();
        }

        /// <summary>
        /// Rebuilds the handles from the fence's points (after the points were replaced, e.g. by undo).
        /// </summary>
        public void UpdateVertices()
        {
            vertices = new List<VertexHandle>();
            foreach (PointDoubleData p in GeoFenceData.Points)
            {
                vertices.Add(new VertexHandle(Map, p.x, p.y));
            }
        }

        /// <summary>
        /// Appends a point to the fence.
        /// </summary>
        public void AddVertex(PointLatLng point)
        {
            List<PointDoubleData> points = GeoFenceData.Points;
            points.Add(new PointDoubleData(point.Lat, point.Lng));
            GeoFenceData.Points = points;
            vertices.Add(new VertexHandle(Map, point));
        }

        public void RemovePoint(IRenderable vertex)
        {
            int index = vertices.IndexOf(vertex as VertexHandle);
            if (index < 0)
                return;
            List<PointDoubleData> points = GeoFenceData.Points;
            points.RemoveAt(index);
            GeoFenceData.Points = points;
            vertices.RemoveAt(index);
        }

        public void ShiftVertex(IRenderable vertex, PointLatLng point)
        {
            List<PointDoubleData> points = GeoFenceData.Points;
            int index = vertices.IndexOf(vertex as VertexHandle);
            if (index >= 0)
            {
                points[index] = new PointDoubleData(point.Lat, point.Lng);
            }
            else if (vertex == this)
            {
                PointLatLng center = Center;
                for (int i = 0; i < points.Count; i++)
                {
                    points[i] = new PointDoubleData(points[i].x + point.Lat - center.Lat, points[i].y + point.Lng - center.Lng);
                }
            }
            GeoFenceData.Points = points;
            UpdateVertices();
        }

        /// <summary>
        /// The first handle under the point, else the fence itself, else nothing.
        /// </summary>
        public List<IRenderable> HitTest(int x, int y)
        {
            List<IRenderable> hits = new List<IRenderable>();
            foreach (VertexHandle v in vertices)
            {
                if (v.InvadateBounds.Contains(x, y))
                {
                    hits.Add(v);
                    return hits;
                }
            }
            if (Contains(x, y))
                hits.Add(this);
            return hits;
        }

        public override void Render(Graphics g)
        {
            base.Render(g);
            foreach (VertexHandle v in vertices)
            {
                v.Render(g);
            }
        }
    }
}
