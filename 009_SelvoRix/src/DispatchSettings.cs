using System;
using System.Collections.Generic;
using Shared;
using TurboVUi;

namespace SelvoRix
{
    #region FenceConditionFileSettings

    /// <summary>
    ///     Settings of a fence condition: its persistence time, the users it
    ///     applies to, its type and an optional user defined name.
    /// </summary>
    [Serializable]
    public class FenceConditionFileSettings
    {
        /// <summary>
        /// Set true whenever users is empty in the constructor. It can also be changed
        /// independently through ApplyToAllUsers.
        /// </summary>
        public bool applyToAllUsers;
        public User[] users;

        /// <summary>
        /// Must be non-negative. The constructor rejects negative values, but direct field writes
        /// are not checked.
        /// </summary>
        public int persistenceMS;

        public string userDefinedName;
        public HitTestType hitTest;
        public FenceType fenceType;

        public double speed;
        public NumberCheck numberCheck;
        public int congestedCount;


        /// <summary>
        /// Field initializers run before either constructor body, so new instances start with
        /// IsAlertCondition false and an empty, non-null contactGroupUIDs list.
        /// </summary>
        public bool IsAlertCondition = false;
        public List<int> contactGroupUIDs = new List<int>();

        /// <summary>
        ///     Initializes a FenceConditionFileSettings.
        /// </summary>
        public FenceConditionFileSettings() : this(1000, new User[0], "", FenceType.HIT_TEST, HitTestType.INSIDE)
        {
            // The chained constructor already sets this to true for an empty user array. This line
            // keeps the default explicit.
            applyToAllUsers = true;
        }

        /// <summary>
        ///     Initializes a FenceConditionFileSettings with a persistency time, a set of users that the condition
        ///     applies to, a short description, the fence type and the hit test type.
        /// </summary>
        /// <param name="persistenceMS">The persistence time in milliseconds</param>
        /// <param name="users">The set of users the condition applies to</param>
        /// <param name="description">A description of the condition</param>
        /// <param name="type">The fence type</param>
        /// <param name="hitTest">The hit test type</param>
        public FenceConditionFileSettings(int persistenceMS, User[] users, String description, FenceType type,
            HitTestType hitTest)
        {
            // Validation runs before any field is assigned, so a rejected call leaves no partly
            // built object.
            if (persistenceMS < 0)
            {
                throw new ArgumentOutOfRangeException("Persistence time cannot be negative.");
            }
            if (users == null)
            {
                throw new ArgumentNullException("Users may not be null");
            }

            // Copies the array, so later changes to the caller's array do not affect this
            // condition.
            this.users = new List<User>(users).ToArray();
            userDefinedName = description;
            // An empty user list means the condition applies to every user.
            applyToAllUsers = this.users.Length == 0;
            this.persistenceMS = persistenceMS;
            fenceType = type;
            this.hitTest = hitTest;
        }

        /// <summary>
        /// Copy the settings from the given FenceConditionFileSettings onto this one
        /// </summary>
        /// <param name="settings">The file settings to copy from</param>
        public void copy(FenceConditionFileSettings settings)
        {
            // This reads the virtual property rather than the field, so a subclass override of
            // ApplyToAllUsers decides the copied value.
            applyToAllUsers = settings.ApplyToAllUsers;
            users = settings.users == null ? null : new List<User>(settings.users).ToArray();
            persistenceMS = settings.persistenceMS;
            userDefinedName = settings.userDefinedName;
            hitTest = settings.hitTest;
            fenceType = settings.fenceType;
            speed = settings.speed;
            numberCheck = settings.numberCheck;
            congestedCount = settings.congestedCount;
            IsAlertCondition = settings.IsAlertCondition;
            contactGroupUIDs = settings.contactGroupUIDs == null ? null : new List<int>(settings.contactGroupUIDs);
        }


        /// <summary>
        ///     Gets or sets the hit test type of the fence
        /// </summary>
        public HitTestType HitTest
        {
            get { return hitTest; }
            set { hitTest = value; }
        }


