/*
 * Defines two radio state messages. The first is a connected flag. The second is a display update
 * for one DISPLAY_REGION with text, inversion, alignment, boldness and size, timestamped in UTC
 * when created. The display message has an obsolete constructor taking bytes and a preferred one
 * taking enums; both store the same fields.
 */
using mototrbo_lib.XCMP;

namespace TurboVUi
{
    public class RadioStateChangeMsg
    {
        public bool connected = false;//disconnected
        public RadioStateChangeMsg() { }
        public RadioStateChangeMsg(bool connected)
        {
            this.connected = connected;
        }
    }
    public class RadioDisplayMsg
    {
        public DISPLAY_REGION region;
        public string PlainText;
        public bool Inverted;
        public TextAlign FontAlign;
        public bool FontBold;
        public TextSize FontSize;
        /// <summary>
        /// The initializer runs at construction, so every instance records its own creation time in
        /// UTC.
        /// </summary>
        public System.DateTime timestamp = System.DateTime.UtcNow;
        public RadioDisplayMsg() { }

        [System.Obsolete("When creating a RadioDisplayMsg, please use the enums instead of bytes for TextAlign and TextSize.")]
        public RadioDisplayMsg(DISPLAY_REGION region, string text, bool inverted, byte align, bool bold, byte size)
        {
            this.region = region;
            this.PlainText = text;
            this.Inverted = inverted;
            // These casts don't validate, so a byte with no defined TextAlign or TextSize member
            // is stored as that raw number.
            this.FontAlign = (TextAlign)align;
            this.FontBold = bold;
            this.FontSize = (TextSize)size;
        }
        /// <summary>
        /// The preferred constructor stores the enum values directly, with no cast.
        /// </summary>
        public RadioDisplayMsg(DISPLAY_REGION region, string text, bool inverted, TextAlign align, bool bold, TextSize size)
        {
            this.region = region;
            this.PlainText = text;
            this.Inverted = inverted;
            this.FontAlign = align;
            this.FontBold = bold;
            this.FontSize = size;
        }
    }

}
