/*
 * Maps the MultiSpeak 3.0 and GML schema elements the web service proxy uses onto classes that
 * XmlSerializer reads and writes. The credentials header derives from SoapHeader, so a proxy can
 * attach it to each call, and its four values travel as attributes of the header element. Poles
 * and service locations inherit an objectID attribute and a GML point location whose coordinate
 * holds decimal X and Y. The XmlInclude attributes on each base class tell the serializer which
 * derived types may appear where the base type is declared, so a pole sent in place of an
 * mspObject still deserializes as a pole.
 */
namespace SelvoRix.MultiSpeak {
    using System.Xml.Serialization;
    
    
    // The MultiSpeak v3.0 schema types the proxy names, with the members a reply fills for the
    // operations in use (GetAllPoles, GetFeaturesByBounds, GetFeatureByTypeAndObjectID,
    // GetRegistrationInfoByID, GetPublishMethods); the others are declared empty.
    [XmlRoot(Namespace="http://www.multispeak.org/Version_3.0", IsNullable=false)]
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class MultiSpeakMsgHeader : System.Web.Services.Protocols.SoapHeader {
        /// <summary>
        /// Each header value is written as an attribute of the header element, not as a child
        /// element, and a null value is left out of the XML.
        /// </summary>
        [XmlAttribute()]
        public string UserID { get; set; }
        
        [XmlAttribute()]
        public string Pwd { get; set; }
        
        [XmlAttribute()]
        public string AppName { get; set; }
        
        [XmlAttribute()]
        public string Company { get; set; }
    }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class MultiSpeak {
        /// <summary>
        /// The array is written as a wrapper element with one child per entry, and null entries are
        /// skipped instead of written as nil elements; a reply without the wrapper leaves the
        /// property null.
        /// </summary>
        [XmlArrayItem(IsNullable=false)]
        public pole[] poles { get; set; }
        
        [XmlArrayItem(IsNullable=false)]
        public serviceLocation[] serviceLocations { get; set; }
    }
    
    [XmlInclude(typeof(mspPointDevice))]
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class mspObject {
        /// <summary>
        /// Both point device types inherit this, so poles and service locations are identified the
        /// same way.
        /// </summary>
        [XmlAttribute()]
        public string objectID { get; set; }
    }
    
    [XmlInclude(typeof(pole))]
    [XmlInclude(typeof(serviceLocation))]
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class mspPointDevice : mspObject {
        /// <summary>
        /// The element stays in the MultiSpeak namespace, while the coord inside it is read in the
        /// GML namespace that PointType declares.
        /// </summary>
        public PointType GMLLocation { get; set; }
    }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class pole : mspPointDevice { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class serviceLocation : mspPointDevice { }
    
    [XmlInclude(typeof(PointType))]
    [XmlType(Namespace="http://www.opengis.net/gml")]
    public abstract partial class AbstractGeometryType { }
    
    [XmlType(Namespace="http://www.opengis.net/gml")]
    public partial class PointType : AbstractGeometryType {
        /// <summary>
        /// A point without a coord element leaves this null, so readers must check it before taking
        /// X and Y.
        /// </summary>
        public CoordType coord { get; set; }
    }
    
    [XmlType(Namespace="http://www.opengis.net/gml")]
    public partial class CoordType {
        /// <summary>
        /// decimal keeps the coordinate exactly as written in the text instead of rounding it to
        /// binary floating point; a missing value reads as 0.
        /// </summary>
        public decimal X { get; set; }
        
        public decimal Y { get; set; }
    }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class registrationInfo {
        public string registrationID { get; set; }
        
        public string responseURL { get; set; }
        
        /// <summary>
        /// One item element per method name, inside a methodsList wrapper.
        /// </summary>
        [XmlArrayItem(IsNullable=false)]
        public string[] methodsList { get; set; }
    }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class errorObject { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class transformerBank { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class CDDevice { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class CDDeviceExchange { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class circuitElement { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class spatialFeatureGroup { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class meterConnectivity { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class loadManagementDevice { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class backgroundGraphics { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class workOrder { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class usage { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class meter { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class materialManagementAssembly { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class deviceType { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class customer { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class AVLLocation { }
    
    [XmlType(Namespace="http://www.multispeak.org/Version_3.0")]
    public partial class electricMeter { }
}
