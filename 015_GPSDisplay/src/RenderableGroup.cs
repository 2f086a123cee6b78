using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using GMap.NET.WindowsForms;
using GPSDisplay.MapGUI;

namespace GPSDisplay
{
    /// <summary>
    /// Maintains state of a list of IRenderable items
    /// For efficiency, set the comparer if sorting is needed along with any z-order sorting
    /// <see cref="IRenderableSupport" />
    /// </summary>
    public class RenderableGroup<T> : IRenderableGroup<T>, IHitTestGroup where T : IRenderable
    {
        /// <summary>
        /// hashset allows O( 1 ) access to determine if something contains something
        /// </summary>
        private readonly HashSet<T> hashset;

        /// <summary>
        /// The underlying list
        /// </summary>
        private readonly List<T> renderableList;
        
        /// <summary>
        /// If not null, used when the group must render and rendering order matters (such as placemarkers)
        /// <see cref="IRenderableGroup.Sorter"/>
        /// </summary>
        public IComparer<IRenderable> Sorter { get; set; }

        /// <summary>
        /// Groups made without a z-order get -1.
        /// </summary>
        public RenderableGroup(GMapControl map) : this(map, -1) {}
        public RenderableGroup(GMapControl map, int zorder)
        {
            Map = map;
            ZOrder = zorder;
            IsVisible = true;
            renderableList = new List<T>();
            hashset = new HashSet<T>();
        }

        /// <summary>
        /// The lock is held while each item's Contains runs.
        /// </summary>
        public bool Contains(int x, int y)
        {
            lock (renderableList)
            {
                foreach (T t in this.renderableList)
                {
                    if (t.Contains(x, y)) { return true; }
                }
                return false;
            }
        }

        /// <summary>
        /// Checks direct membership first, then searches nested groups. The nested groups are
        /// collected under the lock and searched after it is released, so their locks are never
        /// taken while this one is held.
        /// </summary>
        public bool Contains(IRenderable obj)
        {
            if (obj == null) return false;
            if (obj is T)
            {
                var item = (T)obj;
                lock (renderableList)
                {
                    if (hashset.Contains(item))
                    {
                        return true;
                    }
                }
            }
            List<IGroup> subgroups = new List<IGroup>();
            lock (renderableList)
            {
                foreach (T t in this.renderableList)
                {
                    var group = t as IGroup;
                    if (group != null) subgroups.Add(group);
                }
            }
            foreach (IGroup group in subgroups)
            {
                if (group.Contains(obj)) return true;
            }
            return false;
        }

        #region IGroup

        public string Name { get; set; }

        public bool IsVisible { get; set; }


        public void Add(T item)
        {
            // The list and the hash set are always changed together under this lock. Every
            // membership check depends on them staying in step.
            lock (renderableList)
            {
                // Duplicates, judged by the item's Equals and GetHashCode, are ignored. Insertion
                // order is kept until the next render sorts the list.
                if (!hashset.Contains(item))
                {
                    renderableList.Add(item);
                    hashset.Add(item);
                }
            }
        }
        /// <summary>
        /// Prevents duplicate adds on the items, it is much more efficient to call this method instead of "preventing duplicates" with Contains
        /// O(1) to check if an item is contained
        /// </summary>
        /// <param name="collection"></param>
        public void AddRange(IEnumerable<T> collection)
        {
            lock (renderableList)
            {
                foreach (T item in collection)
                {
                    if (!hashset.Contains(item))
                    {
                        renderableList.Add(item);
                        hashset.Add(item);
                    }
                }
            }
        }
        public bool Remove(T item)
        {
            IRenderable t = item;
            return Remove(t);
        }


