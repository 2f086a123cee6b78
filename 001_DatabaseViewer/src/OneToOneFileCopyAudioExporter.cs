/*
 * Copies each event's archived audio file into a destination directory under the same file name
 * and keeps the source's creation time. Events whose file is missing are skipped, and Dispose has
 * nothing to release.
 */
using System.IO;

namespace DatabaseViewer
{
    public class OneToOneFileCopyAudioExporter : IAudioExporter
    {
        private readonly DBManagerLib.DBManager manager;
        private readonly string dstDirName;
        public OneToOneFileCopyAudioExporter(DBManagerLib.DBManager manager, string dstDirName)
        {
            this.manager = manager;
            this.dstDirName = dstDirName;
        }
        public void ExportAudio(TurboVUi.AudioHistoryEventV2 evt2)
        {
            string path = SelvoRix.DispatchController.GetDBPathFromAudioEvent(manager, evt2);
            // Only the file name is kept, so two sources with the same name in different folders
            // end up in one destination file, and the later copy wins.
            string destinationName = Path.Combine(dstDirName, Path.GetFileName(path));
            if (File.Exists(path))
            {
                File.Copy(path, destinationName, true);
                // A copy gets a fresh creation time, so this resets it to the source's.
                File.SetCreationTime(destinationName, File.GetCreationTime(path));
            }
        }
        public void Dispose()
        {
        }
    }
}
