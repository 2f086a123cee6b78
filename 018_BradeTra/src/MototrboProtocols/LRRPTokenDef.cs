/*
 * Holds two fixed lookup tables for the binary LRRP codec. One maps element token bytes to a PDU
 * type, element name, attribute bytes, value prefix and encoding rule; the other maps attribute
 * token bytes to a name, value prefix and end flag. Each table is a private static list filled
 * once by its class's static constructor, which runs before the first lookup. Both lookups scan
 * their list in insertion order and return the first entry whose byte matches, or null. The bytes
 * in an element's Attributes array are tokens found in the attribute table; for example, result
 * 0x37 lists 0x22, a ResultCode attribute.
 */
using System.Collections.Generic;

namespace MototrboProtocols
{
    /// <summary>
    /// Definition of LRRP (TIA-1236) protocol token element. Provides necessary info for encoding/decoding messages.
    /// For all definitions, see TIA-1236B
    /// </summary>
    public class LRRPTokenDef
    {
        /// <summary>
        /// List of all possible elements
        /// </summary>
        static List<LRRPTokenDef> tokens;
        /// <summary>
        /// Fills the element table once, grouped by PDU type. One TokenElementName can appear under
        /// several token bytes whose entries differ only in value prefix: requestId is 0x22, 0x23
        /// or 0x24 with OPAQUE_I, OPAQUE_I1 or OPAQUE_T. Entries built with a null token byte are
        /// still stored, but GetTokenDef can never return them.
        /// </summary>
        static LRRPTokenDef()
        {
            tokens = new List<LRRPTokenDef>();
            #region Generic tokens

            // Global entries cover bytes 0x00 to 0x0C and carry only a name and a byte. Their
            // TokenPrefix and EncRule are null, so code that reads those properties from a Global
            // entry must handle null.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.end, (byte)0x00, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.uintvar, (byte)0x01, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.sintvar, (byte)0x02, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.ufloatvar, (byte)0x03, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.sfloatvar, (byte)0x04, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.entity, (byte)0x05, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.opaque_i, (byte)0x06, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.opaque_t, (byte)0x07, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.uint8, (byte)0x08, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.str8_i, (byte)0x09, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.str7_i, (byte)0x0A, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.str8_st, (byte)0x0B, null, null, null));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Global, TokenElementName.concat, (byte)0x0C, null, null, null));
            #endregion
            #region Common tokens
            // Common entries (0x22 to 0x26) are matched by GetTokenDef whatever PDU type the
            // caller passes, just like Global entries.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.Common, TokenElementName.requestId, (byte)0x22,
                null, TokenElementValuePrefix.OPAQUE_I, TokenEncRule.LeafNoEnd));

            tokens.Add(new LRRPTokenDef(LRRPTokenType.Common, TokenElementName.requestId, (byte)0x23,
                null, TokenElementValuePrefix.OPAQUE_I1, TokenEncRule.LeafNoEnd));

            tokens.Add(new LRRPTokenDef(LRRPTokenType.Common, TokenElementName.requestId, (byte)0x24,
                null, TokenElementValuePrefix.OPAQUE_T, TokenEncRule.LeafNoEnd));

