/*
 * Writes history events as text, with a header and data step and a file extension.
 */
using System.IO;
using System.Collections.Generic;

namespace DatabaseViewer
{
    public interface IExportWriter
    {
        void WriteHeader(TextWriter writer);
        void WriteData(TextWriter writer, IEnumerable<HistoryEventWrapper> data);
        string Extension { get; }
    }
}