        /// <summary>
        /// Turns a duration in milliseconds into text such as "1d 2h 3m 4s", leaving out zero
        /// parts. The working value is in minutes. For example, 90000 ms is 1.5 minutes, which
        /// gives "1m" and then 0.5 * 60 = "30s", so the result is "1m 30s".
        /// </summary>
        public String FormatTime(int milliseconds)
        {
            String result = "";
            // Dividing by 1000.0 and then by 60.0 makes this value a count of minutes, not
            // seconds. The thresholds below (1440 and 60) are compared in minutes.
            double totalSeconds = milliseconds/1000.0/60.0;
            String days = "";
            String hours = "";
            String minutes = "";
            String seconds = "";
            // There are 1440 minutes in a day. Values at or above this produce a day part.
            int minPerDay = 60*24;
            if (totalSeconds >= minPerDay)
            {
                // Whole days are taken by truncation, and the remainder stays below 1440 minutes.
                int daysnum = (int)totalSeconds/minPerDay;
                totalSeconds -= daysnum*minPerDay;
                days = daysnum + "d";
            }
            if (totalSeconds >= 60)
            {
                int hoursnum = (int)totalSeconds / 60;
                totalSeconds -= hoursnum * 60;
                hours = hoursnum + "h";
            }
            // Casting to int truncates, so only the fractional minute is left for the seconds
            // part.
            int minutesnum = (int)totalSeconds;
            if (minutesnum > 0)
            {
                minutes = minutesnum + "m";
                totalSeconds -= minutesnum;
            }
            if (totalSeconds > 0)
            {
                // The leftover fraction of a minute is turned into seconds and truncated. Anything
                // under one second gives "0s" here, because the check above is > 0 and not >= 1.
                seconds = ((int)(totalSeconds*60)) + "s";
                totalSeconds = 0;
            }
            List<String> parts = new List<string>();
            if (!String.IsNullOrEmpty(days)) parts.Add(days);
            if (!String.IsNullOrEmpty(hours)) parts.Add(hours);
            if (!String.IsNullOrEmpty(minutes)) parts.Add(minutes);
            if (!String.IsNullOrEmpty(seconds)) parts.Add(seconds);
            result = String.Join(" ",parts.ToArray());
            // A zero or sub-minute-free input with nothing added still reads "0s" rather than an
            // empty string.
            if (String.IsNullOrEmpty(result)) result = "0s";
            return result;
        }
        /// <summary>
        /// Builds the display name from the hit test, fence type and speed check. For example, STOP
        /// with INSIDE gives "Stopped Inside". The value cond is computed but not part of any
        /// returned text.
        /// </summary>
        public virtual string GeneratedName(DistanceUnit units)
        {
            // Enum names are upper case, so this gives "INSIDE" -> "Inside". Every HitTestType
            // name is non-empty, so hit[0] exists.
            String hit = hitTest.ToString().ToLower();
            hit = char.ToUpper(hit[0]) + hit.Substring(1);
            String cond = FormatTime(persistenceMS);
            switch (fenceType)
            {
                case FenceType.HIT_TEST:
                    return String.Format("{0}", hit);
                case FenceType.STOP:
                    return String.Format("Stopped {0}", hit);
                case FenceType.SPEED:
                    String check = "";
                    // Only GREATER_THAN and LESS_THAN produce a name. Every other NumberCheck
                    // value throws, so a SPEED condition with any other check cannot be named or
                    // shown through GetName.
                    switch (numberCheck)
                    {
                        case NumberCheck.GREATER_THAN:
                            check = ">";
                            break;
                        case NumberCheck.LESS_THAN:
                            check = "<";
                            break;
                        case NumberCheck.GREATER_THAN_EQUAL:
                        default:
                            throw new ArgumentException("Unhandled numbercheck type: "+numberCheck);
                    }
                    // The speed is stored in the Mile unit. With Mile it is used as-is. With
                    // Kilometer it goes through KilometerUnitConverter and is rounded up. Any
                    // other unit leaves sp at 0.
                    double sp = 0;
                    switch (units)
                    {
                        case DistanceUnit.Mile:
                            sp = speed;
                            break;
                        case DistanceUnit.Kilometer:
                            sp = (int)Math.Ceiling(new KilometerUnitConverter().Convert(speed, DistanceUnit.Mile));
                            break;
                    }
                    // The speed is truncated to an int for display. For example, 45.9 in miles
                    // shows as "Speed > 45 Mile Inside".
                    return String.Format("Speed {0} {1} {2} {3}", check, (int)sp, units, hit);
                default:
                    // CONGEST has no name format and lands here, so naming a CONGEST condition
                    // throws.
                    throw new ArgumentException("Unhandled fence type: "+fenceType);
            }
        }
        /// <summary>
        /// True when the name shown is the generated one. That happens when there is no user name,
        /// or when the user name equals the generated text exactly for these units. It can throw in
        /// the same cases as GeneratedName.
        /// </summary>
        public bool HasGeneratedName(DistanceUnit units)
        {
            return GetName(units) != null && GetName(units) == GeneratedName(units);
        }