        /// <summary>
        /// A direct removal is tried first. Otherwise each nested group is tried, stopping at the
        /// first that removes the item. List.Remove itself is a linear scan.
        /// </summary>
        public bool Remove(IRenderable obj)
        {
            List<IGroup> subgroups = new List<IGroup>();
            lock (renderableList)
            {
                //First Check directly whether or not it is contained, which is O(1)
                if (obj is T)
                {
                    var item = (T)obj;
                    if (hashset.Contains(item))
                    {
                        renderableList.Remove(item);
                        hashset.Remove(item);
                        return true;
                    }
                }
                foreach (T t in this.renderableList)
                {
                    var group = t as IGroup;
                    if (group != null) subgroups.Add(group);
                }
            }
            //Most operations will ultimately mean take them off the top level
            //So check the cheaper lookup here
            //Remove from subgroups
            foreach (IGroup group in subgroups)
            {
                bool removed = group.Remove(obj);
                if (removed)
                {
                    return true;
                }
            }
            return false;
        }
        public void Clear()
        {
            lock (renderableList)
            {
                renderableList.Clear();
                hashset.Clear();
            }
        }
        /// <summary>
        /// Returns a snapshot of the items in the group
        /// </summary>
        public T[] ToArray()
        {
            lock (renderableList)
            {
                return renderableList.ToArray();
            }
        }
        public List<IRenderable> HitTest(int x, int y)
        {
            List<IRenderable> clicked = new List<IRenderable>();
            // A hidden group returns an empty list. Testing runs on a snapshot, so items are
            // called without holding the lock.
            if (IsVisible)
            {
                T[] renderableArray = null;
                lock (renderableList)
                {
                    renderableArray = renderableList.ToArray();
                }

                foreach (T t in renderableArray)
                {
                    // A nested hit-test group adds its own hits rather than itself.
                    if (t is IHitTestGroup)
                    {
                        var hitTestGroup = (IHitTestGroup)t;
                        clicked.AddRange(hitTestGroup.HitTest(x, y));
                    }
                    else if (t.Contains(x, y))
                    {
                        clicked.Add(t);
                    }
                }
            }
            return clicked;
        }

        public void Render(Graphics g)
        {
            if (IsVisible)
            {
                T[] renderableArray = null;
                lock (renderableList)
                {
                    // The list is sorted in place, so ToArray and HitTest afterwards return items
                    // in the order of the last render.
                    SortForRender();
                    renderableArray = renderableList.ToArray();
                }
                foreach (T t in renderableArray)
                {
                    t.Render(g);
                }
            }
        }
        /// <summary>
        /// Req's lock on this
        /// </summary>
        private void SortForRender()
        {
            if (RenderSorter != null)
            {
                // Monitor locks can be re-entered, so taking the lock again while Render holds it
                // does not block.
                lock (renderableList)
                {
                    renderableList.Sort(RenderSorter);
                }
            }
        }

        /// <summary>
        /// Derived classes / users of this may set this if a specific sorting order is needed for rendering - only used when 
        /// explicit Render order matters (such as with placemarkers)
        /// </summary>
        public IComparer<T> RenderSorter { get; set; }

        /// <summary>
        /// Returns the slave singular slave container of the group
        /// </summary>
        public GMapControl Map { get; private set; }

        public int ZOrder { get; set; }

        /// <summary>
        /// Returns the bounds that require repainting
        /// </summary>
        public Rectangle InvadateBounds
        {
            get
            {
                // Stays null for a hidden or empty group, which then reports Rectangle.Empty.
                Rectangle? b = null;
                lock (renderableList)
                {
                    if (IsVisible)
                    {
                        foreach (T t in renderableList)
                        {
                            IRenderable renderable = t;
                            if (b == null)
                            {
                                b = renderable.InvadateBounds;
                            }
                            else
                            {
                                Rectangle rb = renderable.InvadateBounds;
                                if (!rb.IsEmpty)
                                {
                                    b = Rectangle.Union(b.Value, rb);
                                }
                            }
                        }
                    }
                }
                if (b != null)
                {
                    return b.Value;
                }
                return Rectangle.Empty;
            }
        }

        public void Dispose()
        {
            // Each item is disposed but left in the list.
            lock (renderableList)
            {
                foreach (T t in renderableList)
                {
                    IRenderable renderable = t;
                    renderable.Dispose();
                }
            }
        }
        #endregion
    }
}
