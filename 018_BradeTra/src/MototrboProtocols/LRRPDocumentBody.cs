/*
 * Walks a binary LRRP document byte by byte. Each element token is looked up in the token table
 * for the document type, its listed attributes are decoded in order, then its value is decoded,
 * and each result goes to a virtual hook. Subclasses override the hooks to keep what they need:
 * the request body records return-info flags and the request ID, and the report body records the
 * result code, position, time and speed. All parsing runs inside the base constructor.
 */
using System;

namespace MototrboProtocols
{
	public class LRRPDocumentBody
	{
		public LRRPDocumentBody()
		{
		}

		/// <summary>
		/// idx is passed by reference so every decoder advances the same cursor; an unknown token
		/// or attribute throws and stops the parse.
		/// </summary>
		public LRRPDocumentBody(byte[] data, LRRPDocumentType docType)
		{

			int idx = 0;
			while(idx < data.Length)
			{
				byte byteElement = data[idx++];

				LRRPTokenDef tokenDef = GetTokenDef(byteElement, docType);

				if (tokenDef == null) throw new Exception("LRRPDocumentBody() Element token not found: " + byteElement + " - " + docType);

				if (tokenDef.Attributes != null)
				{
					foreach(byte attribToken in tokenDef.Attributes)
					{
						LRRPAttributeDef def = LRRPAttributeDef.GetAttributeDef(attribToken);

						if (def == null) throw new Exception("LRRPDocumentBody() Attribute token not found: " + attribToken);

						ProcessAttribute(def, data, ref idx);
					}
				}


				ProccessElement(tokenDef, data, ref idx);
			}
		}

		/// <summary>
		/// Request documents use the QueryRequest table; Report and Answer documents both use
		/// AnswerAndReport.
		/// </summary>
		private LRRPTokenDef GetTokenDef(byte token, LRRPDocumentType docType)
		{

			if (docType == LRRPDocumentType.Request)
				return LRRPTokenDef.GetTokenDef(token, LRRPTokenType.QueryRequest);
			
			return LRRPTokenDef.GetTokenDef(token, LRRPTokenType.AnswerAndReport);	
  
		}
		
		private void ProcessAttribute(LRRPAttributeDef attribDef, byte[] data, ref int idx)
		{
			object attribData = null;
			
			switch(attribDef.Prefix)
			{
			    // Only UINTVAR consumes bytes. UINTVAR_0 and STR8_ST_49 yield fixed values (0 and
			    // "YES") without moving idx.
			    case LRRPAttributeValuePrefix.UINTVAR:
				    int bytesRead = 0;				
				    attribData = LRRPBinaryEncoding.ToUIntVar(data, idx, out bytesRead);
					idx += bytesRead;
					break;
				case LRRPAttributeValuePrefix.UINTVAR_0:
					attribData = 0;
					break;
				case LRRPAttributeValuePrefix.STR8_ST_49:
					attribData = "YES";
					break;				
				default:
				    throw new Exception("ProcessAttribute() Attribute prefix not found: " + attribDef.Prefix);
			}
			
			OnFoundAttribute(attribDef, attribData);
		}
		
		private void ProccessElement(LRRPTokenDef tokenDef, byte[] data, ref int idx)
		{			
			ITokenData tokenElement = null;

			// A token with no value prefix has no payload, so the hook receives null data.
			if (tokenDef.TokenPrefix != null)
			{
				switch(tokenDef.TokenPrefix.Value)
				{
					case TokenElementValuePrefix.OPAQUE_I:
					case TokenElementValuePrefix.OPAQUE_I0:
					case TokenElementValuePrefix.OPAQUE_I1:
					case TokenElementValuePrefix.OPAQUE_I4:
					case TokenElementValuePrefix.OPAQUE_I5:
					case TokenElementValuePrefix.OPAQUE_T:
						tokenElement = new OpaqueTokenData(tokenDef.TokenPrefix.Value, data, ref idx);
						break;
					case TokenElementValuePrefix.UFLOATVAR:
					case TokenElementValuePrefix.SFLOATVAR:
						tokenElement = new FloatTokenData(tokenDef.TokenPrefix.Value, data, ref idx);
						break;
					case TokenElementValuePrefix.UINTVAR:
					case TokenElementValuePrefix.UINT8:
						tokenElement = new UIntTokenData(tokenDef.TokenPrefix.Value, data, ref idx);						
						break;
					case TokenElementValuePrefix.Special:
						tokenElement = new SpecialTokenData(tokenDef, data, ref idx);
						break;
					default:					
						throw new Exception("ProccessElement() Element prefix not found: " + tokenDef.TokenPrefix.Value);
				}
			}
			else
			{
				tokenElement = null;
			}

			OnFoundElement(tokenDef, tokenElement);
		}
		
		/// <summary>
		/// Called from the base constructor, before the derived constructor body runs. Derived
		/// field initializers have already run by then, so they do not reset values the overrides
		/// assign.
		/// </summary>
		public virtual void OnFoundAttribute(LRRPAttributeDef attribute, object data)
		{
			
		}
		
