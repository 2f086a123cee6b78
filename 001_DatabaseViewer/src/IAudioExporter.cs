/*
 * Exports one audio event per call; disposing ends the export.
 */
using System;

namespace DatabaseViewer
{
    public interface IAudioExporter : IDisposable
    {
        void ExportAudio(TurboVUi.AudioHistoryEventV2 evt2);
    }
}
