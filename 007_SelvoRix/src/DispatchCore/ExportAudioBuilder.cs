using System;

namespace DispatchCore { 
    // path to file, start time of export, length of export 
    internal class InputAudioFile { 
        public string Path { get; private set; }
 
        public DateTime StartTime { get; private set; }
         
        public TimeSpan Length { get; private set; }
 
        /// <summary>
        /// Values are stored unchecked, so a null path or negative length is kept as given.
        /// </summary>
        public InputAudioFile(string path, DateTime startTime, TimeSpan len) { 
            Path = path; 
            StartTime = startTime; 
            Length = len; 
        } 
    }     
 
    // path to file, export split time position in exported audio, length of file 
  	internal class ExportAudioFile { 
        public string Path { get; private set; }
 
        /// <summary>
        /// An offset into the exported audio, not a clock time like InputAudioFile.StartTime.
        /// </summary>
        public TimeSpan StartTime { get; private set; }
         
        public TimeSpan Length { get; private set; }
 
        public ExportAudioFile(string path, TimeSpan startTime, TimeSpan len) { 
            Path = path; 
            StartTime = startTime; 
            Length = len; 
        } 
    }
}
