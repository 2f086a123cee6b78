/*
 * Turns history events and users into the icons and text pieces a row displays. Each
 * PresentationModel subclass maps one kind of model object to an ordered list of sprites, and the
 * static helpers shared by all of them choose a user's icon and label, an event's icon and a
 * user's display name. The static constructor draws a stop-sign bitmap once, which every stop
 * event then shares. Apart from the default model, subclasses cast their argument to one event
 * type, so any other object makes the cast throw.
 */
using System.Collections.Generic;
using System.Linq;
using TurboVUi;

namespace DatabaseViewer
{
    /// <summary>
    /// A Presentation model is a way to decouple the presentation of an 
    /// event from the business or model object.
    /// </summary>
    public abstract class PresentationModel
    {
        /// <summary>
        /// ICON_REP_PADDING goes with every user icon and arrowPadding with the direction arrow, as
        /// the same IconSprite argument; ICON_SIZE is the side in pixels of event icons and of the
        /// stop bitmap.
        /// </summary>
        public const int arrowPadding = 45;

        public const int ICON_REP_PADDING = 10;
        public const int ICON_SIZE = 24;
        static System.Drawing.Image StopEventIcon;

        /// <summary>
        /// Runs once before any static member is used; the stop sign is rendered into the 24 by 24
        /// bitmap inset one pixel on every side, so it covers 22 by 22.
        /// </summary>
        static PresentationModel()
        {
            GPSDisplay.MapGUI.StopSignRenderer renderer = new GPSDisplay.MapGUI.StopSignRenderer(new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12, System.Drawing.FontStyle.Regular));
            StopEventIcon = new System.Drawing.Bitmap(ICON_SIZE, ICON_SIZE);

            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(StopEventIcon);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            int boarderPadding = 1;
            renderer.Render(g, boarderPadding, boarderPadding, StopEventIcon.Width - boarderPadding * 2, StopEventIcon.Height - boarderPadding * 2);
        }

        /// <summary>
        /// Same classification as GetImageFor, without the image; the order of checks settles
        /// overlaps, so a user flagged both group and client reads [GROUP], and id 0 reads [???]
        /// whatever its flags. Change the two methods together to keep them consistent.
        /// </summary>
        public static string GetAltTextFor(User user)
        {
            string alttext = "";

            if (user.id == 0)
            {
                alttext = "[???]";
            }
            else
            {
                if (user.isGroup)
                {
                    alttext = "[GROUP]";
                }
                else if (user.isClient || user.isBase)
                {
                    alttext = "[CLIENT]";
                }
                else if (user.isMototrboRadio || user.isMDC)
                {
                    alttext = "[RADIO]";
                }
                else
                {
                    alttext = "[???]";
                }
            }

            return alttext;
        }

