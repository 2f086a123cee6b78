/*
 * Chooses how each kind of archived record is drawn in a table cell. TypeModelMap builds one
 * PresentationModel per record type in its constructor, and GetModel finds the model for a runtime
 * type by walking up its class hierarchy. Each model casts the record to its own type and returns
 * a list of sprites: user images, names, arrows and text. The GPS model is also kept in a field of
 * its own, so that SpeedUnits can replace its speed converter; the new converter is used for every
 * GPS row drawn afterwards.
 */
using System;
using System.Collections.Generic;
using DBManagerLib;
using TurboVUi;

namespace DatabaseViewer
{
    /// <summary>
    /// Finds the presentation model for a cell's data type: the type's own model, else its nearest
    /// base type's, else the default model (the data's ToString).
    /// </summary>
    public class TypeModelMap
    {
        /// <summary>
        /// Keyed by exact runtime type; any type without an entry is resolved through the base-type
        /// walk in GetModel.
        /// </summary>
        private readonly Dictionary<Type, PresentationModel> models = new Dictionary<Type, PresentationModel>();
        /// <summary>
        /// This same instance is also registered under GPSHistoryEventV2, so a change made through
        /// SpeedUnits reaches the model that GetModel returns.
        /// </summary>
        private readonly GPSHistoryEventModel gpsModel = new GPSHistoryEventModel();
        private readonly PresentationModel defaultModel = new DefaultPresentationModel();
        private SelvoRix.DistanceUnit speedUnits;

        public TypeModelMap()
        {
            models[typeof(AudioHistoryEventV2)] = new AudioHistoryEventModel();
            models[typeof(TextHistoryEventV2)] = new TextHistoryEventModel();
            models[typeof(CallAlertHistoryEventV2)] = new CallAlertHistoryEventModel();
            models[typeof(GPSHistoryEventV2)] = gpsModel;
            models[typeof(EmergencyHistoryEventV2)] = new EmergencyHistoryEventModel();
            models[typeof(UserStatusHistoryEventV2)] = new UserStatusHistoryEventModel();
            models[typeof(GeoFenceConditionHistoryEvent)] = new GeoFenceConditionEventModel();
            models[typeof(Note)] = new NoteModel();
            // Set through the property, not the field, so the GPS model has a converter before any
            // row is drawn; otherwise SpeedConverter would be null when GetRenderInformation calls
            // convert.Convert.
            SpeedUnits = SelvoRix.DistanceUnit.Mile;
        }

        public SelvoRix.DistanceUnit SpeedUnits
        {
            get { return speedUnits; }
            set
            {
                speedUnits = value;
                // The converter is looked up once for each change and then shared by all GPS rows.
                gpsModel.SpeedConverter = SelvoRix.DistanceConvertUtil.GetConvertFor(value);
            }
        }

        public PresentationModel GetModel(Type t)
        {
            // Walks from t up to Object, so a subclass of GPSHistoryEventV2 with no entry of its
            // own gets the GPS model. BaseType is null past Object and for interfaces, which ends
            // the loop, and a null t skips the loop entirely; both cases fall through to the
            // default model.
            for (Type b = t; b != null; b = b.BaseType)
            {
                PresentationModel m;
                if (models.TryGetValue(b, out m))
                {
                    return m;
                }
            }
            return defaultModel;
        }
    }

    /// <summary>
    /// "from -> to" for the events that name two users.
    /// </summary>
    public abstract class TwoUserEventModel : PresentationModel
    {
        /// <summary>
        /// Builds five sprites: sender image, sender name, an arrow icon padded by arrowPadding,
        /// receiver image and receiver name. The list is returned as a List, so subclasses can
        /// append to it.
        /// </summary>
        protected List<ISprite> FromTo(User from, User to)
        {
            List<ISprite> sprites = new List<ISprite>();
            sprites.Add(PresentationModel.GetImageFor(from));
            sprites.Add(new TextSprite(PresentationModel.UserToString(from)));
            sprites.Add(new IconSprite(DatabaseViewer.Properties.Resources.arrow, "->", 0, 0, PresentationModel.arrowPadding, 0));
            sprites.Add(PresentationModel.GetImageFor(to));
            sprites.Add(new TextSprite(PresentationModel.UserToString(to)));
            return sprites;
        }
    }

