using System;

namespace Update
{
    /// <summary>
    /// The file being downloaded, handed to the downloader's progress events.
    /// </summary>
    public class FileDownloadInfo
    {
        public string FileName { get; set; }
        public long Size { get; set; }
        public long InitSize { get; set; }
        public DateTime StartTime { get; set; }
    }
}
