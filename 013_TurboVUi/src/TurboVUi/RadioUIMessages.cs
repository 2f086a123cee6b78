/*
 * Messages describing a radio display as an array of text lines, each with a size, alignment and
 * flags style, plus a message setting the client mode. Default constructors give usable values: an
 * empty line array, empty text, and a medium, left-aligned style with zero flags.
 */
using System;
using CustomSerializer;

namespace TurboVUi
{
    public class RadioDisplay2Msg
    {
        public RadioDisplayLineMsg[] lines = new RadioDisplayLineMsg[0];

        public RadioDisplay2Msg()
        {
        }

        public RadioDisplay2Msg(RadioDisplayLineMsg[] lines)
        {
            this.lines = lines;
        }
    }

    public class RadioDisplayLineMsg
    {
        public RadioDisplayStyleMsg Style = new RadioDisplayStyleMsg();
        public string Text = "";

        /// <summary>
        /// Chains through the one-argument constructor, so a blank line still gets the medium,
        /// left, zero-flag style.
        /// </summary>
        public RadioDisplayLineMsg()
            : this("")
        {
        }

        public RadioDisplayLineMsg(string text)
            : this(text, new RadioDisplayStyleMsg(TextSize.Medium, TextAlign.Left, 0))
        {
        }

        /// <summary>
        /// The Style field initializer runs first and is then replaced by the style passed in.
        /// </summary>
        public RadioDisplayLineMsg(string text, RadioDisplayStyleMsg style)
        {
            this.Text = text;
            this.Style = style;
        }
    }

    public class RadioDisplayStyleMsg
    {
        public TextSize Size = TextSize.Medium;
        public TextAlign Align = TextAlign.Left;
        public RadioDisplayStyleFlagsMsgEnum Flags;

        public RadioDisplayStyleMsg()
        {
        }

        public RadioDisplayStyleMsg(TextSize size, TextAlign align, RadioDisplayStyleFlagsMsgEnum flags)
        {
            this.Size = size;
            this.Flags = flags;
            this.Align = align;
        }
    }

    public class SetClientModeMsg : IgnoreLoginBaseMessage
    {
        public ClientMode Mode = ClientMode.Normal;

        public SetClientModeMsg()
        {
        }

        public SetClientModeMsg(ClientMode mode)
        {
            Mode = mode;
        }
    }

    public enum ClientMode
    {
        Normal = 0,
        IOSVoipOnly
    }

}
