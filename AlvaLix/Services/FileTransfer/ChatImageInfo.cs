/*
 * Describes one chat image and turns it into a ';'-separated string. ToString writes position,
 * sid, file name, size and initiator bare, but the string constructor reads back only the first
 * four, so the initiator and the emotion-gif flag do not survive a round trip. FileFullName picks
 * the emotion folder or an Images folder under the user's directory, and IsWithinDirectory rejects
 * any name that would resolve outside it.
 */
namespace AlvaLix.Services.FileTransfer
{
    using AlvaLix.Entities.Tools;
    using AlvaLix.Setting;
    using System;
    using System.IO;

    public class ChatImageInfo : IFileInfo
    {
        private long fileSize;
        private bool isEmotionGif;
        private string sid = string.Empty;
        /// <summary>
        /// Stays -1 until a constructor sets it.
        /// </summary>
        private int position = -1;
        private string initiatorBare = string.Empty;
        private string fileName = string.Empty;

        public string Sid
        {
            get
            {
                return this.sid;
            }
            set
            {
                this.sid = value;
            }
        }

        public int Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        public long FileSize
        {
            get
            {
                return this.fileSize;
            }
            set
            {
                this.fileSize = value;
            }
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }

        public string InitiatorBare
        {
            get
            {
                return this.initiatorBare;
            }
            set
            {
                this.initiatorBare = value;
            }
        }

        /// <summary>
        /// Set only by the five-argument constructor, so parsed images always read false.
        /// </summary>
        public bool IsEmotionGif
        {
            get
            {
                return this.isEmotionGif;
            }
        }

        /// <summary>
        /// Leaves InitiatorBare empty; set it afterwards if ToString should carry it.
        /// </summary>
        public ChatImageInfo(int position, string sid, string fileName, long fileSize, bool isEmotionGif)
        {
            this.sid = sid;
            this.position = position;
            this.fileName = fileName;
            this.FileSize = fileSize;
            this.isEmotionGif = isEmotionGif;
        }

        /// <summary>
        /// Expects ';'-separated parts in ToString order: "3;a1;pic.png;2048;x" gives position 3,
        /// sid "a1", name "pic.png" and size 2048, and the fifth part is ignored. Fewer than four
        /// parts throw IndexOutOfRangeException, a non-numeric position or size throws
        /// FormatException, and no field may itself contain ';'.
        /// </summary>
        public ChatImageInfo(string imageInfo)
        {
            string[] imageArry = imageInfo.Split(';');
            this.position = int.Parse(imageArry[0]);
            this.sid = imageArry[1];
            this.fileName = imageArry[2];
            this.FileSize = long.Parse(imageArry[3]);
        }

        public override string ToString()
        {
            return string.Format("{0};{1};{2};{3};{4}", new object[] { this.Position, this.sid, this.fileName, this.fileSize, this.initiatorBare });
        }

        public string FileFullName
        {
            get
            {
                // The user directory is required even for emotion gifs, whose path does not use
                // it.
                string saveDirectory = ManagerFacade.SessionManager.Myself.DirectoryPath;
                if (string.IsNullOrEmpty(saveDirectory))
                {
                    throw new ArgumentNullException("saveDirectory");
                }
                if (string.IsNullOrEmpty(this.FileName))
                {
                    throw new ArgumentNullException("FileName");
                }
                string imageDirPath = this.isEmotionGif ? DefaultSetting.EMOTION_FOLDER : Path.Combine(saveDirectory, "Images");
                string fileFullName = Path.Combine(imageDirPath, this.FileName);
                // Path.Combine returns the file name alone when it is rooted, and '..' segments
                // climb upward; both land outside imageDirPath and are refused here.
                if (!IsWithinDirectory(imageDirPath, fileFullName))
                {
                    throw new ArgumentException("FileName");
                }
                return fileFullName;
            }
        }

        /// <summary>
        /// Compares full paths from Path.GetFullPath as a case-insensitive prefix; an empty
        /// directory stands for the current directory.
        /// </summary>
        private static bool IsWithinDirectory(string directory, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            // The trailing separator keeps a sibling such as "ImagesOld" from passing as inside
            // "Images".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
        }
    }
}
