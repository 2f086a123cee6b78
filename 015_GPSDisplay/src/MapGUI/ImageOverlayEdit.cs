/*
 * Lets the user move and resize an image overlay on a GMap.NET map by dragging it with the mouse.
 * The image's bounds are held by two corner handles, top-left and bottom-right, which the bounds
 * property reads and writes, so dragging a handle resizes the image. Mouse-down hit-tests the
 * handles before the body and records the grab offset, mouse-move shifts the grabbed item and
 * repaints, and mouse-up ends the drag. Map panning is turned off while a drag is active or the
 * cursor hovers over the overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.WindowsForms;
using System.Drawing;

namespace GPSDisplay.MapGUI
{
    public class ImageOverlayEdit : ImageGUI,IHitTestGroup
    {
        /// <summary>
        /// Screen size of each corner handle in pixels, applied to both handles in the constructor.
        /// </summary>
        readonly Size VertexSize = new Size(10, 10);

        /// <summary>
        /// Handle or overlay being dragged; null when no drag is in progress, which tells
        /// mouse-move whether to drag or only check hovering.
        /// </summary>
        IRenderable draggingVertex;
        /// <summary>
        /// Grab point minus drag target, set on mouse-down; it is zero for a handle, so a dragged
        /// handle snaps to the cursor.
        /// </summary>
        PointLatLng translationOffset;

        public ImageOverlayEdit(GMapControl map, ImageWrapper img, double lat1, double lng1, double lat2, double lng2)
           : base(map, img, lat1, lng1, lat2, lng2, "")
        {
            // The array must exist before the corners are read, and the bounds come from
            // base.GlobalBounds because this class's override reads vertices[0] and vertices[1],
            // which are still null here.
            vertices = new VertexHandle[2];

            Map.MouseMove += map_MouseMove;
            Map.MouseUp += map_MouseUp;
            Map.MouseDown += map_MouseDown;

            // 创建边界角点
            RectLatLng bound=base.GlobalBounds;
            vertices[0] = new VertexHandle(map, bound.LocationTopLeft);
            vertices[1] = new VertexHandle(map, bound.LocationRightBottom);
            foreach (var v in vertices)
            {
                v.Size = VertexSize;
            }
        }

        void map_MouseDown(object sender, MouseEventArgs e)
        {
            // The point hit test returns at most one item, preferring a handle over the body, so
            // hitted[0] is the item under the cursor.
            List<IRenderable> hitted = HitTest(e.X, e.Y);
            if (hitted.Count > 0)
            {
                draggingVertex = hitted[0];
                PointLatLng latlng = Map.FromLocalToLatLng(e.X, e.Y);
                PointLatLng target=latlng;
                // For the body the target is the centre of the bounds, since ShiftVertex treats
                // the point it gets as the new centre.
                if (draggingVertex is ImageGUI)
                {//main body move
                    ImageGUI body = (ImageGUI)draggingVertex;
                    target = body.GlobalBounds.LocationMiddle;
                }

                // 记录点击点与拖动目标之间的距离
                translationOffset.Lat = latlng.Lat - target.Lat;
                // The differences run in opposite directions because PointLatLng.Offset subtracts
                // latitude and adds longitude. Example: click at lat 10 lng 20 with centre lat 9
                // lng 22 gives offset lat 1, lng 2; moving the cursor to lat 11 lng 21 then yields
                // lat 10, lng 23, the centre shifted by the cursor's movement.
                translationOffset.Lng = target.Lng-latlng.Lng;
                // Stops the map from panning so the drag moves only the overlay.
                Map.CanDragMap = false;
            }
       
        }
        void map_MouseUp(object sender, MouseEventArgs e)
        {
            // Any button release ends the drag, even one that started elsewhere, and gives panning
            // back to the map.
            draggingVertex = null;
            Map.CanDragMap = true;
        }
        void map_MouseMove(object sender, MouseEventArgs e)
        {
            if (draggingVertex != null)
            {
                PointLatLng latlng = Map.FromLocalToLatLng(e.X, e.Y);
                latlng.Offset(translationOffset);      
                ShiftVertex(draggingVertex, latlng);
                // Repaints the whole map so the image, frame and handles appear at their new
                // place.
                Map.Invalidate();           
            }
            else
            {
                //测试鼠标是否处于某个hittest之上，如果是，则不允许map move
                List<IRenderable> hitted = HitTest(e.X, e.Y);
                if (hitted.Count > 0)
                {
                    Map.CanDragMap = false;
                }
                else
                {
                    Map.CanDragMap = true;
                }
            }
        }

        /// <summary>
        /// Each handle's local position becomes a 1x1 rectangle, and their union spans both
        /// handles, one pixel wider and taller than the gap between them.
        /// </summary>
        public override System.Drawing.Rectangle InvadateBounds
        {
            get
            {
                Rectangle first = new Rectangle((int)(vertices[0].LocalPosition.X), 
                    (int)(vertices[0].LocalPosition.Y), 1, 1);
                Rectangle second = new Rectangle((int)(vertices[1].LocalPosition.X), 
                    (int)(vertices[1].LocalPosition.Y), 1, 1);
                first = Rectangle.Union(first,second);
                return first;
            }
        }

        /// <summary>
        /// When renderable is one of the handles only that corner moves; anything else moves the
        /// whole overlay so that newPoint becomes its centre.
        /// </summary>
        public void ShiftVertex(IRenderable renderable, PointLatLng newPoint)
        {
            bool isvertex = false;
            for (int i = 0; i < vertices.Length; i++)
            {
                MarkerGUI v = vertices[i];
                if (v == renderable)
                {
                    v.Position = newPoint;
                    isvertex = true;
                    break;
                }
 
            }
            if (!isvertex)
            {//translate整个对象，两个角点随中心点一起偏移
                //计算对角线向量
                double lat_len = vertices[0].Position.Lat - vertices[1].Position.Lat;
                double lng_len = vertices[0].Position.Lng - vertices[1].Position.Lng;
                // Example: corners (10,0) and (6,4) give half-diagonal (2,-2); newPoint (20,20)
                // puts them at (22,18) and (18,22), keeping the size.
                vertices[0].Position = new PointLatLng(newPoint.Lat + lat_len / 2.0, newPoint.Lng + lng_len / 2.0);
                vertices[1].Position = new PointLatLng(newPoint.Lat - lat_len / 2.0, newPoint.Lng - lng_len / 2.0);
                this.Position = newPoint;
            }
        }
        bool IsLegalBounds
        {
            get
            {
                Rectangle rect = this.InvadateBounds;
                if (rect.Width < this.VertexSize.Width * 2
                    || rect.Height < this.VertexSize.Height * 2)
                    return false;
                else
                    return true;
            }
        }

        VertexHandle[] vertices;

        #region IHitTestGroup 成员
        /// <summary>
        /// Handles are checked first and the loop stops at the first hit, so a handle lying over
        /// the image wins.
        /// </summary>
        public List<IRenderable> HitTest(int x, int y)
        {
            List<IRenderable> rtn = new List<IRenderable>();
            foreach (VertexHandle v in vertices)
            {
                if (v.InvadateBounds.Contains(x, y))
                {
                    rtn.Add(v);
                    break;
                }
            }
            if (rtn.Count == 0)
            {
                if (InvadateBounds.Contains(x, y))
                    rtn.Add(this);
            }
            return rtn;
        }

        public override RectLatLng GlobalBounds
        {
            get
            {
                // Left and top come from the first handle, right and bottom from the second, so
                // the bounds always follow the handles.
                RectLatLng rtn = RectLatLng.FromLTRB(vertices[0].Position.Lng, vertices[0].Position.Lat, 
                    vertices[1].Position.Lng, vertices[1].Position.Lat);            
                return rtn;
            }
            set
            {
                vertices[0].Position = value.LocationTopLeft;
                vertices[1].Position = value.LocationRightBottom;
            }
        }

        public override void Render(Graphics g)
        {
            // Draws the image into the screen rectangle of the bounds, then a dashed frame, then
            // the handles last so they lie on top.
            var rect = LocalRect(this.GlobalBounds.LocationTopLeft, this.GlobalBounds.LocationRightBottom);
            Render(g, rect.X, rect.Y, rect.Width, rect.Height);
            Pen p = new Pen(Color.Black);//translate框线
            try
            {
                p.Width = 3f;
                p.DashPattern= new float[]{2,2};
                g.DrawRectangle(p, rect);
            }
            finally
            {
                if (p != null)
                    p.Dispose();
            }
            foreach (VertexHandle v in vertices)
            {
                v.Render(g);
            }

        }
        #endregion

        #region IHitTestGroup 成员

        /// <summary>
        /// Unlike the point test, every intersecting handle is collected as well as the body, so
        /// the list can hold up to three items.
        /// </summary>
        public List<IRenderable> HitTest(Rectangle rect)
        {
            List<IRenderable> rtn = new List<IRenderable>();
            foreach (MarkerGUI v in vertices)
            {
                if (v.InvadateBounds.IntersectsWith(rect))
                    rtn.Add(v);
            }
            if (this.InvadateBounds.IntersectsWith(rect))
            {
                rtn.Add(this);
            }
            return rtn;
        }

        #endregion
    }
}
