using System.Drawing;
using System.Resources;

namespace SelvoRix
{
    /// <summary>
    /// The console's shared icons. Each value names an image in CommonImages.resx (the art is not in the tree: every
    /// entry is a blank placeholder).
    /// </summary>
    public enum CommonImageEnum
    {
        Bell, CallAlert, EMERGENCY, EXCEPTION_IMAGE, Emergency, EmergencyImage, GPSCrossedIcon, GPSIcon, GPSLocate,
        GPSQuestionMarkIcon, GPSRecentMarker, GeoFenceCondition, GroupMemberIcon, GroupUser, HistoryEvent,
        HistoryEventNote, MicrophoneImage, MobileUser, PButton, PButtonImage, PCUser, RadioDisabled, RadioSound,
        RocketBrokenImage, SendTextMessage, Sort, Speaker, SpeakerMute, StatusBusy, StatusLost, StatusOutOfMatrix,
        TelemetryDevice, TextImg, TextMessageImage, TextMessageSend, TransmitAudioCall, TransmitEmergency, UnknownUser,
        UserStatusAvailable, UserStatusUnavailable, VOX, Warning, rollover_button_substation_mature_tmofan_tmo_blue
    }

    /// <summary>Mask: the colour replaces the image's own colour wherever it is not transparent.</summary>
    public enum ColorTarget
    {
        Mask
    }

    public static class CommonImages
    {
        /// <summary>
        /// Names in a .resources file are unique regardless of case, so EMERGENCY and Emergency share one entry.
        /// </summary>
        static readonly ResourceManager resources = new ResourceManager(typeof(CommonImages)) { IgnoreCase = true };

        /// <summary>A new copy of the image at its own size.</summary>
        public static Image GetImage(CommonImageEnum image)
        {
            return new Bitmap((Image)resources.GetObject(image.ToString()));
        }

        /// <summary>A new copy scaled to size x size pixels.</summary>
        public static Image GetImage(CommonImageEnum image, int size)
        {
            return new Bitmap((Image)resources.GetObject(image.ToString()), size, size);
        }

        /// <summary>
        /// Scaled to size x size and tinted: amount (0..1) of color blended into every pixel, keeping each pixel's
        /// alpha.
        /// </summary>
        public static Image GetImage(CommonImageEnum image, int size, Color color, float amount, ColorTarget target)
        {
            Bitmap bitmap = (Bitmap)GetImage(image, size);
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    bitmap.SetPixel(x, y, Color.FromArgb(c.A, Blend(c.R, color.R, amount), Blend(c.G, color.G, amount), Blend(c.B, color.B, amount)));
                }
            }
            return bitmap;
        }

        /// <summary>
        /// The map pin of a SelvoRix.MapBubble (an enum of 009, which 013 cannot reference, so it comes as Enum). The
        /// art is not in the tree: a 24x24 placeholder dot in the colour the bubble names (None: transparent).
        /// </summary>
        public static Image GetMapBubble(System.Enum bubble)
        {
            Bitmap bitmap = new Bitmap(24, 24);
            Color color = Color.FromName(bubble.ToString());
            if (color.IsKnownColor)
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                using (Brush brush = new SolidBrush(color))
                {
                    g.FillEllipse(brush, 0, 0, 23, 23);
                }
            }
            return bitmap;
        }

        static int Blend(int from, int to, float amount)
        {
            return (int)(from + (to - from) * amount);
        }
    }
}
