/*
 * Callback signatures for radio availability, text messages and acks, location send and receive,
 * and telemetry packets; location receipts carry the parsed LRRPReportDocumentBody.
 */
namespace MototrboProtocols
{
    public delegate void OnRadioAvailableDel(uint radioid);
    public delegate void OnRadioUnavailableDel(uint radioid);
    public delegate void OnReceiveTextDel(uint srcRadioId, string text);
    public delegate void OnTextAckDel(bool success, uint radioId, ushort tmsid);
    public delegate void OnLocationReceiveDel(uint radio, LRRPDocumentMsg docMsg, LRRPDocumentType docType, LRRPReportDocumentBody locationReport);
	public delegate void OnLocationSendDel(uint radio, LRRPDocumentMsg docMsg, LRRPDocumentType docType);
	public delegate void OnReceiveTelemetryPacketDel(uint radioId, TelemetryPacket packet);
}
