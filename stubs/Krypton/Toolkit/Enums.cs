// Stand-in for the Krypton Toolkit (not served by NuGet): the enums its callers name.
using System;

namespace ComponentFactory.Krypton.Toolkit
{
    [Flags]
    public enum PaletteDrawBorders
    {
        None = 0,
        Top = 1,
        Bottom = 2,
        Left = 4,
        Right = 8,
        All = 15,
        TopBottomLeftRight = 15,
        Inherit = 16
    }

    public enum PaletteImageEffect { Inherit = -1, Normal, Disabled, GrayScale, GrayScaleGreen }

    public enum PaletteImageStyle { Inherit = -1, Normal }

    public enum PaletteRelativeAlign { Inherit = -1, Near, Center, Far }

    public enum PaletteRectangleAlign { Inherit = -1, Local, Control, Form }

    public enum PaletteColorStyle { Inherit = -1, Solid, Switch25, GlassThreeEdge }

    public enum PaletteGraphicsHint { Inherit = -1, None, AntiAlias }

    public enum PaletteTextHint { Inherit = -1, AntiAlias }

    public enum PaletteTextTrim { Inherit = -1, Character }

    /// <summary>
    /// These enums hold only some of the members the Krypton Toolkit's enums have, so a value's
    /// number may differ from the toolkit's.
    /// </summary>
    public enum PaletteBackStyle { PanelClient, ControlGroupBox }

    public enum PaletteState { Normal, Disabled, Tracking, Pressed }

    public enum PaletteMode { Global, ProfessionalSystem }

    public enum InheritBool { Inherit = -1, False, True }

    public enum LabelStyle { NormalControl, BoldPanel }

    public enum ButtonStyle { Standalone, Alternate, LowProfile, BreadCrumb, ButtonSpec }

    public enum ButtonEnabled { True, False, Container }

    public enum ButtonCheckState { NotCheckButton, Unchecked, Checked }

    public enum SeparatorStyle { LowProfile, HighProfile }

    public enum VisualOrientation { Top, Bottom, Left, Right }
}
