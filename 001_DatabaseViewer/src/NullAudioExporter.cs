/*
 * Audio exporter that ignores every event and releases nothing.
 */
namespace DatabaseViewer
{
    public class NullAudioExporter : IAudioExporter
    {
        public void ExportAudio(TurboVUi.AudioHistoryEventV2 evt2)
        {
        }
        public void Dispose()
        {
        }
    }
}
