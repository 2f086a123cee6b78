// Stand-in for the MultiSpeak v3.0 GIS server (GIS_Server.asmx, the web service behind 007's
// SelvoRix.MultiSpeak.MultiSpeakGISv3): a SOAP 1.1 server on 127.0.0.1 that answers from a data
// file of poles, service locations and registrations.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;

namespace MultiSpeakStandIn
{
    /// <summary>
    /// Answers GetMethods and GetPublishMethods (its operation names), GetAllPoles,
    /// GetFeaturesByBounds (the poles and service locations inside the request's bounds),
    /// GetFeatureByTypeAndObjectID and GetRegistrationInfoByID; an unknown object, registration
    /// or operation gets a SOAP fault. The MultiSpeakMsgHeader of each request is kept in Headers
    /// (null when a request has none) and sent back in the reply. A fault carries a detail element,
    /// as SOAP 1.1 asks of a fault about the body (without one the client reports a header fault).
    /// </summary>
    public class GisServer : IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Ms = "http://www.multispeak.org/Version_3.0";
        static readonly XNamespace Gml = "http://www.opengis.net/gml";
        static readonly string[] Methods = { "GetMethods", "GetPublishMethods", "GetAllPoles", "GetFeaturesByBounds", "GetFeatureByTypeAndObjectID", "GetRegistrationInfoByID" };

        readonly HttpListener listener = new HttpListener();
        readonly List<string[]> objects;
        public readonly List<XElement> Headers = new List<XElement>();
        public int Port { get; }

        /// <summary>
        /// Port 0 takes a free port.
        /// </summary>
        public GisServer(int port, string dataFile)
        {
            objects = File.ReadAllLines(dataFile).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length > 0 && !f[0].StartsWith("#")).ToList();
            if(port == 0) {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Run) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Run()
        {
            try {
                while(true) {
                    Serve(listener.GetContext());
                }
            } catch(Exception) when(!listener.IsListening) {
            }
        }

        void Serve(HttpListenerContext context)
        {
            XElement envelope = XDocument.Load(context.Request.InputStream).Root;
            XElement header = envelope.Element(Soap + "Header")?.Element(Ms + "MultiSpeakMsgHeader");
            XElement call = envelope.Element(Soap + "Body").Elements().First();
            string op = call.Name.LocalName;
            lock(Headers) {
                Headers.Add(header);
            }
            Console.WriteLine("{0} from {1}", op, (string)header?.Attribute("UserID") ?? "(no header)");
            XElement body;
            try {
                body = new XElement(Ms + (op + "Response"), new XElement(Ms + (op + "Result"), Answer(op, call)));
                context.Response.StatusCode = 200;
            } catch(KeyNotFoundException e) {
                body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", e.Message), new XElement("detail"));
                context.Response.StatusCode = 500;
            }
            var reply = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Header", header), new XElement(Soap + "Body", body));
            context.Response.ContentType = "text/xml; charset=utf-8";
            using(var output = context.Response.OutputStream) {
                new XDocument(reply).Save(output);
            }
        }

        object Answer(string op, XElement call)
        {
            Func<string, string> arg = name => (string)call.Element(Ms + name);
            switch(op) {
            case "GetMethods":
            case "GetPublishMethods":
                return Methods.Select(m => new XElement(Ms + "string", m));
            case "GetAllPoles":
                return Features("pole", f => true);
            case "GetFeaturesByBounds":
                float xMin = (float)call.Element(Ms + "xMin"), xMax = (float)call.Element(Ms + "xMax");
                float yMin = (float)call.Element(Ms + "yMin"), yMax = (float)call.Element(Ms + "yMax");
                Func<string, float> number = s => float.Parse(s, CultureInfo.InvariantCulture);
                Func<string[], bool> inside = f => number(f[2]) >= xMin && number(f[2]) <= xMax && number(f[3]) >= yMin && number(f[3]) <= yMax;
                return new[] { new XElement(Ms + "poles", Features("pole", inside)), new XElement(Ms + "serviceLocations", Features("serviceLocation", inside)) };
            case "GetFeatureByTypeAndObjectID":
                var found = Features(arg("featureType"), f => f[1] == arg("objectID"));
                if(found.Count == 0) {
                    throw new KeyNotFoundException("No " + arg("featureType") + " with objectID " + arg("objectID"));
                }
                return new XElement(Ms + (arg("featureType") + "s"), found);
            case "GetRegistrationInfoByID":
                string[] r = objects.FirstOrDefault(f => f[0] == "registration" && f[1] == arg("registrationID"));
                if(r == null) {
                    throw new KeyNotFoundException("No registration " + arg("registrationID"));
                }
                return new[] { new XElement(Ms + "registrationID", r[1]), new XElement(Ms + "responseURL", r[2]),
                    new XElement(Ms + "methodsList", r.Skip(3).Select(m => new XElement(Ms + "string", m))) };
            default:
                throw new KeyNotFoundException("Unknown operation " + op);
            }
        }

        /// <summary>
        /// The objects of one kind that match, as schema elements: objectID and GML point.
        /// </summary>
        List<XElement> Features(string kind, Func<string[], bool> match)
        {
            return objects.Where(f => f[0] == kind && f.Length >= 4 && match(f)).Select(f => new XElement(Ms + kind,
                new XAttribute("objectID", f[1]), new XElement(Ms + "GMLLocation",
                    new XElement(Gml + "coord", new XElement(Gml + "X", f[2]), new XElement(Gml + "Y", f[3]))))).ToList();
        }

        static int Main(string[] args)
        {
            if(args.Length < 1) {
                Console.Error.WriteLine("usage: MultiSpeakStandIn.exe <port> [data file]");
                return 2;
            }
            string data = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gis-data.txt");
            using(var server = new GisServer(int.Parse(args[0]), data)) {
                Console.WriteLine("MultiSpeak GIS stand-in on http://127.0.0.1:{0}/ with {1}", server.Port, data);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