        /// <summary>
        /// Pairs each image with the label GetAltTextFor gives, through the same order of checks.
        /// </summary>
        public static IconSprite GetImageFor(User user)
        {
            System.Drawing.Image img = null;
            string text = "";
            
            if (user.id == 0)
            {
                img = SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.UnknownUser);
                text = "[???]";
            }
            else
            {
                if (user.isGroup)
                {
                    img = SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.GroupUser);
                    text = "[GROUP]";
                }
                else if (user.isClient || user.isBase)
                {
                    img = SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.PCUser);
                    text = "[CLIENT]";
                }
                else if (user.isMototrboRadio || user.isMDC)
                {
                    img = SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.MobileUser);
                    text = "[RADIO]";
                }
                else
                {
                    img = SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.UnknownUser);
                    text = "[???]";
                }
            }

            IconSprite current = new IconSprite(img, text, 0, 0, ICON_REP_PADDING, 0);
            return current;
        }

        /// <summary>
        /// The first matching type test wins, and is also accepts derived types, so a subtype of a
        /// listed event gets the first listed ancestor's icon. Any other event yields null rather
        /// than a placeholder.
        /// </summary>
        public static System.Drawing.Image GetImageForEvent(HistoryEventV2 evt)
        {
            if (evt is AudioHistoryEventV2)
            {
                return SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.TransmitAudioCall, ICON_SIZE);
            }
            else if (evt is TextHistoryEventV2)
            {
                return SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.SendTextMessage, ICON_SIZE);
            }
            else if (evt is StopHistoryEvent)
            {
                return StopEventIcon;
            }
            else if(evt is GPSHistoryEventV2)
            {
                return SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.GPSLocate, ICON_SIZE);
            }
            else if (evt is EmergencyHistoryEventV2)
            {
                return SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.TransmitEmergency, ICON_SIZE);
            }
            else if (evt is CallAlertHistoryEventV2)
            {
                return SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.CallAlert, ICON_SIZE);
            }
            else if (evt is GeoFenceConditionHistoryEvent)
            {
                return SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.GeoFenceCondition, ICON_SIZE);
            }

            return null;
        }

        /// <summary>
        /// Clients show the name alone. Others get the id in brackets, hexadecimal for MDC users
        /// and decimal otherwise: id 255 gives "Name (FF)" or "Name (255)".
        /// </summary>
        public static string UserToString(User user)
        {
            string s = user.name;

            if (!user.isClient)
            {
                if (user.isMDC)
                {
                    s += " (" + user.id.ToString("X") + ")";
                }
                else
                {
                    s += " (" + user.id + ")";
                }
            }

            return s;
        }

        /// <summary>
        /// Subclasses built this way have a null Icon.
        /// </summary>
        public PresentationModel()
            : this(null)
        {
        }

        public PresentationModel(System.Drawing.Icon icon)
        {
            _Icon = icon;
        }

        /// <summary>
        /// Gets the underlying Icon (NULL if none exists)
        /// </summary>
        public System.Drawing.Icon Icon
        {
            get { return _Icon; }
        }
        private System.Drawing.Icon _Icon;
        
        /// <summary>
        /// Given a model object, return a presentation object
        /// </summary>
        public abstract IEnumerable<ISprite> GetRenderInformation(object obj);
    }

    public class DefaultPresentationModel : PresentationModel
    {
        public DefaultPresentationModel()
            : base()
        { }

        /// <summary>
        /// A null object yields an empty list; anything else becomes one text sprite of its
        /// ToString.
        /// </summary>
        public override IEnumerable<ISprite> GetRenderInformation(object obj)
        {
            List<ISprite> sprites = new List<ISprite>();

            if (obj != null)
            {
                sprites.Add(new TextSprite(obj.ToString()));
            }

            return sprites;
        }
    }

    public class GeoFenceConditionEventModel : PresentationModel
    {
        public GeoFenceConditionEventModel()
            : base()
        { }

        /// <summary>
        /// Sprites in display order: the event user's icon, the user names, the condition name, and
        /// how long the condition has been met in short form.
        /// </summary>
        public override IEnumerable<ISprite> GetRenderInformation(object obj)
        {
            List<ISprite> sprites = new List<ISprite>();

            GeoFenceConditionHistoryEvent evt = (GeoFenceConditionHistoryEvent)obj;

            IconSprite icon = null;

            icon = PresentationModel.GetImageFor(evt.user);
            sprites.Add(icon);

            sprites.Add(new TextSprite(evt.userNames));

            sprites.Add(new TextSprite(evt.Name));

            string formatted = Shared.TimeSpanFormat.ToShortString(evt.CondionMetFor);

            sprites.Add(new TextSprite(formatted));
            return sprites;
        }
    }

    public class TextHistoryEventModel : PresentationModel
    {
        public TextHistoryEventModel()
            : base()
        {
        }

        /// <summary>
        /// Lays out local user, direction arrow, remote user. After SplitUsers the left slot holds
        /// the event's user unless a swap happened, so -&gt; points from the event's user toward
        /// toUser, and &lt;- appears when the swap put toUser on the left.
        /// </summary>
        public override IEnumerable<ISprite> GetRenderInformation(object obj)
        {
            List<ISprite> sprites = new List<ISprite>();

            TextHistoryEventV2 evt = (TextHistoryEventV2)obj;

            UserDirectionInfo info =  SplitUsers(evt);

            User localUser = info.localUser;
            User dispatchUser = info.remoteUser;

            System.Drawing.Image arrowIcon = null;
            string arrowAlt = "";

            if (localUser != evt.user)
            {
                arrowIcon = DatabaseViewer.Properties.Resources.left_arrow;
                arrowAlt = "<-";
            }
            else
            {
                arrowIcon = DatabaseViewer.Properties.Resources.arrow;
                arrowAlt = "->";
            }

            sprites.Add(PresentationModel.GetImageFor(localUser));
            sprites.Add(new TextSprite(PresentationModel.UserToString(localUser)));
            sprites.Add(new IconSprite(arrowIcon, arrowAlt, 0, 0, PresentationModel.arrowPadding, 0));
            sprites.Add(PresentationModel.GetImageFor(dispatchUser));
            sprites.Add(new TextSprite(PresentationModel.UserToString(dispatchUser)));

            return sprites;
        }

        /// <summary>
        /// Puts the local party first: the users swap only when the event's user is not local and
        /// toUser is; when both or neither are local the event's order stands.
        /// </summary>
        public UserDirectionInfo SplitUsers(TextHistoryEventV2 event2)
        {
            User u1 = event2.user;
            User u2 = event2.toUser;

            if (!u1.IsLocal && u2.IsLocal)
            {
                User m = u1;
                u1 = u2;
                u2 = m;
            }
            return new UserDirectionInfo(u1, u2,null,"");
        }
    }

    public class EmergencyHistoryEventModel : PresentationModel
    {
        public EmergencyHistoryEventModel()
            : base()
        {
        }

        /// <summary>
        /// Shows only the user's icon and display name; nothing else of the event is drawn.
        /// </summary>
        public override IEnumerable<ISprite> GetRenderInformation(object obj)
        {
            List<ISprite> sprites = new List<ISprite>();

            EmergencyHistoryEventV2 evt = (EmergencyHistoryEventV2)obj;

            sprites.Add(PresentationModel.GetImageFor(evt.user));
            sprites.Add(new TextSprite(PresentationModel.UserToString(evt.user)));

            return sprites;
        }
    }
}
