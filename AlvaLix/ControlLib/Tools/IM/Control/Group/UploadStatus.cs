/*
 * Four upload states as members: Offline, Uploading, Error and Compeled.
 */
namespace AlvaLix.ControlLib.Tools.IM.Control.Group
{
    public enum UploadStatus
    {
        Offline,
        Uploading,
        Error,
        Compeled
    }
}
