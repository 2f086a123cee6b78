/*
 * Implements the Krypton toolkit's IPaletteBorder interface for a border palette. Each of the
 * thirteen getters takes a PaletteState and answers for one border property: whether to draw,
 * which sides, graphics hint, colours and colour style, alignment, angle, width, rounding, and
 * image settings.
 */
using ComponentFactory.Krypton.Toolkit;
using System;
using System.Drawing;

namespace GPSDisplay
{
    public class NullPaletteBorder : IPaletteBorder
    {
        #region IPaletteBorder Members

        public InheritBool GetBorderDraw(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public PaletteDrawBorders GetBorderDrawBorders(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public PaletteGraphicsHint GetBorderGraphicsHint(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public Color GetBorderColor1(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public Color GetBorderColor2(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public PaletteColorStyle GetBorderColorStyle(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public PaletteRectangleAlign GetBorderColorAlign(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public float GetBorderColorAngle(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public int GetBorderWidth(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public int GetBorderRounding(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public Image GetBorderImage(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public PaletteImageStyle GetBorderImageStyle(PaletteState state)
        {
            throw new NotImplementedException();
        }

        public PaletteRectangleAlign GetBorderImageAlign(PaletteState state)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