            tokens.Add(new LRRPTokenDef(LRRPTokenType.Common, TokenElementName.SU_IPv4, (byte)0x26,
                null, TokenElementValuePrefix.OPAQUE_I4, TokenEncRule.LeafNoEnd));
            #endregion
            #region Query Request tokens

            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.interval, (byte)0x31,
                null, TokenElementValuePrefix.UINTVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.oneshotTrigger, (byte)0x33,
                null, null, TokenEncRule.NoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.periodicTrigger, (byte)0x34,
                null, null, TokenEncRule.NoEnd));
            // queryInfo has no token byte and uses NoStartNoEnd. A null Token never equals a byte,
            // so lookups by byte cannot reach this entry.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.queryInfo, null, null, null, TokenEncRule.NoStartNoEnd));

            // Several QueryRequest bytes are reused by AnswerAndReport entries: 0x34, 0x54, 0x55,
            // 0x56, 0x66 and 0x69. Only the type argument of GetTokenDef tells them apart. For
            // example, 0x55 resolves to requestAltitudeAcc for QueryRequest but to circle3d for
            // AnswerAndReport.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requestAltitude, (byte)0x54,
                null, null, TokenEncRule.LeafNoEnd));
            // The accuracy request and require elements come in pairs that share a name but differ
            // in byte and prefix, UINTVAR or UFLOATVAR. Encoding such a name therefore means
            // picking the byte that matches the chosen value prefix.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requestAltitudeAcc, (byte)0x55,
                null, TokenElementValuePrefix.UINTVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requestAltitudeAcc, (byte)0x56,
                null, TokenElementValuePrefix.UFLOATVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requestDirectionHor, (byte)0x57,
                null, null, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requestHorAcc, (byte)0x5F,
                null, TokenElementValuePrefix.UINTVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requestHorAcc, (byte)0x60,
                null, TokenElementValuePrefix.UFLOATVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requestLevConf, (byte)0x61,
                null, TokenElementValuePrefix.UINT8, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requestProtocolVers, (byte)0x3F,
                null, TokenElementValuePrefix.UINTVAR, TokenEncRule.LeafNoEnd));

            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requestSpeedHor, (byte)0x62,
                null, null, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requestSpeedVrt, (byte)0x64,
                null, null, TokenEncRule.LeafNoEnd));

            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requireMaxInfoAge, (byte)0x42,
                null, TokenElementValuePrefix.UINTVAR, TokenEncRule.LeafNoEnd));

            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requireAltitude, (byte)0x66,
                null, null, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requireAltitudeAcc, (byte)0x67,
                null, TokenElementValuePrefix.UINTVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requireAltitudeAcc, (byte)0x68,
                null, TokenElementValuePrefix.UFLOATVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requireDirectionHor, (byte)0x69,
                null, null, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requireHorAcc, (byte)0x71,
                null, TokenElementValuePrefix.UINTVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requireHorAcc, (byte)0x72,
                null, TokenElementValuePrefix.UFLOATVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requireLevConf, (byte)0x73,
                null, TokenElementValuePrefix.UINT8, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requireSpeedHor, (byte)0x74,
                null, null, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.requireSpeedVrt, (byte)0x76,
                null, null, TokenEncRule.LeafNoEnd));

            #region Targeting Conditions

            // The first three trgCondition entries have attribute byte lists and no value prefix.
            // The listed bytes are RetInfo tokens in LRRPAttributeDef: 0x50 and 0x51 are
            // RetInfoAccuracy, and 0x54 is RetInfoTime. Entry 0x51 carries two attributes, so
            // Attributes can hold more than one byte.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.trgCondition,
                (byte)0x50, new byte[] { 0x50 }, null, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.trgCondition,
                (byte)0x51, new byte[] { 0x51, 0x54 }, null, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.trgCondition,
                (byte)0x52, new byte[] { 0x54 }, null, TokenEncRule.LeafNoEnd));
            // This trgCondition variant carries a UINTVAR value instead of attributes, so code
            // reading Attributes must accept null here.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.QueryRequest, TokenElementName.trgCondition,
                (byte)0x4A, null, TokenElementValuePrefix.UINTVAR, TokenEncRule.LeafNoEnd));
            #endregion

            #endregion
            #region QReq&ReportQuery tokens

            #endregion
            #region Answer&Report tokens
            // Seven AnswerAndReport entries have a null token byte: altitude, altitudeAcc,
            // infoData, lat, operationError, radius and shape. Like queryInfo, they are invisible
            // to GetTokenDef. lat is one of these even though it has a prefix and a LeafNoEnd
            // rule.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.altitude, null,
                null, null, TokenEncRule.NoStartNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.altitudeAcc, null,
                null, null, TokenEncRule.NoStartNoEnd));
            // The shape entries (circle2d, circle3d, point2d, point3d) use the Special prefix with
            // the NoEnd rule instead of LeafNoEnd. circle3d (0x54/0x55) and point3d (0x69/0x6A)
            // each map one name to two bytes.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.circle2d, (byte)0x51,
                null, TokenElementValuePrefix.Special, TokenEncRule.NoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.circle3d, (byte)0x54,
                null, TokenElementValuePrefix.Special, TokenEncRule.NoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.circle3d, (byte)0x55,
                null, TokenElementValuePrefix.Special, TokenEncRule.NoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.directionHor, (byte)0x56,
                null, TokenElementValuePrefix.UINT8, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.infoData, null,
                null, TokenElementValuePrefix.UINT8, TokenEncRule.NoStartNoEnd));
            // infoTime has two forms: 0x34 with an OPAQUE_I5 value and 0x35 with OPAQUE_T.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.infoTime, (byte)0x34,
                null, TokenElementValuePrefix.OPAQUE_I5, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.infoTime, (byte)0x35,
                null, TokenElementValuePrefix.OPAQUE_T, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.lat, null,
                null, TokenElementValuePrefix.OPAQUE_I4, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.levConf, (byte)0x65,
                null, TokenElementValuePrefix.UINT8, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.operationError, null,
                null, null, TokenEncRule.NoStartNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.point2d, (byte)0x66,
                null, TokenElementValuePrefix.Special, TokenEncRule.NoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.point3d, (byte)0x69,
                null, TokenElementValuePrefix.Special, TokenEncRule.NoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.point3d, (byte)0x6A,
                null, TokenElementValuePrefix.Special, TokenEncRule.NoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.protocolVersion, (byte)0x36,
                null, TokenElementValuePrefix.UINTVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.radius, null,
                null, null, TokenEncRule.NoStartNoEnd));

            // The three result forms differ in attribute and prefix. 0x37 and 0x39 list attribute
            // 0x22 (ResultCode, UINTVAR); 0x38 lists 0x23 (ResultCode, UINTVAR_0). 0x37 and 0x38
            // use OPAQUE_I0, while 0x39 uses OPAQUE_I.
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.result, (byte)0x37,
                new byte[] { 0x22 }, TokenElementValuePrefix.OPAQUE_I0, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.result, (byte)0x38,
                new byte[] { 0x23 }, TokenElementValuePrefix.OPAQUE_I0, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.result, (byte)0x39,
                new byte[] { 0x22 }, TokenElementValuePrefix.OPAQUE_I, TokenEncRule.LeafNoEnd));

            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.shape, null,
                null, null, TokenEncRule.NoStartNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.speedHor, (byte)0x6C,
                null, TokenElementValuePrefix.UFLOATVAR, TokenEncRule.LeafNoEnd));
            tokens.Add(new LRRPTokenDef(LRRPTokenType.AnswerAndReport, TokenElementName.speedVrt, (byte)0x70,
                null, TokenElementValuePrefix.SFLOATVAR, TokenEncRule.LeafNoEnd));
            #endregion
        }
        /// <summary>
        /// Resolves a token byte read from a stream by scanning the whole list in insertion order.
        /// A match needs an equal byte and an entry whose type is the requested one, Common or
        /// Global. Example: (0x34, AnswerAndReport) skips periodicTrigger, a QueryRequest entry,
        /// and returns infoTime with OPAQUE_I5; (0x05, QueryRequest) returns the Global entity
        /// entry. In this table the bytes of each type plus Common and Global are all distinct, so
        /// the first match is the only one. An added entry with a clashing byte would make list
        /// order decide.
        /// </summary>
        public static LRRPTokenDef GetTokenDef(byte token, LRRPTokenType type)
        {
            foreach (LRRPTokenDef def in tokens)
            {
                // Passing Global or Common as the type narrows the search to just the Global and
                // Common groups. The comparison lifts the byte to byte?, so entries with a null
                // Token fail it.
                if ((def.TokenType == type || def.TokenType == LRRPTokenType.Common || def.TokenType == LRRPTokenType.Global) &&
                    def.Token == token)
                    return def;
            }
            // Returned for bytes not listed for the requested type, for example 0x31 with
            // AnswerAndReport. Callers must check for null before reading the definition.
            return null;
        }
        /// <summary>
        /// Which type of PDU token belongs to
        /// </summary>
        public LRRPTokenType TokenType { get; private set; }
        /// <summary>
        /// Generic name of the element
        /// </summary>
        public TokenElementName TokenName { get; private set; }
        /// <summary>
        /// Token for the element encoding
        /// </summary>
        public byte? Token { get; private set; }
        /// <summary>
        /// Token for element's attribute encoding
        /// </summary>
        public byte[] Attributes { get; private set; }
        /// <summary>
        /// Token for element's value encoding
        /// </summary>
        public TokenElementValuePrefix? TokenPrefix { get; private set; }
        /// <summary>
        /// Describes rule for element encoding into binary stream
        /// </summary>
        public TokenEncRule? EncRule { get; private set; }
        /// <summary>
        /// Stores each argument as given. The nullable parameters let one constructor serve Global
        /// entries, which pass null for everything after the byte, and leaf entries that set every
        /// field.
        /// </summary>
        public LRRPTokenDef(LRRPTokenType type, TokenElementName name, byte? token, byte[] attributes,
                                TokenElementValuePrefix? prefix, TokenEncRule? encRule)
        {
            TokenType = type;
            TokenName = name;
            Token = token;
            Attributes = attributes;
            TokenPrefix = prefix;
            EncRule = encRule;
        }
    }

    /// <summary>
    /// Attribute table keyed by byte alone; unlike the element table, it has no PDU type filter.
    /// </summary>
    public class LRRPAttributeDef
    {
        /// <summary>
        /// Filled only by the static constructor below; GetAttributeDef reads it.
        /// </summary>
        static List<LRRPAttributeDef> list;
        static LRRPAttributeDef()
        {
            list = new List<LRRPAttributeDef>();
            // The two ResultCode tokens differ only in value prefix: UINTVAR for 0x22 and
            // UINTVAR_0 for 0x23. The result element entries refer to them by these bytes.
            list.Add(new LRRPAttributeDef(LRRPAttributeName.ResultCode, 0x22, LRRPAttributeValuePrefix.UINTVAR, true));
            list.Add(new LRRPAttributeDef(LRRPAttributeName.ResultCode, 0x23, LRRPAttributeValuePrefix.UINTVAR_0, true));

            // The RetInfo attributes come in pairs with the same name and STR8_ST_49 prefix that
            // differ only in End. The even byte (0x50, 0x52, 0x54) has End true, and the following
            // odd byte has End false.
            list.Add(new LRRPAttributeDef(LRRPAttributeName.RetInfoAccuracy, 0x50, LRRPAttributeValuePrefix.STR8_ST_49, true));
            list.Add(new LRRPAttributeDef(LRRPAttributeName.RetInfoAccuracy, 0x51, LRRPAttributeValuePrefix.STR8_ST_49, false));
            list.Add(new LRRPAttributeDef(LRRPAttributeName.RetInfoNoReqId, 0x52, LRRPAttributeValuePrefix.STR8_ST_49, true));
            list.Add(new LRRPAttributeDef(LRRPAttributeName.RetInfoNoReqId, 0x53, LRRPAttributeValuePrefix.STR8_ST_49, false));
            list.Add(new LRRPAttributeDef(LRRPAttributeName.RetInfoTime, 0x54, LRRPAttributeValuePrefix.STR8_ST_49, true));
            list.Add(new LRRPAttributeDef(LRRPAttributeName.RetInfoTime, 0x55, LRRPAttributeValuePrefix.STR8_ST_49, false));
        }
        /// <summary>
        /// Linear scan for the attribute with this byte. Every byte in the list is distinct, so the
        /// result is the single match, or null for unlisted bytes such as 0x24 or 0x56.
        /// </summary>
        public static LRRPAttributeDef GetAttributeDef(byte token)
        {
            foreach (LRRPAttributeDef def in list)
            {
                if (def.Token == token)
                    return def;
            }
            return null;
        }
        public LRRPAttributeName Name { get; private set; }
        public byte Token { get; private set; }
        public LRRPAttributeValuePrefix Prefix { get; private set; }
        /// <summary>
        /// Stored per token exactly as given; the paired RetInfo entries show that the byte alone
        /// decides its value.
        /// </summary>
        public bool End { get; private set; }
        public LRRPAttributeDef(LRRPAttributeName name, byte token, LRRPAttributeValuePrefix prefix, bool end)
        {
            Name = name;
            Token = token;
            Prefix = prefix;
            End = end;
        }
    }
}
