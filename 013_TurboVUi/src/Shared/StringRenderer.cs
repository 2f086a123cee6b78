/*
 * Enumerations for vertical and horizontal line alignment, text drawing mode and PCM/GSM
 * conversion direction.
 */
using System.Drawing.Drawing2D;

namespace Shared
{
    public enum LineVAlign {
        Top, Middle, Bottom
    }

    public enum LineHAlign {
        Left, Center, Right
    }

    public enum DrawTextMode {
        Normal, Clip, Resize
    }

    public enum ConvertMode {
        PCMToGSM, GSMToPCM
    }
}
