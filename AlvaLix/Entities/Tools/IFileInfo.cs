/*
 * File metadata: an Sid, a name, a size and a full name.
 */
namespace AlvaLix.Entities.Tools
{
    public interface IFileInfo
    {
        string Sid { get; set; }

        string FileName { get; set; }

        long FileSize { get; set; }

        /// <summary>
        /// Read-only, so implementers derive it rather than store it.
        /// </summary>
        string FileFullName { get; }
    }
}