        public string GetName(DistanceUnit units)
        {
            // A null, empty or whitespace-only user name falls back to the generated name. A
            // non-blank name is returned untrimmed.
            if (userDefinedName == null || String.IsNullOrEmpty(userDefinedName.Trim()))
            {
                return GeneratedName(units);
            }
            return userDefinedName;
        }

        public void SetName(string name)
        {
            userDefinedName = name;
        }

        /// <summary>
        ///     Default of AllUsers
        /// </summary>
        public virtual bool ApplyToAllUsers
        {
            get { return applyToAllUsers; }
            set { applyToAllUsers = value; }
        }

        /// <summary>
        /// Returns a new list on each call. Adding or removing items does not change the stored
        /// users.
        /// </summary>
        public virtual List<User> User
        {
            get { return new List<User>(users); }
        }

        public override string ToString()
        {
            // Always names the condition in the Mile unit, whatever unit the display uses.
            return GetType().Name + "[" + GetName(DistanceUnit.Mile) + "]";
        }
    }

    /// <summary>
    /// Read from DistanceUnit members to get the unit label, for example "miles" or "KM".
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] 
    public class UnitsAbberviation : Attribute
    {
        public string Abberviation; 
        public UnitsAbberviation(string abberviation)
        {
            Abberviation = abberviation;
        }
    }
    public class PerHourAbberviation : Attribute
    {
        public string Abberviation;
        public PerHourAbberviation(string abberviation)
        {
            Abberviation = abberviation;
        }
    }

    /// <summary>
    /// The attributes on each member give its per-hour and unit labels. A new unit needs both
    /// attributes and a case in GeneratedName, or it shows a speed of 0.
    /// </summary>
    public enum DistanceUnit
    {
        [PerHourAbberviation("MPH")]
        [UnitsAbberviation("miles")]
        Mile,
        [PerHourAbberviation("KPH")]
        [UnitsAbberviation("KM")]
        Kilometer,
    }

    public interface IDistanceConvert
    {
        DistanceUnit OutputUnits { get; }
        string PerHourAbbreviation { get; }
        string UnitsAbbreviation { get; }
        /// <summary>
        /// Converts inputUnits, given in units, into OutputUnits.
        /// </summary>
        double Convert(double inputUnits, DistanceUnit units);
    }
    public interface IDistanceMeasure
    {
       /// <summary>
       /// Returns the distance between two points, in kilometres.
       /// </summary>
       double DistanceInKm(double x1, double y1, double x2, double y2);     
    }
    #endregion


    #region T5TDispatchFileSettings

    //************************new implementation of file settings for t5t

    public delegate void GPSFileSettingsChanged();

    public enum ConditionType
    {
        Button,
        Telemetry,
        GeofenceCondition
    };

    /// <summary>
    /// Each member carries a CarrierInfo pair of domain and display name. Several carriers share a
    /// domain, for example AT&amp;T, Cingular and Tracfone, so the domain alone does not identify
    /// the member. Unknown has an empty domain.
    /// </summary>
    public enum MobileCarrier
    {
        [CarrierInfo("", "Unknown")]
        Unknown,

        [CarrierInfo("sms.3rivers.net", "3 River Wireless")]
        ThreeRiverWireless,

        [CarrierInfo("paging.acswireless.com", "ACS Wireless")]
        ACSWireless,

        [CarrierInfo("message.alltel.com", "Alltel")]
        Alltel,

        [CarrierInfo("txt.att.net", "AT&T")]
        ATAndT,

        [CarrierInfo("txt.bellmobility.ca", "Bell Canada")]
        BellCanada,

        [CarrierInfo("txt.bell.ca", "Bell Mobility")]
        BellMobility,

        [CarrierInfo("blueskyfrog.com", "Blue Sky Frog")]
        BlueSkyFrog,

        [CarrierInfo("sms.bluecell.com", "Bluegrass Cellular")]
        BluegrassCellular,

        [CarrierInfo("myboostmobile.com", "BoostMobile")]
        BoostMobile,

        [CarrierInfo("bplmobile.com", "BPL Mobile")]
        BPLMobile,

        [CarrierInfo("cwwsms.com", "Carolina West Wireless")]
        CarolinaWestWireless,

        [CarrierInfo("mobile.celloneusa.com", "Cellular One")]
        CellularOne,

        [CarrierInfo("csouth1.com", "Cellular South")]
        CellularSouth,

        [CarrierInfo("cwemail.com", "Centennial Wireless")]
        CentennialWireless,

        [CarrierInfo("messaging.centurytel.net", "CenturyTel")]
        CenturyTel,

        [CarrierInfo("txt.att.net", "Cingular")]
        Cingular,

        [CarrierInfo("msg.clearnet.com", "Clearnet")]
        Clearnet,

        [CarrierInfo("comcastpcs.textmsg.com", "Comcast")]
        Comcast,

        [CarrierInfo("corrwireless.net", "Corr Wireless Communications")]
        CorrWirelessCommunications,

        [CarrierInfo("mobile.dobson.net", "Dobson")]
        Dobson,

        [CarrierInfo("sms.edgewireless.com", "Edge Wireless")]
        EdgeWireless,

        [CarrierInfo("fido.ca", "Fido")]
        Fido,

        [CarrierInfo("sms.goldentele.com", "Golden Telecom")]
        GoldenTelecom,

        [CarrierInfo("messaging.sprintpcs.com", "Helio")]
        Helio,

        [CarrierInfo("text.houstoncellular.net", "Houston Cellular")]
        HoustonCellular,

        [CarrierInfo("ideacellular.net", "Idea Cellular")]
        IdeaCellular,

        [CarrierInfo("ivctext.com", "Illinois Valley Cellular")]
        IllinoisValleyCellular,

        [CarrierInfo("inlandlink.com", "Inland Cellular Telephone")]
        InlandCellularTelephone,

        [CarrierInfo("pagemci.com", "MCI")]
        MCI,

        [CarrierInfo("page.metrocall.com", "Metrocall")]
        Metrocall,

        [CarrierInfo("my2way.com", "Metrocall 2-Way")]
        Metrocall2Way,

        [CarrierInfo("mymetropcs.com", "Metro PCS")]
        MetroPCS,

        [CarrierInfo("fido.ca", "Microcell")]
        Microcell,

        [CarrierInfo("clearlydigital.com", "Midwest Wireless")]
        MidwestWireless,

        [CarrierInfo("mobilecomm.net", "Selravel")]
        Selravel,

        [CarrierInfo("text.mtsmobility.com", "MTS")]
        MTS,

        [CarrierInfo("messaging.nextel.com", "Nextel")]
        Nextel,

        [CarrierInfo("onlinebeep.net", "OnlineBeep")]
        OnlineBeep,

        [CarrierInfo("pcsone.net", "PCS One")]
        PCSOne,

        [CarrierInfo("txt.bell.ca", "President's Choice")]
        PresidentsChoice,

        [CarrierInfo("sms.pscel.com", "Public Service Cellular")]
        PublicServiceCellular,

        [CarrierInfo("qwestmp.com", "Qwest")]
        Qwest,

        [CarrierInfo("pcs.rogers.com", "Rogers AT&T Wireless")]
        RogersATAndT,

        [CarrierInfo("pcs.rogers.com", "Rogers Canada")]
        RogersCanada,

        [CarrierInfo("satellink.net", "Satellink")]
        Satellink,

        [CarrierInfo("email.swbw.com", "Southwestern Bell")]
        SouthwesternBell,

        [CarrierInfo("messaging.sprintpcs.com", "Sprint")]
        Sprint,

        [CarrierInfo("tms.suncom.com", "Sumcom")]
        Sumcom,

        [CarrierInfo("mobile.surewest.com", "Surewest Communications")]
        SurewestCommunications,

        [CarrierInfo("tmomail.net", "TMobile")]
        TMobile,

        [CarrierInfo("msg.telus.com", "Telus")]
        Telus,

        [CarrierInfo("txt.att.net", "Tracfone")]
        Tracfone,

        [CarrierInfo("tms.suncom.com", "Triton")]
        Triton,

        [CarrierInfo("utext.com", "Unicel")]
        Unicel,

        [CarrierInfo("email.uscc.net", "US Cellular")]
        USCellular,

        [CarrierInfo("txt.bell.ca", "Solo Mobile")]
        SoloMobile,

        [CarrierInfo("uswestdatamail.com", "US West")]
        USWest,

        [CarrierInfo("vtext.com", "Verizon")]
        Verizon,

        [CarrierInfo("vmobl.com", "Virgin Mobile")]
        VirginMobile,

        [CarrierInfo("vmobile.ca", "Vigin Mobile Canada")]
        VirginMobileCanada,

        [CarrierInfo("sms.wcc.net", "West Central Wireless")]
        WestCentralWireless,

        [CarrierInfo("cellularonewest.com", "Western Wireless")]
        WesternWireless
    }

    public enum ContactType {Mobile, Email}

    public enum AudioBeforeVoiceEnum
    {
        None,
        FromFile,
        FromToneParams
    }

    public enum EmergencyClearedOpt
    {
        None,
        BackAndP4,
        RebootRadio
    }

    public enum RadioControllerTitleOption
    {
        ShowGatewayName,
        ShowChannelName
    }

    public enum WizardTextFunctionEnum
    {
        None, StaticText, FreeFormText
    };
    public enum WizardSelectUserMode
    {
        None, CurrentlySelected, StaticUser, DefaultContact, MissedCallUser, Intercom
    };

    public enum WizardControlFunction
    {
        None,
        AudioCall,
        TextMessage,
        SendEmergency,
        Telemetry,
        PButton
    };

    public enum WizardSelectGatewayMode
    {
        None,
        CurrentlySelected,
        StaticList,
        AssignedToUser,
        All
    }


    public enum UserTypeFileSettings
    {
        None,
        MDCPrivate,
        MDCGroup,
        DigitalPrivate,
        DigitalGroup,
        QC2,
        // 007's UserToSettingsConverter reads it (a user with no type flags, like None).
        UnknownId
    }





    /// <summary>
    ///     Enum for how toolbar buttons and menu items should be shown.
    /// </summary>
    public enum ToolbarButtonVisibility
    {
        /// <summary>
        ///     Button or menu item is always visible
        /// </summary>
        Always,

        /// <summary>
        ///     Button or menu item is never visible
        /// </summary>
        Never,

        /// <summary>
        ///     Button or menu item is only visible when in edit mode
        /// </summary>
        [EnumDescription("Edit mode only")] EditModeOnly
    } ;

    /// <summary>
    ///     Enum for docking mode of the main toolbar
    /// </summary>
    public enum ToolbarDockMode
    {
        /// <summary>
        ///     Docked to top.
        /// </summary>
        Top,

        /// <summary>
        ///     Docked to bottom.
        /// </summary>
        Bottom,

        /// <summary>
        ///     Appears under the menu bar
        /// </summary>
        None
    };

    /// <summary>
    ///     Enum for the positioning of the toolbar.
    /// </summary>
    public enum ToolbarOrientation
    {
        /// <summary>
        ///     Buttons will be anchored on the left side of the toolbar.
        /// </summary>
        Left,

        /// <summary>
        ///     Buttons will be centered.
        /// </summary>
        Center,

        /// <summary>
        ///     Buttons will be anchored on the right side of the toolbar.
        /// </summary>
        Right
    }

    /// <summary>
    ///     Different tab types
    /// </summary>
    public enum TabPageType
    {
        VOICE,
        GPS
    }

    public enum MapType
    {
        Google_Satellite,
        Google_Map,
        Google_Hybrid,
        Google_Terrain,
        Yahoo_Satellite,
        Yahoo_Map,
        Yahoo_Hybrid,
        Bing_Satellite,
        Bing_Map,
        Bing_Hybrid,
        OpenStreet_Map
    };

    /// <summary>
    ///     Behaviour for the user pin
    /// </summary>
    [Serializable]
    public enum UserVisibility
    {
        /// <summary>
        /// The values are distinct bits, so they can be combined with | and tested with &amp;. NONE
        /// is the empty combination.
        /// </summary>
        NONE = 0x00,
        SHOW_AVAILABLE = 0x01,
        SHOW_UNAVAILABLE = 0x02,
        SHOW_SELECTED = 0x04
    };

    public enum MapBubble
    {
        None,
        RED,
        GREEN,
        BLUE,
        PURPLE,
        YELLOW
    };

    public enum ProxyMode { NoProxy, SystemDefault, Custom};


    public enum PButton
    {
        /// <summary>
        /// P1 starts at 0, and P2 to P4 follow as 1 to 3.
        /// </summary>
        P1=0,
        P2,
        P3,
        P4
    }

    public enum PButtonFunction
    {
        ShortPress,
        LongPress
    }

    
    /// <summary>
    /// What to do when the current audio stream is interrupted.
    /// </summary>
    public enum QueuedAudioStreamInteruptAction
    {
        /// <summary>
        /// Cease all audio streaming, don't even try again.
        /// </summary>
        Nothing,
        /// <summary>
        /// Re-attempt streaming to the radio and try again on any remaining streams
        /// and clear out all fully completed streams.
        /// </summary>
        RetryRemainingStream ,
        /// <summary>
        /// Clear out the entire queue (not just the given item) and retry streaming of all streams
        /// (including the current one).
        /// </summary>
        RetryEntireStream,
    }

    /// <summary>
    /// Types of IO for telemetry.
    /// </summary>
    public enum TelemetryIOType
    {
        /// <summary>
        /// Inputs
        /// </summary>
        Input,
        /// <summary>
        /// Outputs
        /// </summary>
        Output,
    }

    /// <summary>
    /// Different types of actions that you can take on telemetry output points.
    /// </summary>
    public enum TelemetryAction
    {
        /// <summary>
        /// Always set it to high. This is a momentary high- when the button is released / unset,
        /// it will set the value to low.
        /// </summary>
        [EnumDescription("Momentary High")]
        Set_High,
        /// <summary>
        /// Always set it to low. This is a momentary low-- when the button is released / unset, 
        /// it will set the value to high.
        /// </summary>
        [EnumDescription("Momentary Low")]
        Set_Low,
        /// <summary>
        /// Toggle the set of the output.
        /// </summary>
        Toggle,
        /// <summary>
        /// Set the output high, then after the pulse duration, set it low.
        /// </summary>
        Pulse
    }

    public enum DigitalControlType
    {

        /// <summary>
        /// UNKNOWN is first, so it is the default value of an unset field.
        /// </summary>
        UNKNOWN, 
        SET_HIGH, 
        SET_LOW, 
        TOGGLE,
        PULSE, 

    }

    public enum TelemetryDeviceType
    {
        ADVANTECH,
        MOTOTRBO_RADIO,
        BRADETRA,
        // The telemetry wizard (019) names these two kinds; it has no pages for them yet.
        Pocket_Controller,
        Advanced_Sensor
    }


    /// <summary>
    /// HIT_TEST is value 0 and is the default for an unset field. These values are stored in
    /// serialized settings, so reordering them changes what saved files mean.
    /// </summary>
    public enum FenceType { 
        HIT_TEST, 
        CONGEST, 
        STOP, 
        SPEED, 
    }

    public enum HitTestType { 
        INSIDE, 
        OUTSIDE, 
    }
    /// <summary>
    /// GeneratedName handles only GREATER_THAN and LESS_THAN. The other values throw there.
    /// </summary>
    public enum NumberCheck { 
        GREATER_THAN, 
        GREATER_THAN_EQUAL, 
        LESS_THAN, 
        LESS_THAN_EQUAL,
        EQUALS 
    }


    /// <summary>
    /// A view item is an item of interest on the map view, a thing that has a name, location, and
    /// a zoom level.
    /// </summary>
    public interface ViewItem
    {
        bool UseZoom { get; }
        double Zoom { get; }
        double Lat { get; }
        double Lng { get; }
        string ViewName { get; }
    }
    #endregion
}
