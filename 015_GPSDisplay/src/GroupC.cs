/*
 * Interfaces for collections of map objects that draw, sort and hit-test as a unit.
 * IRenderableGroup is itself an IRenderable, so groups can nest inside other groups.
 */
using System;
using System.Collections.Generic;
using GPSDisplay.MapGUI;

namespace GPSDisplay
{
    public interface IGroup
    {
        bool Contains(IRenderable obj);
        bool Remove(IRenderable obj);
    }
    public interface IRenderableGroup<T> : IRenderable, IDisposable, IGroup where T : IRenderable
    {
        void Add(T t);
        void AddRange(IEnumerable<T> ary);
        /// <summary>
        /// Typed overload beside IGroup.Remove(IRenderable).
        /// </summary>
        bool Remove(T t);
        void Clear();

        /// <summary>
        /// Comparer used to order members when the group renders.
        /// </summary>
        IComparer<T> RenderSorter { get; set; }
    }
    public interface IHitTestGroup
    {
        List<IRenderable> HitTest(int x, int y);
    }
}
