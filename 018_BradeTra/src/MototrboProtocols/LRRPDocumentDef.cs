/*
 * Keeps a fixed table of LRRP document kinds and looks entries up in both directions. Each entry
 * pairs a message, a document type and a data-table flag with the one-byte token used on the wire.
 * The static constructor fills the table once before first use, and all lookups share it.
 * GetDocumentDef decodes a token for LRRPDocument, and GetToken gives the reverse mapping.
 */
using System.Collections.Generic;

namespace MototrboProtocols
{
    public class LRRPDocumentDef
    {
        public LRRPDocumentMsg Msg { get; private set; }
        public LRRPDocumentType Type { get; private set; }
        public byte Token { get; private set; }
        public bool DataTablePresent { get; private set; }

        private static List<LRRPDocumentDef> list  = new List<LRRPDocumentDef>();
        static LRRPDocumentDef()
        {
            // For tokens 4 through 17, each message and type comes as a pair: the even token has a
            // data table and the odd token one higher does not. Tokens 20 and 21 have no
            // data-table variant.
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.ImmediateLocation, LRRPDocumentType.Request,  4, true ));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.ImmediateLocation, LRRPDocumentType.Request,  5, false));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.ImmediateLocation, LRRPDocumentType.Report,   6, true ));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.ImmediateLocation, LRRPDocumentType.Report,   7, false));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocation, LRRPDocumentType.Request,  8, true ));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocation, LRRPDocumentType.Request,  9, false));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocation, LRRPDocumentType.Answer,  10, true ));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocation, LRRPDocumentType.Answer,  11, false));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocation, LRRPDocumentType.Report,  12, true ));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocation, LRRPDocumentType.Report,  13, false));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocationStop, LRRPDocumentType.Request, 14, true ));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocationStop, LRRPDocumentType.Request, 15, false));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocationStop, LRRPDocumentType.Answer, 16, true ));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.TriggeredLocationStop, LRRPDocumentType.Answer, 17, false));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.LocationProtocol, LRRPDocumentType.Request, 20, false));
            list.Add(new LRRPDocumentDef(LRRPDocumentMsg.LocationProtocol, LRRPDocumentType.Report, 21, false));
        }

        /// <summary>
        /// Linear search. A token not in the table, such as 18 or 0, yields null, which the
        /// LRRPDocument constructor turns into an exception.
        /// </summary>
        public static LRRPDocumentDef GetDocumentDef( byte token)
        {
            foreach (LRRPDocumentDef documentdef in list)
            {
                if (documentdef.Token == token)
                    return documentdef;
            }
            return null;
        }

        /// <summary>
        /// Returns 0 when no entry matches, for example ImmediateLocation with type Answer. Since 0
        /// is not a token in the table, it can be checked as a miss.
        /// </summary>
        public static byte GetToken(LRRPDocumentMsg msg, LRRPDocumentType type, bool dataTablePresent)
        {
            foreach (LRRPDocumentDef documentDef in list)
            {
                if (documentDef.Msg == msg && documentDef.Type == type && documentDef.DataTablePresent == dataTablePresent)
                    return documentDef.Token;
            }
            return 0;
        }

        /// <summary>
        /// Building a definition here does not add it to the lookup table.
        /// </summary>
        public LRRPDocumentDef(LRRPDocumentMsg msg, LRRPDocumentType type, byte token, bool dataTablePresent)
        {
            Msg = msg;
            Type = type;
            Token = token;
            DataTablePresent = dataTablePresent;
        }
    }
}