    public class AudioHistoryEventModel : TwoUserEventModel
    {
        public override IEnumerable<ISprite> GetRenderInformation(object obj)
        {
            AudioHistoryEventV2 evt = (AudioHistoryEventV2)obj;
            // The formatted elapsed time of the call is added after the five from/to sprites.
            List<ISprite> sprites = FromTo(evt.user, evt.toUser);
            sprites.Add(new TextSprite(Shared.TimeSpanFormat.ToShortString(evt.event_elaps)));
            return sprites;
        }
    }

    public class CallAlertHistoryEventModel : TwoUserEventModel
    {
        public override IEnumerable<ISprite> GetRenderInformation(object obj)
        {
            CallAlertHistoryEventV2 evt = (CallAlertHistoryEventV2)obj;
            // Call alerts show only the two users, with nothing appended.
            return FromTo(evt.user, evt.toUser);
        }
    }

    /// <summary>
    /// The user, the fix and the speed (archived in mph) through SpeedConverter.
    /// </summary>
    public class GPSHistoryEventModel : PresentationModel, ISpeedDisplay
    {
        /// <summary>
        /// Set by TypeModelMap.SpeedUnits. GetRenderInformation reads it once into a local, so a
        /// single row always uses one converter.
        /// </summary>
        public SelvoRix.IDistanceConvert SpeedConverter { get; set; }

        public override IEnumerable<ISprite> GetRenderInformation(object obj)
        {
            GPSHistoryEventV2 evt = (GPSHistoryEventV2)obj;
            SelvoRix.IDistanceConvert convert = SpeedConverter;
            List<ISprite> sprites = new List<ISprite>();
            sprites.Add(PresentationModel.GetImageFor(evt.user));
            sprites.Add(new TextSprite(PresentationModel.UserToString(evt.user)));
            sprites.Add(new TextSprite(Shared.GPSFormatter.FormatGPSValue(evt.lat) + ", " + Shared.GPSFormatter.FormatGPSValue(evt.lon)));
            // Speed is passed to the converter as miles, converted to the selected unit and
            // rounded to one decimal; for example, a converted value of 48.28 shows as 48.3
            // followed by the converter's per-hour abbreviation.
            sprites.Add(new TextSprite(Math.Round(convert.Convert(evt.speed, SelvoRix.DistanceUnit.Mile), 1) + " " + convert.PerHourAbbreviation));
            return sprites;
        }
    }

    public class UserStatusHistoryEventModel : PresentationModel
    {
        public override IEnumerable<ISprite> GetRenderInformation(object obj)
        {
            UserStatusHistoryEventV2 evt = (UserStatusHistoryEventV2)obj;
            List<ISprite> sprites = new List<ISprite>();
            sprites.Add(PresentationModel.GetImageFor(evt.user));
            sprites.Add(new TextSprite(PresentationModel.UserToString(evt.user)));
            // available is a bool, so each status row reads either Available or Unavailable.
            sprites.Add(new TextSprite(evt.available ? "Available" : "Unavailable"));
            return sprites;
        }
    }

    public class NoteModel : PresentationModel
    {
        public override IEnumerable<ISprite> GetRenderInformation(object obj)
        {
            Note note = (Note)obj;
            List<ISprite> sprites = new List<ISprite>();
            // Uses the note icon from the shared SelvoRix image set, with ICON_REP_PADDING as one
            // of its paddings.
            sprites.Add(new IconSprite(SelvoRix.CommonImages.GetImage(SelvoRix.CommonImageEnum.HistoryEventNote), "[NOTE]", 0, 0, PresentationModel.ICON_REP_PADDING, 0));
            // The note's time is converted to local time, and two spaces separate it from the
            // note's text.
            sprites.Add(new TextSprite(note.Timestamp.ToLocalTime() + "  " + note.Value));
            return sprites;
        }
    }
}