		public virtual void OnFoundElement(LRRPTokenDef element, ITokenData data)
		{
		
		}
	}
	
	public class LRRPRequestDocumentBody : LRRPDocumentBody
	{		
		private long RequestId = 0;
		private bool ReturnInfoAccuracy = false;
		private bool ReturnInfoNoRequestId = false;
		private bool ReturnInfoTime = false;
		
		public LRRPRequestDocumentBody(byte[] data, LRRPDocumentType docType) : base(data, docType)
		{
			
		}
		
		/// <summary>
		/// Any attribute other than the three return-info names throws, including ResultCode.
		/// </summary>
		public override void OnFoundAttribute(LRRPAttributeDef attribute, object data)
		{
			switch(attribute.Name)
			{
				case LRRPAttributeName.RetInfoAccuracy:
				    ReturnInfoAccuracy = true;
				    break;
				case LRRPAttributeName.RetInfoNoReqId:
				    ReturnInfoNoRequestId = true;
				    break;
				case LRRPAttributeName.RetInfoTime:
				    ReturnInfoTime = true;
				    break;
				default:
				    throw new Exception ("Sdfsdf");
			}
		}
		
		public override void OnFoundElement(LRRPTokenDef element, ITokenData data)
		{
			TokenElementName name = element.TokenName;
			switch(name)
			{
				// Only requestId is kept; other elements are ignored.
				case TokenElementName.requestId:
				    RequestId = ((OpaqueTokenData)data).Value;
					break;
			}
		}
	}
	
	public class LRRPReportDocumentBody : LRRPDocumentBody
	{
		public long RequestId = 0;
		/// <summary>
		/// These keep their defaults when the document lacks the element: DateTime.MinValue for
		/// time and -1 for speed.
		/// </summary>
		public DateTime DateTime = DateTime.MinValue;
		public float Lat = 0f;
		public float Long = 0f;
		public float Radius = 0f;
		public float SpeedMph = -1;
		public LRRPReportResultCode ResultCode = LRRPReportResultCode.Success;

		public float Alt = 0f;
		public float AltAcc = 0f;

		public LRRPReportDocumentBody()
		{
		}

		public LRRPReportDocumentBody(byte[] data, LRRPDocumentType docType) : base(data, docType)
		{

		}
		
		public override void OnFoundAttribute(LRRPAttributeDef attribute, object data)
		{		
			
			switch(attribute.Name)
			{
				case LRRPAttributeName.ResultCode:
					// UINTVAR_0 supplies a boxed int 0, so both boxed int and boxed uint are
					// accepted; any other type leaves ResultCode unchanged.
					if (data is uint) ResultCode = (LRRPReportResultCode)((uint)data); 
					if (data is int) ResultCode = (LRRPReportResultCode)((int)data);
				    break;
			}
		}
		
		public override void OnFoundElement(LRRPTokenDef element, ITokenData data)
		{
			// Special tokens carry position parts and return early. Each part updates its field
			// only when present, so a missing part keeps its earlier value.
			if (data is SpecialTokenData)
			{
				SpecialTokenData spData = data as SpecialTokenData;

				if (spData.LatData != null)
				{
					Lat = LRRPBinaryEncoding.DecodeLat((uint)spData.LatData.Value);
				}
				if (spData.LongData != null)
				{
					Long = LRRPBinaryEncoding.DecodeLon((uint)spData.LongData.Value);
				}
				if (spData.RadData != null)
				{
					Radius = spData.RadData.Value;
				}


				if (spData.AltData != null)
				{
					Alt = spData.AltData.Value;					
				}
			
				if (spData.AltAccData != null)
				{
					AltAcc = spData.AltAccData.Value;
				}

				return;
			}

			// These casts assume the data class matches the element name; a mismatch throws
			// InvalidCastException.
			switch(element.TokenName)
			{
				case TokenElementName.requestId:
				    RequestId = ((OpaqueTokenData)data).Value;
					break;
				case TokenElementName.infoTime:					
					DateTime = LRRPBinaryEncoding.DecodeDatetime(((OpaqueTokenData)data).Data);
					break;	
				case TokenElementName.speedHor:
					SpeedMph = ToMilesPerHour(((FloatTokenData)data).Value);
					break;
			}
		}				

		public override string ToString()
		{
			string str = ResultCode.ToString() + "  ReqId=" + RequestId;

			// Position, speed and time are printed only for a Success result.
			if (ResultCode == LRRPReportResultCode.Success)
			{
				str = str + "  Lat=" + Lat + "  Lon=" + Long + "  Spd=" + SpeedMph + "  Time=" + DateTime;
			}
			
			return str;
		}

		public static float ToMilesPerHour(float metersPerSecond)
		{
			// Uses 2.2369363 mph per m/s, so 10 m/s gives 22.369363 mph; ToMetersPerSecond turns
			// 10 mph into 4.4704 m/s.
			return metersPerSecond * 2.2369363f;
		}

		public static float ToMetersPerSecond(float milesPerHour)
		{
			return milesPerHour * 0.44704f;
		}
	}

}
