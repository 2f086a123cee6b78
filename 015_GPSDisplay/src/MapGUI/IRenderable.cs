/*
 * Contract for disposable map objects that have a stacking order, hit-test a point and draw
 * themselves.
 */
using System;
using System.Drawing;

namespace GPSDisplay.MapGUI
{
    public interface IRenderable : IDisposable
    {
        int ZOrder { get; }
        bool Contains(int x, int y);
        /// <summary>
        /// Rectangle to repaint when the object changes.
        /// </summary>
        Rectangle InvadateBounds { get; }
        void Render(Graphics g);
    }

    
}
